/*
 * Turns trigger input into hitscan shots. Input events set holdsTrigger. Update shoots only while
 * the trigger is held, the cooldown has ended, and the weapon is neither reloading nor being
 * switched. With an empty clip it asks for an auto reload instead. Shoot casts one ray per pellet
 * from the main camera, blocks firing until CoolDown runs 60/rateOfFire seconds later, and raises
 * the weapon-fired event. Hits reach other code through GlobalVariables.latestPlayerHits and a
 * game hit event. OnEnable publishes the damage settings to GlobalVariables.
 */
using UnityEngine;
using System.Linq;

public class WeaponShoot : MonoBehaviour
{
	public enum BulletType
	{
		SingleShot,
		Burst
	};

	[Header("Bullet Variables")]
	[Tooltip ("If the bullettype is set to burst, how many pellets should we have in each burst?")]
	[SerializeField] int pelletsAmount;
    public BulletType bulletType;
	
	[Header("Damage Variables")]
	[SerializeField] float bulletDamage = 10f;
	[SerializeField] float damageDropoff = 2f;
	[SerializeField] float damageDropoffRangeOne = 10f;
	[SerializeField] float damageDropoffRangeTwo = 20f;
	[SerializeField] float damageDropoffFinal = 50f;

	[Header("Spread Variables")]
	[SerializeField] float hipfireSpread = 0.07f;
	[SerializeField] float aimingSpread = 0.01f;
	[SerializeField] float raycastDist = 100f;

	[Header("Firing Variables")]
	[SerializeField] float rateOfFire = 900f;
    [SerializeField] [Range (1, 2)] [Header ("1 = AUTO || 2 = SEMI-AUTO")] int firingMode = 1;

    /// <summary>
    /// currentSpread follows the aiming state. coolDownTime is the number of seconds between shots.
    /// </summary>
    float currentSpread, coolDownTime;
	bool canShoot = true, holdsTrigger;
	
	WeaponVariables variables;

	Transform cameraTr;

	void Awake ()
	{
		variables = GetComponent<WeaponVariables>();
		variables.hipfireSpread = hipfireSpread;

		cameraTr = Camera.main.transform;

		if (bulletType == BulletType.SingleShot)
		{
			// SingleShot forces one ray per shot. Burst uses the inspector value, and a value of 0
			// there casts no rays but still runs the cooldown and the fired event.
			pelletsAmount = 1;
		}
		
		currentSpread = hipfireSpread;
		// Converts rounds per minute to seconds: at 900 RPM that is 60/900 ≈ 0.067 s between
		// shots.
		coolDownTime = 60f / rateOfFire;

        //Code for Damage Progression:
		//If player has damage upgrade for a weapon, we increase the weapons base damage value.
		int damageUpgradeTimes = SecPlayerPrefs.SecurePlayerPrefs.GetInt(variables.weaponName + "_DAMAGE");
		
		if (damageUpgradeTimes == 0) return;

		for (int i = 0; i < damageUpgradeTimes; i++)
		{
			// Each upgrade adds 10% of the already upgraded damage, so it compounds: two upgrades
			// take 10 to 11 and then to 12.1. This runs in Awake, once per component, and OnEnable
			// publishes the result.
			bulletDamage += bulletDamage / 10;
		}
    }

    void PlayerStartedShooting ()
	{
		holdsTrigger = true;
	}

	void PlayerStoppedShooting ()
	{
		holdsTrigger = false;

		// In semi-auto, CoolDown never re-arms the weapon. Releasing the trigger cancels every
		// pending Invoke on this component and re-arms at once, so the fire rate is bounded by how
		// fast the player releases the trigger.
		if (firingMode == 2) //Semi-Auto
		{
			CancelInvoke();
			canShoot = true;
		}
	}

    void PlayerDeath ()
    {
        holdsTrigger = false;
        // Only OnEnable, a trigger release in semi-auto, or an already pending CoolDown in auto
        // mode sets canShoot back to true.
        canShoot = false;
    }
	
	void Update ()
	{
		// Guard order matters: the empty-clip reload request below is raised only once the
		// trigger, cooldown, reload and switching checks have all passed.
		if (canShoot == false || holdsTrigger == false || variables.reloading || GlobalVariables.changingWeapons) return;

		if (variables.bulletsInClip <= 0)
		{
            PlayerEventHandler.FirePlayerEventAutoReload(); //Request a reload
            return;
        }

        //if all conditions are true, make a shot
        Shoot();
	}

	void Shoot ()
	{
		Raycast();

		canShoot = false;
        Invoke("CoolDown", coolDownTime);

        PlayerEventHandler.FirePlayerEventWeaponFired();
    }

	void CoolDown ()
	{
		// Semi-auto fires again only after the trigger is released (PlayerStoppedShooting).
		if (firingMode != 2) canShoot = true;
	}

	void Aiming ()
	{
		currentSpread = GlobalVariables.aiming ? aimingSpread : hipfireSpread;
	}
	
	void Raycast ()
	{
		//for each pellet
		for (int i = 0; i < pelletsAmount; i++)
		{
			var origin = cameraTr.transform.position;
			// Adds a random point inside a sphere of radius currentSpread to the unit forward
			// vector. A spread of 0.07 tilts the ray by up to about 4 degrees.
			var direction = cameraTr.transform.forward + Random.insideUnitSphere * currentSpread;
			// Bitmask that limits the rays to layers 9, 12, 14 and 15.
			var layermask = 1 << 9 | 1 << 12 | 1 << 14 | 1 << 15;

			// RaycastAll returns hits in no set order, so they are sorted nearest first.
			var hits = Physics.RaycastAll(origin, direction, raycastDist, layermask).OrderBy(h=> h.distance).ToArray();

			if (hits.Length <= 0) continue;

            // Overwritten for each pellet that hits. Every such pellet raises its own hit event,
            // so listeners must read the array during that event.
            GlobalVariables.latestPlayerHits = hits;
			GameEventHandler.FireGameEventHit();
		}
	}

	/// <summary>
	/// Draws a cyan line from the origin to every hit point, each kept on screen for 10 seconds.
	/// </summary>
	void DebugDraw (RaycastHit[] hits, Vector3 origin, Vector3 direction, float distance)
	{
		if (hits.Length > 0)
		{
			for (int i = 0; i < hits.Length; i++)
			{
				Debug.DrawLine(origin, hits[i].point, Color.cyan, 10);
			}
		}
	}

    void OnEnable ()
    {
        //Set canShoot to true so we can shoot

        canShoot = true;
		holdsTrigger = false;

		// Published on enable so GlobalVariables always holds the damage values of the weapon that
		// was enabled last.
		GlobalVariables.bulletDamage = bulletDamage;
		GlobalVariables.damageDropoff = damageDropoff;
		GlobalVariables.damageDropoffRangeOne = damageDropoffRangeOne;
		GlobalVariables.damageDropoffRangeTwo = damageDropoffRangeTwo;
		GlobalVariables.damageDropoffFinal = damageDropoffFinal;

        InputEventHandler.onInputStartedShooting += PlayerStartedShooting;
        InputEventHandler.onInputStoppedShooting += PlayerStoppedShooting;

		PlayerEventHandler.onPlayerAiming += Aiming;
        PlayerEventHandler.onPlayerDeath += PlayerDeath;
    }

    void OnDisable ()
    {
        InputEventHandler.onInputStartedShooting -= PlayerStartedShooting;
        InputEventHandler.onInputStoppedShooting -= PlayerStoppedShooting;

		PlayerEventHandler.onPlayerAiming -= Aiming;
        PlayerEventHandler.onPlayerDeath -= PlayerDeath;
    }
}
