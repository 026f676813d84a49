/*
 * Runs one melee enemy from enable to death. Awake caches components and applies the saved
 * particle level to the sparks. OnEnable resets every flag, restores the root layer, starts the
 * range-check and idle-animation coroutines and reports one more enemy. CheckRange sphere-casts on
 * a timer to set inRange and the earliest attack time, and Update combines these with the cooldown
 * to call DealDamage, which starts CoolDown. EnemyHealth calls Hurt and Death; Death moves the
 * root to another layer, spawns pieces and a pooled explosion sound, then deactivates the whole
 * root, which stops the coroutines until the next OnEnable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SecPlayerPrefs;

public class EnemyBehaviour : MonoBehaviour {

    /// <summary>
    /// Seconds between attacks, set in Awake as 1 / attackRate: an attackRate of 1 gives 1 s, and 2
    /// gives 0.5 s.
    /// </summary>
    private float attackCooldown;
    /// <summary>
    /// True when an attack can be done.
    /// </summary>
    private bool cooledDown;
    private bool inRange;
    /// <summary>
    /// Earliest Time.time an attack may start, set by CheckRange to the detection time plus
    /// attackDelay.
    /// </summary>
    private float timeStamp;
    /// <summary>
    /// True when the player is in the enemy's melee range, and
    /// a 2nd amount of time has passed. 
    /// </summary>
    private bool canAttack;
	
    private bool dead;

    /// <summary>
    /// Stops Hurt from running more than once per life; OnEnable clears it.
    /// </summary>
    private bool hurt;
    [HideInInspector]
    public bool spawning = false;

    [SerializeField]
    private bool boss;


    /// <summary>
    /// Used by position: index 1 plays on each attack and index 2 while hurt, so the object needs
    /// at least three AudioSource components in that order.
    /// </summary>
    private AudioSource[] sources;
    private ParticleSystem sparks;

    private AIFollow pathfinding;
    private EnemyAnimations enemyAnims;

    #region Variables
    private GameObject root;
    private Transform tr;
    private int originalLayer;

    #region Inspector
    [SerializeField]
    [Header("Player Check")]
    [Tooltip("The time between checks for player in range, in seconds.")]
    private float rangeCheckRate = 0.1f;
    [SerializeField]
    private float rangeCheckRadius = 0.6f;
    [SerializeField]
    [Tooltip("The maximum distance the rangeCheckSphere is from its initial position when checking for in range.")]
    private float rangeCheckDist = 0.1f;
    [SerializeField]
    [Tooltip("The Z distance the checking sphere is placed for.")]
    private float rangeCheckOffsetZ = 0.5f;
    [SerializeField]
    [Tooltip("The Y distance the checking sphere is placed for.")]
    private float rangeCheckOffsetY = 1f;

    [Header("Attack")]
    [SerializeField]
    [Tooltip("X amount of damage per attack.")]
    private float attackDamage = 50f;
    [SerializeField]
    [Tooltip("X amount of attacks is possible every second in case in range.")]
    private float attackRate = 1f;
    [SerializeField]
    [Tooltip("The time between player in range and when attack is possible.")]
    private float attackDelay = 0.2f;
    [SerializeField]
    [Header("Not Attacking")]
    [Tooltip("Minimum amount random idle animation plays.")]
    private float minRandomAnimTime = 4f;
    [SerializeField]
    [Tooltip("Maximum amount random idle animation plays.")]
    private float maxRandomAnimTime = 10f;
    #endregion

    /// <summary>
    /// Layer index given to the root in Death; OnEnable puts back originalLayer.
    /// </summary>
    private int disabledLayer = 17;
    #endregion



    #region Functions
    #region Core
    private void Awake()
    {
        sparks = GetComponentInChildren<ParticleSystem>();
        // Levels 1 to 4 pick the spark emission rate, and any other value leaves the rate set on
        // the particle system.
        int particleLevel = SecurePlayerPrefs.GetInt("ParticlesLevel");
        switch (particleLevel)
        {
            case 1:
                sparks.emissionRate = 0;
                break;
            case 2:
                sparks.emissionRate = 15;
                break;
            case 3:
                sparks.emissionRate = 30;
                break;
            case 4:
                sparks.emissionRate = 50;
                break;
        }

        pathfinding = GetComponentInParent<AIFollow>();
        enemyAnims = GetComponent<EnemyAnimations>();
        sources = GetComponents<AudioSource>();


		tr = transform;
        root = transform.root.gameObject;
        originalLayer = root.layer;
        // An attackRate of 0 gives an infinite cooldown, so CoolDown would never finish and the
        // enemy would attack only once.
        attackCooldown = 1f / attackRate;
    }

	void OnEnable () 
	{
        // The object is deactivated on death and reused when enabled again, so sparks and the hurt
        // sound from the previous life are switched off here.
        sparks.enableEmission = false;
        sources[2].Stop();

        cooledDown = true;
        inRange = false;
        dead = false;
        hurt = false;
        canAttack = false;
		root.layer = originalLayer;

        
        StartCoroutine(CheckRange());
        StartCoroutine(RandomAnimLoop());

        // Counts this enemy in; DisableEnemy counts it out again, but only for non-boss enemies.
        GameEventHandler.FireGameEventEnemyChange(false);
        spawning = true;
    }

    /// <summary>
    /// Called from the scripts Enemy is hurt less than X percentage.
    /// </summary>
    public void Hurt()
    {
        // Once hurt, later hits below the threshold do not respawn pieces or restart the sound.
        if (hurt)
            return;

        hurt = true;

        sparks.enableEmission = true;
        pathfinding.Hurt();
        SpawnPieces(true);
        sources[2].Play();
    }

    /// <summary>
    /// Called from EnemyHealth script once health has reached 0.
    /// </summary>
    public void Death()
    {
        dead = true;

        #region Change layer to ignore projectile collision detection
        root.layer = disabledLayer;
        #endregion

        pathfinding.Stop();
        SpawnPieces(false);

        GameObject expGO = SoundPooler.current.GetPooledObject(SoundPooler.ObjectType.ExlosionSound);
        expGO.transform.position = tr.position;
        expGO.SetActive(true);

        // Deactivating the root also stops this component's coroutines, so CheckRange,
        // RandomAnimLoop and any running CoolDown end here.
        DisableEnemy();
    }

	private void Update()
	{
        // Bosses skip the spawning gate and can attack as soon as they are in range.
        if (!boss)
        {
            if (spawning)
                return;
        }


        #region Time stamp
        // Example: the player is detected at Time.time 5.0 with attackDelay 0.2, giving timeStamp
        // 5.2, so canAttack turns true only on frames after 5.2 while the player is still in
        // range.
        if (Time.time > timeStamp && inRange)
            canAttack = true;
        else
            canAttack = false;
        #endregion


        #region Player detection and dmg
        // cooledDown is false while CoolDown waits, so at most one attack happens per
        // attackCooldown.
        if (cooledDown && inRange && !dead && canAttack) {
			DealDamage();
		}
        #endregion
	}

	/// <summary>
    /// Allow enemy to attack, due to it being in front area and detected
    /// by the raycasts every X seconds.
	/// </summary>
    IEnumerator CheckRange()
	{

        // 1024 is 1 << 10, so the cast only hits colliders on layer 10.
        int layerMask = 1024; //"Player" layer
        while (true)
        {
           // With the defaults, a sphere of radius 0.6 starts 1 up and 0.5 ahead of the enemy and
           // sweeps 0.1 forward; any hit counts as in range.
           if (Physics.SphereCastAll(tr.position + tr.forward * rangeCheckOffsetZ + tr.up * rangeCheckOffsetY,
                    rangeCheckRadius, tr.forward, rangeCheckDist, layerMask).Length > 0)
           {
               // The delay is set only on the check that first finds the player, so staying in
               // range does not keep pushing the attack back; leaving range and returning restarts
               // it.
               if (!inRange)
                   timeStamp = Time.time + attackDelay;

               inRange = true;
           }
           else
               inRange = false;



           yield return new WaitForSeconds(rangeCheckRate);
        }
	}


    /// <summary>
    /// Play attack animation, sound, and deal damage.
    /// </summary>
    private void DealDamage()
	{
        // While the global dead flag is set, no animation, sound, damage or cooldown happens.
        if (GlobalVariables.dead)
            return;

        enemyAnims.PlayAttackAnim();
        sources[1].Play();
        
		PlayerEventHandler.FirePlayerEventTakeDamage(attackDamage);
		
		// cooledDown stays false for attackCooldown seconds, so Update cannot call DealDamage again
		// before then.
		StartCoroutine(CoolDown());
	}


	private IEnumerator CoolDown()
	{
		cooledDown = false;
		yield return new WaitForSeconds(attackCooldown);
		cooledDown = true;
	}


    /// <summary>
    /// Loop playing a random idle animation.
    /// </summary>
    private IEnumerator RandomAnimLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(minRandomAnimTime, maxRandomAnimTime));

            // Idle clips are skipped while the player is in range so they do not cut off an attack
            // animation.
            if (!inRange)
                enemyAnims.PlayRandomAnim();
        }
    }



    private void DisableEnemy()
	{
        // Stored before the root is disabled, at the same height used for the range check and the
        // spawned pieces.
        GlobalVariables.latestEnemyDeathPos = tr.position + tr.up * rangeCheckOffsetY;
        if (!boss)
		    GameEventHandler.FireGameEventEnemyChange(true);

        // Disable the whole enemy.
        root.SetActive(false);
    }

    

    /// <summary>
    /// Spawn enemy pieces from pool.
    /// </summary>
    /// <param name="hurt">True for playing from the hurting vars, but not dying vars.</param>
    private void SpawnPieces(bool hurt)
    {
        GameObject pieces = ObjectPooler.current.GetPooledObject(ObjectPooler.ObjectType.EnemyPieces);

        // Pieces take the enemy's rotation at rangeCheckOffsetY above it and are activated before
        // PlayHurt or PlayDeath is called on them.
        pieces.transform.position = tr.position + tr.up * rangeCheckOffsetY;
        pieces.transform.rotation = tr.rotation;
        pieces.SetActive(true);

        if (hurt)
            pieces.GetComponent<EnemyPiecesScript>().PlayHurt();
        else
            pieces.GetComponent<EnemyPiecesScript>().PlayDeath();
    }
    #endregion
    #endregion
}
