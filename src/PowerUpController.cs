/*
 * Decides when pooled power-ups appear. NewRound stores the round's enemy count and sets the odds
 * from the round number. Each enemy death rolls once, and the last death of a round guarantees a
 * drop if none has spawned. Every five seconds a coroutine checks whether the player has no ammo
 * and fewer points than expensive ammo costs. If so, it queues a max-ammo pickup near the respawn
 * point.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class PowerUpController : MonoBehaviour 
{
    float amplifier = 3f;
    int chance;

	Vector3 noOptionsPos;
	Vector3 posOffset = new Vector3(0, 0.3f, 0);

	int enemyAmount;

	bool hasSpawnedThisRound;

    float noOptionsUpdateRate = 5f;

	void OnEnable()
	{
		GameEventHandler.onGameNewRound += NewRound;
		GameEventHandler.onGameEnemyChange += EnemyDied;
	}

	void OnDisable()
	{
		GameEventHandler.onGameNewRound -= NewRound;
		GameEventHandler.onGameEnemyChange -= EnemyDied;
    }

	void Start()
	{
		ApplyUpgrades();
		noOptionsPos = GameObject.FindGameObjectWithTag("Respawn").transform.position + new Vector3(0,1.5f,0);
		// Ten false flags indexed by power-up type; PowerUp reads and sets indexes 1 to 5.
		for (int i = 0; i < 10; i++)
		{
			GlobalVariables.powerUpsActive.Add(false);
		}
		StartCoroutine(CheckForNoOptions());
	}

	void ApplyUpgrades()
	{
		List.ResetTimes();
		int speedLvl = SecPlayerPrefs.SecurePlayerPrefs.GetInt("PERK_SPEED");
		int dmgLvl = SecPlayerPrefs.SecurePlayerPrefs.GetInt("PERK_DAMAGE");
		int slowmoLvl = SecPlayerPrefs.SecurePlayerPrefs.GetInt("PERK_SLOWMO");
		int infAmmoLvl = SecPlayerPrefs.SecurePlayerPrefs.GetInt("PERK_INFAMMO");

		// Each perk level adds 2 to the base set by List.ResetTimes. For example, damage level 3
		// adds 6 to doubleDmgTime.
		List.doubleSpeedTime += speedLvl * 2;
		List.doubleDmgTime += dmgLvl * 2;
		List.slowMoTime += slowmoLvl * 2;
		List.infAmmoTime += infAmmoLvl * 2;
	}

	void EnemyDied(bool died)
	{
		if (!died)
		{
			return;
		}
		enemyAmount--;
		// The odds are 1 in chance. Round 1 gives chance 3, so 1 in 3; round 7 gives 21, clamped
		// to 20. Before the first NewRound, chance is 0 and Range(0, 0) returns 0, so there is no
		// random drop.
		if (UnityEngine.Random.Range(0, chance) == 1)
		{
			SpawnPowerUp(GlobalVariables.latestEnemyDeathPos + posOffset);
			hasSpawnedThisRound = true;
		}
		if (enemyAmount <= 0 && !hasSpawnedThisRound)
		{
			SpawnPowerUp(GlobalVariables.latestEnemyDeathPos + posOffset);
		}
	}

	void NewRound(int round)
	{
		enemyAmount = GlobalVariables.currentRoundEnemyAmount;
		hasSpawnedThisRound = false;
		chance = Mathf.RoundToInt(round * amplifier);
		chance = Mathf.Clamp(chance, 0, 20);
    }

	IEnumerator CheckForNoOptions()
	{
		while (true)
		{
			yield return new WaitForSeconds(noOptionsUpdateRate);
			if (GlobalVariables.totalAmmo <= 0 
                && GlobalVariables.points < PurchaseList.ammoExpensive
				&& !GlobalVariables.santaPowerUpActive)
			{
				// The preferred type makes the next enabled PowerUp become max ammo.
				// santaPowerUpActive blocks further rescue spawns until that pickup is taken or
				// expires.
				GlobalVariables.preferredPowerUp = List.PUMaxAmmo;
				GlobalVariables.santaPowerUpActive = true;
				SpawnPowerUp(noOptionsPos);
			}
		}
	}

	void SpawnPowerUp(Vector3 pos)
	{
		GameObject go = ObjectPooler.current.GetPooledObject(ObjectPooler.ObjectType.PowerUp);
		go.transform.position = pos;
		go.SetActive(true);
    }
}
