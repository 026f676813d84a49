/*
 * Static state shared across scripts; for example, map icons read playerPos and enemy movement
 * effects read currentEnemySpeed. Static fields outlive scene loads, so Start resets several
 * flags, clears the owned-weapon and power-up lists, and records the loaded level index whenever
 * an instance starts. Fields that Start does not touch keep whatever value they held before.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalVariables : MonoBehaviour 
{
	/// <summary>
	/// Unity never serializes static fields, so HideInInspector changes nothing for them; every
	/// value here is set from code.
	/// </summary>
	[HideInInspector] public static bool aiming;
	[HideInInspector] public static bool changingWeapons = false;
	[HideInInspector] public static int weaponRecoilLevel;
	[HideInInspector] public static int cartridgeType;
	[HideInInspector] public static float currentSwitchingTime;
	[HideInInspector] public static int ammoLeft;
	[HideInInspector] public static int maxAmmo;
	[HideInInspector] public static int bulletsInClip;
	[HideInInspector] public static float bulletDamage;
	[HideInInspector] public static float damageDropoff;
	[HideInInspector] public static float damageDropoffRangeOne;
	[HideInInspector] public static float damageDropoffRangeTwo;
	[HideInInspector] public static float damageDropoffFinal;
	[HideInInspector] public static GameObject newWeapon;
	[HideInInspector] public static float meleeDamage;
	[HideInInspector] public static bool missingAmmo = false;
	[HideInInspector] public static Vector3 playerPos;
	[HideInInspector] public static bool playerIsActive;
	[HideInInspector] public static bool isInteracting;
	[HideInInspector] public static float currentHealth;
	[HideInInspector] public static Vector3 mainCamPos;
	[HideInInspector] public static bool dead;
	[HideInInspector] public static int totalAmmo;
	[HideInInspector] public static bool isMeleeing;
	[HideInInspector] public static List<GameObject> ownedWeapons = new List<GameObject>();
	[HideInInspector] public static float animationSpeedMultiplier;
	[HideInInspector] public static int loadedLevel;
	[HideInInspector] public static bool infiniteAmmo = false;
	[HideInInspector] public static List<bool> availableAreas = new List<bool>();
	[HideInInspector] public static float points;
	[HideInInspector] public static RaycastHit[] latestPlayerHits;
	/// <summary>
	/// EnemyMovementEffects uses this as its track-scroll speed whenever an enemy has moved.
	/// </summary>
	[HideInInspector] public static float currentEnemySpeed = 1.0f;
	/// <summary>
	/// These initializers run once, when the class is first used; later scenes see whatever value
	/// was last assigned.
	/// </summary>
	[HideInInspector] public static float currentEnemyHealth = 100f;
	[HideInInspector] public static float currentEnemyBossHealth = 300f;
	[HideInInspector] public static float pointsforLatestHit;
	[HideInInspector] public static Vector3 latestEnemyHitPos;
	[HideInInspector] public static int currentRound;
	[HideInInspector] public static int currentRoundEnemyAmount;
	[HideInInspector] public static bool gamePaused;
	[HideInInspector] public static List<bool> powerUpsActive = new List<bool>();
	[HideInInspector] public static int preferredPowerUp;
	[HideInInspector] public static bool santaPowerUpActive;
	[HideInInspector] public static int particlesLevel;
	[HideInInspector] public static int activeBulletholesAmount;
	[HideInInspector] public static int activeBloodSplatterAmount;
	[HideInInspector] public static int typeOfStore;
	[HideInInspector] public static string lookAtSKU;
	[HideInInspector] public static bool storeOpen;
	[HideInInspector] public static bool shouldFollow;
	[HideInInspector] public static Vector3 latestEnemyDeathPos;
	[HideInInspector] public static float roundPauseTime;
	/// <summary>
	/// Named integer constants 0 to 3. Const members are implicitly static and are compiled into
	/// each place that uses them.
	/// </summary>
	public const int WEAPON = 0;
	public const int AMMO = 1;
	public const int OBSTACLE = 2;
	public const int BOX = 3;

	/// <summary>
	/// Runs once per instance when it first becomes active, so a scene with no instance keeps the
	/// previous scene's values.
	/// </summary>
	void Start () 
	{
		infiniteAmmo = false;
		missingAmmo = false;
		// The lists are cleared in place, not replaced, so any script holding a reference to the
		// same list sees it emptied.
		powerUpsActive.Clear();
		santaPowerUpActive = false;
		preferredPowerUp = 0;
		storeOpen = false;
		isMeleeing = false;
		changingWeapons = false;
		ownedWeapons.Clear();
		// Application.loadedLevel gives the build index of the last loaded scene.
		loadedLevel = Application.loadedLevel;
	}
}
