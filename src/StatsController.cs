/*
 * Keeps the player's points, score and kills as static values and resets them in Awake. Hit
 * rewards raise both points and score, while store spending lowers points only, so score tracks
 * everything ever earned. After each change, points are copied to GlobalVariables and a UI refresh
 * is fired.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsController : MonoBehaviour {
	public static float points;
	public static float score;
	public static int kills;
	[SerializeField] float startingPoints = 300;

	void Awake()
	{
		points = startingPoints;
		score = points;
		kills = 0;
	}

	void Start()
	{
		UpdatePoints();
    }

	void OnEnable()
	{
		GameEventHandler.onGameGivePlayerPoints += AddPoints;
		StoreEventHandler.onStoreRemoveFunds += RemovePoints;
	}
	void OnDisable()
	{
		GameEventHandler.onGameGivePlayerPoints -= AddPoints;
		StoreEventHandler.onStoreRemoveFunds -= RemovePoints;
    }

	void RemovePoints(float p)
	{
		points -= p;
		UpdatePoints();
	}

	void AddPoints()
	{
		points += GlobalVariables.pointsforLatestHit;
		score += GlobalVariables.pointsforLatestHit;
		UpdatePoints();
	}
	
	void AddKill()
	{
		kills++;
	}

	void UpdatePoints()
	{
		GlobalVariables.points = points;
		GameEventHandler.FireGameEventUpdateUI();
	}
}
