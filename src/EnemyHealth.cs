/*
 * Tracks one enemy's health, which is reset on enable from the global round values for either a
 * boss or a normal enemy. Each hit awards hit points, then calls EnemyBehaviour.Death when health
 * reaches zero, or Hurt when it falls below hurtPercentage of the maximum. Points reach listeners
 * through global fields and an event.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour {

    private EnemyBehaviour behaviour;
    private EnemyDeathController deathController;

    private float maxHealth;
    private float currentHealth;

    public bool boss = false;

    #region Inspector
    [SerializeField]
    [Header("Health Variables")]
    [Tooltip("Lower than this, onDeath receives an event.")]
    private float hurtPercentage = 10;

    [SerializeField]
    [Header("Points Variables")]
    [Tooltip("Points added for every hit.")]
    private float pointsForHit = 10;
    [Tooltip("Points added for every kill.")]
    [SerializeField]
    private float pointsForKill = 150;
    [SerializeField]
    [Tooltip("Points added for every headshot kill extra.")]
    private float pointsForHeadshot = 200;
    #endregion

    #region Functions
    void Awake()
    {
        behaviour = GetComponent<EnemyBehaviour>();
    }

    void OnEnable()
    {
        if (boss) {
            maxHealth = GlobalVariables.currentEnemyBossHealth;
        } else {
            maxHealth = GlobalVariables.currentEnemyHealth;
        }
        currentHealth = maxHealth;
	}

    public void TakeDamage(float dmg, bool headshot)
    {
        GivePoints(pointsForHit);

        if (currentHealth > 0)
        {
            currentHealth -= dmg;
        }

        if (currentHealth <= 0)
        {
            currentHealth = 0;
            behaviour.Death();
            // A headshot kill awards pointsForHeadshot in place of pointsForKill, not on top of
            // it.
            if (headshot)
            {
                GivePoints(pointsForHeadshot);
            }
            else
            {
                GivePoints(pointsForKill);
            }
            return;
        }
        // Example: maxHealth 500 and hurtPercentage 10 call Hurt once health drops below 50; the
        // division by 100f keeps the percentage a fraction.
        if (currentHealth / maxHealth < hurtPercentage / 100f)
        {
            behaviour.Hurt();
        }
    }

    void GivePoints(float points)
    {
        // The globals are written before the event fires because listeners read the points and
        // position from them.
        GlobalVariables.pointsforLatestHit = points;
        GlobalVariables.latestEnemyHitPos = transform.position;
        GameEventHandler.FireGameEventGivePlayerPoints();
    }

    #endregion
}
