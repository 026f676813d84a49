using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Spawns each round's enemies through spawner points, keeps at most maxEnemiesAmount alive, and
/// fires RoundFinished once enough kills are counted.
/// </summary>
public class EnemyController : MonoBehaviour {

    #region Variables

    /// <summary>
    /// Amount of enemies currently on scene.
    /// </summary>
    private int currentEnemyAmount;
    /// <summary>
    /// Amount of enemy spawned this round.
    /// </summary>
    private int roundEnemyAmount;
    private bool gameOver;
    private int killsThisRound;

    #region Inspector
    [SerializeField]
    private int maxEnemiesAmount = 30;
    [SerializeField]
    private float spawnDelay = 2f;
    public float distanceFromPlayer = 30;

    [SerializeField]
    private float maxEnemySpeed = 7f;
    [SerializeField]
    private float maxEnemyHealth = 10000f;
    #endregion

    #region Private
    private float enemySpeed;
    private float enemyHealth;
    private float enemyHealthBoss;

    protected GameObject[] area00Spawns;
    protected GameObject[] area01Spawns;
    protected GameObject[] area02Spawns;
    protected GameObject[] area03Spawns;
    protected GameObject[] area04Spawns;

    private Transform bossPos;
    List<GameObject> spawnPositions = new List<GameObject>();
    #endregion

    #endregion

    #region Functions
    #region Core
    void Start () {
        FindSpawns();


        currentEnemyAmount = 0;

        // Area 0 points must be registered before the first round starts asking for spawn
        // positions.
        OnOpenArea(0);

        // Start by firing the event for a new round.
        GameEventHandler.FireGameEventRoundFinished();
	}

    private void FindSpawns()
    {
        area00Spawns = GameObject.FindGameObjectsWithTag("00Spawns");
        area01Spawns = GameObject.FindGameObjectsWithTag("01Spawns");
        area02Spawns = GameObject.FindGameObjectsWithTag("02Spawns");
        area03Spawns = GameObject.FindGameObjectsWithTag("03Spawns");
        area04Spawns = GameObject.FindGameObjectsWithTag("04Spawns");

        bossPos = GameObject.FindGameObjectWithTag("BossSpawn").transform;
    }

    void OnEnable()
    {
        // The events are static, so every subscription here is undone in OnDisable to avoid calls
        // on a destroyed controller.
        GameEventHandler.onGameNewArea += OnOpenArea;
        GameEventHandler.onGameNewRound += NewRound;
        GameEventHandler.onGameEnemyChange += EnemyChange;
        PlayerEventHandler.onPlayerDeath += GameOver;
    }

    void OnDisable()
    {
        GameEventHandler.onGameNewArea -= OnOpenArea;
        GameEventHandler.onGameNewRound -= NewRound;
        GameEventHandler.onGameEnemyChange -= EnemyChange;
        PlayerEventHandler.onPlayerDeath -= GameOver;
    }


    /// <summary>
    /// Add or remove from the current amount of enemies, due to it moving or dying,
    /// when called from the EnemyChange delegate.
    /// </summary>
    /// <param name="died">Had the enemy died.</param>
    void EnemyChange(bool died)
    {
        // false counts an enemy entering the scene; true counts a kill for the round and for the
        // overall stats.
        if (died)
        {
            currentEnemyAmount--;
            killsThisRound++;
            StatsController.kills++;
        }
        else
            currentEnemyAmount++;
    }


    /// <summary>
    /// Receive a delegate by the event onGameNewRound, found in GameEventHandler.cs.
    /// This starts the spawning and calculates the new enemy values.
    /// </summary>
    /// <param name="round">The round number.</param>
    void NewRound(int round)
    {
        CalcEnemyStats(round);

        // A boss joins on rounds 3, 6, 9 and so on, alongside the regular enemies.
        if (round % 3 == 0)
            SpawnBoss();
        

	    killsThisRound = 0;
        roundEnemyAmount =  GlobalVariables.currentRoundEnemyAmount;
		StartCoroutine(_SpawnEnemy());
    }


    void HP()
    {
        float hp = 0;
        for (int i = 0; i < 50; i++)
        {
            if (i <= 5)
            {
                hp = (100 + 80 * i);
            }
            else{
                hp = (650 * Mathf.Pow(1.1f, i - 5));
            }
            print("Round " + i + ": " + hp);
        }
    }

    /// <summary>
    /// Calculate how strong the enemies will be this round.
    /// </summary>
    /// <param name="round">The current/new round.</param>
    void CalcEnemyStats(int round)
    {
        // Rounds arrive 1-based; from here on, round 1 is 0.
        round--;

        #region Calc speed
        // Round 1 gives speed 1, round 4 gives 2, and round 10 about 3.16.
        enemySpeed = Mathf.Sqrt(round + 1);
        #endregion


        #region Calc health
        // Health grows linearly through round 6 (100 up to 500), then by 10% per round from 650,
        // so round 7 jumps to 715.
        if (round <= 5)
        {
            enemyHealth = (100 + 80 * round);
        }
        else
        {
            enemyHealth = (650 * Mathf.Pow(1.1f, round - 5));
        }

        // Boss health hits the 10000 cap first: a regular 1046.8 at round 11 would give 10468.
        enemyHealthBoss = enemyHealth * 10;
        #endregion


        #region Set quality boundaries
        // Using the value itself as the minimum makes each clamp an upper cap only.
        enemySpeed = Mathf.Clamp(enemySpeed, enemySpeed, maxEnemySpeed); // maxEnemySpeed at r49
        enemyHealth = Mathf.Clamp(enemyHealth, enemyHealth, maxEnemyHealth);
        enemyHealthBoss = Mathf.Clamp(enemyHealthBoss, enemyHealthBoss, maxEnemyHealth);
        #endregion


        #region Save stats
        GlobalVariables.currentEnemySpeed = enemySpeed;
        GlobalVariables.currentEnemyHealth = enemyHealth;
        GlobalVariables.currentEnemyBossHealth = enemyHealthBoss;
        #endregion

    }


    /// <summary>
    /// Amount of enemy spawn points changes here.
    /// </summary>
    void OnOpenArea(int area)
    {
        GameObject[] newSpawns;

        switch (area)
        {
            case 0:
                newSpawns = area00Spawns;
                break;
            case 1:
                newSpawns = area01Spawns;
                break;
            case 2:
                newSpawns = area02Spawns;
                break;
            case 3:
                newSpawns = area03Spawns;
                break;
            case 4:
                newSpawns = area04Spawns;
                break;
            default:
                // Unknown area numbers fall back to area 0.
                newSpawns = area00Spawns;
                break;
        }


        for (int i = 0; i < newSpawns.Length; i++)
        {
            // return leaves the whole method, so points listed after an already-known one are not
            // added.
            if (spawnPositions.Contains(newSpawns[i]))
                return;

            spawnPositions.Add(newSpawns[i]);
        }
    }

    void SpawnBoss()
    {
        GameObject enemyGO = ObjectPooler.current.GetPooledObject(ObjectPooler.ObjectType.BossEnemy);
        enemyGO.transform.position = bossPos.position;
        enemyGO.transform.rotation = bossPos.rotation;
        enemyGO.SetActive(true);
        AIFollow aiF = enemyGO.GetComponent<AIFollow>();
        if (enemyGO.activeInHierarchy)
        {
            aiF.Resume();
        }
    }

	/// <summary>
	/// Loop spawning enemies. 
	/// </summary>
    IEnumerator _SpawnEnemy()
	{
        

		// i advances only when below the cap, so each pass at the cap just waits spawnDelay; a
		// pass that finds no spawner still counts.
		for (int i = 0; i < roundEnemyAmount;)
		{
			if (currentEnemyAmount < maxEnemiesAmount)
			{
                GameObject spawnPos = GetSpawnPos();
                SpawnerController sc = spawnPos != null ? spawnPos.GetComponent<SpawnerController>() : null;

                if (sc != null)
				{
					sc.RequestSpawning();
				}
                else
                {
                    Debug.Log("No spawn location got.");
                }
                i++;
			}

            yield return new WaitForSeconds(spawnDelay);
		}

        StartCoroutine(WaitForKills());
	}

    /// <summary>
    /// Wait until correct amount has been killed on round.
    /// </summary>
    IEnumerator WaitForKills()
    {
        // Compared against the global each frame, not against the roundEnemyAmount copy taken in
        // NewRound.
        while (killsThisRound < GlobalVariables.currentRoundEnemyAmount)
        {
            if (gameOver)
            {
                yield break;
            }

            yield return null;
        }
		
        GameEventHandler.FireGameEventRoundFinished();
    }




    /// <summary>
    /// Gets a spawn position, preferring one near the player.
    /// </summary>
    GameObject GetSpawnPos()
    {
        // With no points, null comes back and _SpawnEnemy logs it.
        if (spawnPositions.Count <= 0)
        {
            Debug.LogWarning("No spawn positions assigned, can't and won't spawn enemy.");
            return null;
        }


        float dist;
        GameObject spawnPos;
        int count = 0; //number of times while has been running

        do
        {
            // Up to Count random picks, repeats allowed, look for a point within
            // distanceFromPlayer; otherwise any point is used.
            spawnPos = spawnPositions[Random.Range(0, spawnPositions.Count)];
            dist = Vector3.Distance(GlobalVariables.playerPos, spawnPos.transform.position);

            count++;

            if (dist < distanceFromPlayer)
                return spawnPos;

        } while (count < spawnPositions.Count);


        // default to something if we did not find position in range
        return spawnPositions[Random.Range(0, spawnPositions.Count)];
    }


    private void GameOver()
    {
        // This flag is what ends WaitForKills on its next frame.
        gameOver = true;

        StopCoroutine(WaitForKills());
    }
    #endregion
    #endregion
}
