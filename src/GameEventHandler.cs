/*
 * Static event hub for game-wide notifications. Each Fire method raises its event only when a
 * listener is attached, so firing with none attached does nothing. Because the events are static,
 * a subscribed listener stays referenced until it detaches, which the scripts here do in
 * OnDisable.
 */
using UnityEngine;

public class GameEventHandler : MonoBehaviour {

    // Hit
    public delegate void GameEventHit();
    public static event GameEventHit onGameHit;

    public static void FireGameEventHit()
    {
        // Checking for null avoids a NullReferenceException when nobody is subscribed; every Fire
        // method below repeats this check.
        if (onGameHit != null)
        {
            onGameHit();
        }
    }
    
    // UpdateUI
    public delegate void GameEventUpdateUI();
    public static event GameEventUpdateUI onGameUpdateUI;
    
	public static void FireGameEventUpdateUI()
	{
		if (onGameUpdateUI != null)
        {
            onGameUpdateUI();
        }
	}
	
	// GivePlayerPoints
    public delegate void GameEventGivePlayerPoints();
    public static event GameEventGivePlayerPoints onGameGivePlayerPoints;
    
	public static void FireGameEventGivePlayerPoints()
	{
		if (onGameGivePlayerPoints != null)
        {
            onGameGivePlayerPoints();
        }
	}
	
	// EnemyChange
    public delegate void GameEventEnemyChange(bool died);
    public static event GameEventEnemyChange onGameEnemyChange;
    
	public static void FireGameEventEnemyChange(bool died)
	{
		// The died flag reaches every listener unchanged, and each listener decides what a true or
		// false value means.
		if (onGameEnemyChange != null)
        {
            onGameEnemyChange(died);
        }
	}
	
	// NewArea
    public delegate void GameEventNewArea(int area);
    public static event GameEventNewArea onGameNewArea;
    
	public static void FireGameEventNewArea(int area)
	{
		if (onGameNewArea != null)
        {
            onGameNewArea(area);
        }
	}
	
	// roundOver
	public delegate void GameEventRoundFinished();
	public static event GameEventRoundFinished onGameRoundFinished;
	
	public static void FireGameEventRoundFinished () 
	{
		if (onGameRoundFinished != null) 
		{
			onGameRoundFinished();
		}
	}
	
	// RoundStart
	public delegate void GameEventNewRound(int round);
	public static event GameEventNewRound onGameNewRound;
	
	public static void FireGameEventNewRound (int round) 
	{
		// The round number is forwarded as given; nothing here checks its range or order.
		if (onGameNewRound != null) 
		{
			onGameNewRound(round);
		}
	}
}
