/*
 * Runs the pause between rounds. On each round-finished event it waits half of roundPauseTime,
 * then advances the round, sets the enemy count and refreshes the UI. After the other half it
 * announces the new round to listeners.
 */
using UnityEngine;
using System.Collections;

public class RoundManager : MonoBehaviour 
{
	int currentRound;
	[SerializeField] float roundPauseTime = 4f;
    int[] enemyAmountPerRound = new int[10] { 3, 6, 10, 12, 15, 18, 20, 22, 24, 26};

	void Awake ()
	{
		// The pause length is also published for other scripts.
		GlobalVariables.roundPauseTime = roundPauseTime;
	}

	void OnEnable()
	{
		GameEventHandler.onGameRoundFinished += RoundEnded;
	}

	void OnDisable()
	{
		GameEventHandler.onGameRoundFinished -= RoundEnded;
	}

	void RoundEnded()
	{
		StartCoroutine(RoundPause());
	}

	IEnumerator RoundPause()
	{
		yield return new WaitForSeconds(roundPauseTime/2);
		NewRound();
		yield return new WaitForSeconds(roundPauseTime/2);
		GameEventHandler.FireGameEventNewRound(currentRound);
    }

	void NewRound()
	{
		currentRound++;
		GlobalVariables.currentRound = currentRound;
		GameEventHandler.FireGameEventUpdateUI();
        // Rounds past the ten table entries reuse the last one, so round 12 gets 26 enemies. Round
        // r otherwise reads index r - 1.
        if (enemyAmountPerRound.Length < currentRound)
        {
            GlobalVariables.currentRoundEnemyAmount = enemyAmountPerRound[enemyAmountPerRound.Length-1];
        }
        else
        {
            GlobalVariables.currentRoundEnemyAmount = enemyAmountPerRound[currentRound-1];
        }
		
	}
}
