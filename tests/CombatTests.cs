/*
 * Plays the game's scenes through Engine and checks combat as the player meets it. Each test loads
 * a scene, sends input events, console commands or game events, lets time pass with Wait or
 * Engine.Step, and then reads globals, UI texts and components. With a gamepad the same values go
 * in as Input axes instead of touchpad and joystick commands, and the on-screen controls are
 * switched off. Private state such as enemy health, weapon spread and the muzzle flash is read by
 * reflection. Purchases are forced by unlocking the item and filling the points first.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using SecPlayerPrefs;
using Xunit;

/// <summary>The game scenes' fighting: rounds, enemies, moving, looking, the weapons and the player's health.</summary>
public class CombatTests : Game
{
	/// <summary>
	/// Aim toggles aiming: the aiming test switches it off and on again by sending it twice more.
	/// </summary>
	const string Fire = "FireInputEventStartedShooting", Release = "FireInputEventStoppedShooting", Aim = "FireInputEventAiming", Switch = "FireInputEventChangeWeapon";

	/// <summary>
	/// Passes the event's method name and an optional text argument, such as the SKU of a purchase,
	/// to Call under "Input".
	/// </summary>
	static void Input(string method, string argument = null) { Call("Input", method, argument); }

	static void Command(params string[] words) { Program.Execute(words); }

	/// <summary>Holds the touchpad ("pad") or joystick ("stick"), or with a gamepad the Input axes read in their place.</summary>
	static void Hold(bool gamepad, string control, string h, string v)
	{
		if (!gamepad)
			Command(control, h, v);
		else
		{
			// With a gamepad, Hold(true, "pad", "1", "0") becomes the commands axis Mouse X 1 and
			// axis Mouse Y 0, each split on spaces into four words; the stick maps to Horizontal
			// and Vertical.
			Command(("axis " + (control == "pad" ? "Mouse X " : "Horizontal ") + h).Split(' '));
			Command(("axis " + (control == "pad" ? "Mouse Y " : "Vertical ") + v).Split(' '));
		}
	}

	/// <summary>Loads the scene; with a gamepad, without the on-screen joystick and touchpad.</summary>
	static void Load(int scene, bool gamepad)
	{
		Engine.LoadScene(scene);
		if (gamepad)
		{
			// These controls are switched off before the first Engine.Step, so no frame runs with
			// them active.
			GameObject.FindGameObjectWithTag("Joystick").SetActive(false);
			GameObject.FindGameObjectWithTag("Touchpad").SetActive(false);
		}
		Engine.Step();
	}

	/// <summary>Taps fire once per shot, one frame each.</summary>
	static void Tap(int shots)
	{
		for (int i = 0; i < shots; i++)
		{
			Input(Fire);
			// Fire is held for exactly one Engine.Step. No step follows Release, so the caller's
			// next Wait or Step runs the first frame after it.
			Engine.Step();
			Input(Release);
		}
	}

	static T Field<T>(object target, string name)
	{
		// A name that GetField does not find gives null, and GetValue then throws
		// NullReferenceException.
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	static float Health(GameObject enemy) { return Field<float>(enemy.GetComponent<EnemyHealth>(), "currentHealth"); }

	static EnemyHealth[] Enemies() { return Object.FindObjectsOfType<EnemyHealth>(); }

	static Transform Player { get { return GameObject.Find("Player").transform; } }

	static Transform Head { get { return Camera.main.transform.parent; } }

	static GameObject Enemy(float z)
	{
		// The enemy is placed at (0, 0, z) before SetActive, so it is already in place when it
		// turns active. The tests pass a negative z, on the side the turned view faces.
		GameObject enemy = ObjectPooler.current.GetPooledObject(ObjectPooler.ObjectType.Enemy);
		enemy.transform.position = new Vector3(0, 0, z);
		enemy.SetActive(true);
		return enemy;
	}

	/// <summary>Round 1 under way (its enemy stats set), the view turned to face away from the enemies' spawn points.</summary>
	static void FaceAwayInRoundOne(int scene)
	{
		SecurePlayerPrefs.SetFloat("PlayerSens", 30);
		Load(scene);
		// 4.1 s is also the wait the round-table test uses before reading the round's enemy speed
		// and health.
		Wait(4.1f);
		// At sensitivity 30 the pad turns 600 degrees a second, as the look test sees 60 after 0.1
		// s. The 0.3 s hold is therefore a half turn from +z to -z.
		Command("pad", "1", "0");
		Wait(0.3f);
		Command("pad", "0", "0");
	}

	static void Buy(string sku)
	{
		SecurePlayerPrefs.SetBool(sku + "_UNLOCKED", true);
		// Points are set to 10000 so the purchase can be paid. Wait(1) lets the bought weapon be
		// equipped before the tests check Held().
		StatsController.points = GlobalVariables.points = 10000;
		Input("FireInputEventPurchase", sku);
		Wait(1);
	}

	/// <summary>
	/// Single also asserts that exactly one non-melee owned gun is active: it throws when there is
	/// none or more than one.
	/// </summary>
	static GameObject Held() { return GlobalVariables.ownedWeapons.Single(w => w.activeSelf && !w.name.Contains("MELEE")); }

	[Fact]
	public void RoundOneStartsWithThreeEnemiesAndCountedKillsStartABiggerFasterRound()
	{
		Load(1);
		Wait(1);
		Text round = Find<Text>("roundText");
		// At 1 s the round banner is large with no green. By 3.5 s it has turned into the white
		// round number.
		Assert.Equal(200, round.fontSize);
		Assert.Equal(0f, round.color.g);
		Wait(2.5f);
		Assert.Equal("1", round.text);
		Assert.Equal(Color.white, round.color);
		Assert.Equal(3, GlobalVariables.currentRoundEnemyAmount);
		Wait(5);
		Assert.Equal(3, Enemies().Length);
		Assert.Equal(1f, GlobalVariables.currentEnemySpeed);
		Assert.Equal(100f, GlobalVariables.currentEnemyHealth);

		foreach (EnemyHealth enemy in Enemies())
			enemy.TakeDamage(1000, false);
		Wait(2);
		Assert.Equal(200, round.fontSize);
		Wait(1.6f);
		Assert.Equal(2, GlobalVariables.currentRound);
		Assert.Equal(6, GlobalVariables.currentRoundEnemyAmount);
		Wait(2);
		Assert.Equal("2", round.text);
		// Round 2 takes speed √2, as the round-table test gives √3 at round 3, with health 180.
		Assert.Equal(Mathf.Sqrt(2), GlobalVariables.currentEnemySpeed, 4);
		Assert.Equal(180f, GlobalVariables.currentEnemyHealth);
		Assert.Equal(3, StatsController.kills);
		// Only one of the six round-2 enemies is out 2 s after the number shows, and it already
		// carries the new health.
		Assert.Equal(180f, Health(Enemies().Single().gameObject));
	}

	[Fact]
	public void EnemiesSpawnAheadFollowAttackForFiftyAndBlowIntoPiecesWhenKilled()
	{
		Load(1);
		Wait(4.2f);
		GameObject enemy = Enemies().Single().gameObject;
		Vector3 spawn = enemy.transform.position;
		Assert.Contains(GameObject.FindGameObjectsWithTag("00Spawns"), s => Vector3.Distance(s.transform.position, spawn) < 0.5f);
		Wait(2);
		Assert.True(Vector3.Distance(enemy.transform.position, Player.position) < Vector3.Distance(spawn, Player.position) - 1.5f);
		// Steps until the first attack lands, capped at 30 s of game time so that a missing attack
		// fails the assertion instead of looping forever. One attack costs 50 of the 100.
		while (Text("hpText") == "100%" && Time.time < 30)
			Engine.Step();
		Assert.Equal("50%", Text("hpText"));
		Assert.True(Vector3.Distance(enemy.transform.position, Player.position) < 2);

		EnemyHealth health = enemy.GetComponent<EnemyHealth>();
		float max = Health(enemy);
		// 91% of full health starts the hurt particles and pieces without killing. The further 10%
		// makes 101% and kills, which deactivates the pooled enemy.
		health.TakeDamage(max * 0.91f, false);
		Assert.True(enemy.GetComponentInChildren<ParticleSystem>().enableEmission);
		Assert.NotNull(GameObject.Find("HurtPieces"));
		health.TakeDamage(max * 0.1f, false);
		Assert.False(enemy.activeSelf);
		Assert.Contains(Object.FindObjectsOfType<EnemyDeathController>(), d => d.name == "DeathPieces");
		Assert.Contains(Object.FindObjectsOfType<Rigidbody>(), b => b.velocity.magnitude > 0);
		Assert.Equal(1, StatsController.kills);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheStickOrGamepadMovesThePlayerWhereTheCameraLooksSlowerWhileAimingAndNotAfterDeath(bool gamepad)
	{
		SecurePlayerPrefs.SetFloat("PlayerSens", 30);
		SecurePlayerPrefs.SetBool("UseGamepad", gamepad);
		Load(1, gamepad);
		Wait(1);
		// A 0.15 s pad hold at sensitivity 30 turns 90 degrees, so the forward stick then moves
		// along +x. That gives 5 units in the first second and 3 more in the next, aiming, second.
		Hold(gamepad, "pad", "1", "0");
		Wait(0.15f);
		Hold(gamepad, "pad", "0", "0");
		Hold(gamepad, "stick", "0", "1");
		Wait(1);
		Assert.Equal(5f, Player.position.x, 1);
		Assert.Equal(0f, Player.position.z, 1);
		Input(Aim);
		Wait(1);
		Assert.Equal(8f, Player.position.x, 1);
		// 100 damage kills the player. The stick is still held, yet the position no longer
		// changes.
		Call("PlayerEventHandler", "FirePlayerEventTakeDamage", "100");
		Vector3 at = Player.position;
		Wait(1);
		Assert.Equal(at, Player.position);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheTouchpadOrMouseTurnsTheViewWithTheSavedSensitivitiesAndTheFovEasesToTheSavedValues(bool gamepad)
	{
		SecurePlayerPrefs.SetFloat("PlayerSens", 30);
		SecurePlayerPrefs.SetFloat("PlayerSensAiming", 15);
		SecurePlayerPrefs.SetFloat("FOV", 75);
		SecurePlayerPrefs.SetFloat("FOVAiming", 45);
		SecurePlayerPrefs.SetBool("UseGamepad", gamepad);
		Load(1, gamepad);
		Wait(1);
		Assert.Equal(75f, Camera.main.fieldOfView, 0);
		Hold(gamepad, "pad", "1", "0");
		Wait(0.1f);
		Assert.Equal(60f, Head.eulerAngles.y, 1);
		Hold(gamepad, "pad", "0", "1");
		Wait(1);
		// After 1 s held up, the pitch is 280, that is 80 degrees up, far short of the 600 degrees
		// the turn rate would give, so the look stops there.
		Assert.Equal(280f, Head.eulerAngles.x, 1);
		Hold(gamepad, "pad", "0", "0");
		Input(Aim);
		Wait(1);
		Assert.Equal(45f, Camera.main.fieldOfView, 0);
		Hold(gamepad, "pad", "1", "0");
		Wait(0.1f);
		// Aiming sensitivity 15 halves the rate to 300 degrees a second, so 0.1 s adds 30 to the
		// earlier 60.
		Assert.Equal(90f, Head.eulerAngles.y, 1);
	}

	[Fact]
	public void HoldingFireShootsOnceWithTheSemiAutoPistolAndAtTheSmgsRateUsingBulletsAndAnEmptyClipOrReloadRefillsFromTheReserve()
	{
		// The camera is set at a tilt in the scene, which the recoil comes back to.
		Engine.LoadScene(1);
		Camera.main.transform.localEulerAngles = new Vector3(0, 0, 5);
		Wait(1);
		GameObject pistol = Held();
		Input(Fire);
		Wait(0.5f);
		Input(Release);
		// The half-second hold fires the semi-auto pistol once: 8 rounds become 7, and the 80 in
		// reserve are untouched.
		Assert.Equal("7 / 80", Text("ammoText"));
		Assert.NotEqual(Quaternion.Euler(0, 0, 5), Camera.main.transform.localRotation);
		Assert.True(pistol.GetComponents<AudioSource>()[1].isPlaying);
		Assert.True(Field<ParticleSystem>(pistol.GetComponent<WeaponEffects>(), "muzzleFlash").isPlaying);
		Assert.NotEmpty(Object.FindObjectsOfType<Cartridge>());

		Tap(7);
		Assert.Equal("0 / 80", Text("ammoText"));
		Wait(1.6f);
		// The emptied clip reloads by itself within 1.6 s and takes a full 8 from the reserve,
		// with no chambered round to add.
		Assert.Equal("8 / 72", Text("ammoText"));
		Assert.Equal(5f, Camera.main.transform.localEulerAngles.z, 1);
		Tap(3);
		Input("FireInputEventReload");
		Wait(1.6f);
		// After 3 more shots a manual reload gives 9, the clip of 8 plus the chambered round,
		// taking 4 from the 72.
		Assert.Equal("9 / 68", Text("ammoText"));

		Buy("SMG_01");
		Input(Fire);
		Wait(0.5f);
		Input(Release);
		// The SMG keeps firing while fire is held, emptying five rounds in the 0.5 s.
		Assert.Equal("25 / 300", Text("ammoText"));
	}

	[Fact]
	public void AHeadshotCostsTheWeaponsDamageTimesOnePointEightAndPaysPointsForTheHitAndMoreForTheKill()
	{
		FaceAwayInRoundOne(1);
		GameObject enemy = Enemy(-4);
		Input(Aim);
		Wait(0.2f);
		Tap(1);
		// 35 × 1.8 = 63 damage leaves 37. The hit pays 10 above the 300 that the bullet-damage
		// test starts from.
		Assert.Equal(100 - 35 * 1.8f, Health(enemy), 3);
		Assert.Equal("310", Text("points"));
		Assert.NotEmpty(Object.FindObjectsOfType<HitEffectsSystem>());
		Tap(1);
		Assert.False(enemy.activeSelf);
		// The killing shot adds 210 more.
		Assert.Equal("520", Text("points"));
		Assert.Equal(1, StatsController.kills);
	}

	[Fact]
	public void AimingTightensSpreadSlowsMovingAndTurningNarrowsTheViewAndBringsTheSightToTheAimingPointUntilToggledOff()
	{
		SecurePlayerPrefs.SetFloat("PlayerSens", 30);
		SecurePlayerPrefs.SetFloat("PlayerSensAiming", 15);
		SecurePlayerPrefs.SetFloat("FOV", 70);
		SecurePlayerPrefs.SetFloat("FOVAiming", 40);
		Load(1);
		Wait(1);
		WeaponShoot gun = Held().GetComponent<WeaponShoot>();
		Input(Aim);
		Wait(1);
		Assert.True(GlobalVariables.aiming);
		// Spread is 0.01 while aiming and 0.07 at the hip. Aiming moves the player 3 units a
		// second (1.5 in 0.5 s) and turns the view 300 degrees a second at sensitivity 15 (150 in
		// 0.5 s).
		Assert.Equal(0.01f, Field<float>(gun, "currentSpread"));
		Assert.Equal(40f, Camera.main.fieldOfView, 0);
		Command("stick", "0", "1");
		Wait(0.5f);
		Command("stick", "0", "0");
		Assert.Equal(1.5f, Player.position.z, 1);
		Command("pad", "1", "0");
		Wait(0.5f);
		Command("pad", "0", "0");
		Assert.Equal(150f, Head.eulerAngles.y, 1);

		Input(Aim);
		Wait(1);
		Assert.False(GlobalVariables.aiming);
		Assert.Equal(0.07f, Field<float>(gun, "currentSpread"));
		Assert.Equal(70f, Camera.main.fieldOfView, 0);
		// Aiming again lets the weapon model's resting aim position be checked.
		Input(Aim);
		Wait(1);
		// The gun's aiming point, (0, -0.1, 0.3), less the iron sight's reticle offset (0.01, 0.12, 0.05).
		Transform model = Field<Transform>(gun.GetComponent<WeaponAiming>(), "weapon");
		Assert.Equal(new Vector3(-0.01f, -0.22f, 0.25f).ToString(), model.localPosition.ToString());
	}

	[Fact]
	public void SwitchCyclesTheTwoCarriedGunsAndABoughtThirdReplacesTheHeldOne()
	{
		Load(1);
		Wait(1);
		Buy("SMG_01");
		Assert.Equal(WeaponContainer.SMG_01, Held());
		Input(Switch);
		Wait(1);
		Assert.Equal(WeaponContainer.PISTOL_01, Held());
		Input(Switch);
		Wait(1);
		Assert.Equal(WeaponContainer.SMG_01, Held());
		Buy("RIFLE_01");
		Assert.Equal(WeaponContainer.RIFLE_01, Held());
		// A third gun drops the held one from the list and goes last. Holding the SMG here gives
		// PISTOL, RIFLE; the next-but-one test, holding the pistol, gets SMG, RIFLE.
		Assert.Equal(new[] { WeaponContainer.PISTOL_01, WeaponContainer.RIFLE_01 }, GlobalVariables.ownedWeapons);
		Input(Switch);
		Wait(1);
		Assert.Equal(WeaponContainer.PISTOL_01, Held());

		// A gun bought during a melee swing is equipped once the swing ends, in place of the held one.
		Buy("MELEE_01");
		Input("FireInputEventStartedMelee");
		Engine.Step();
		Input("FireInputEventStoppedMelee");
		Buy("SMG_02");
		Wait(1);
		Assert.Equal(WeaponContainer.SMG_02, Held());
		// The knife stays in the list, so only the guns are compared, showing that the held pistol
		// gave way to SMG_02.
		Assert.Equal(new[] { WeaponContainer.RIFLE_01, WeaponContainer.SMG_02 }, GlobalVariables.ownedWeapons.Where(w => !w.name.Contains("MELEE")));
	}

	[Fact]
	public void MeleeSwingsTheBoughtKnifeAndKillsAnEnemyInReach()
	{
		FaceAwayInRoundOne(2);
		Input("FireInputEventStartedMelee");
		Engine.Step();
		Input("FireInputEventStoppedMelee");
		// Without a bought knife the melee events start no swing.
		Assert.False(GlobalVariables.isMeleeing);
		Buy("MELEE_01");
		Assert.Contains(WeaponContainer.MELEE_01, GlobalVariables.ownedWeapons);
		GameObject enemy = Enemy(-1.6f);
		float points = StatsController.points;
		Input("FireInputEventStartedMelee");
		Wait(0.5f);
		Input("FireInputEventStoppedMelee");
		Assert.False(enemy.activeSelf);
		// A melee kill pays 160 in all, against 210 for the pistol's killing headshot.
		Assert.Equal(points + 10 + 150, StatsController.points);
		Wait(1);
		Assert.Equal(WeaponContainer.PISTOL_01, Held());
	}

	[Fact]
	public void DamageLowersHealthAndTheHpTextRegeneratesAfterADelayAndKillsAtZero()
	{
		Load(1);
		Wait(1);
		Image blood = Find<Image>("bloodyScreen");
		Call("PlayerEventHandler", "FirePlayerEventTakeDamage", "30");
		Assert.Equal("70%", Text("hpText"));
		// The blood overlay's alpha equals the health lost: 0.3 at 70%, 0 once healed, and 1 at
		// death.
		Assert.Equal(0.3f, blood.color.a, 3);
		Wait(1);
		Assert.Equal("70%", Text("hpText"));
		Wait(0.5f);
		// Regeneration has not begun at 1 s, reaches 80% by 1.5 s and full health 2 s later.
		Assert.Equal("80%", Text("hpText"));
		Wait(2);
		Assert.Equal("100%", Text("hpText"));
		Assert.Equal(0f, blood.color.a, 3);
		Call("PlayerEventHandler", "FirePlayerEventTakeDamage", "60");
		// Two hits of 60 take 100% to -20, and the display stops at 0%.
		Call("PlayerEventHandler", "FirePlayerEventTakeDamage", "60");
		Assert.True(GlobalVariables.dead);
		Assert.Equal("0%", Text("hpText"));
		Assert.Equal(1f, blood.color.a, 3);
	}

	// BulletInteraction: drop-off bands and the head multiplier, on a hit as WeaponShoot reports it.
	[Theory]
	[InlineData(5f, false, 35f)]
	[InlineData(5f, true, 63f)]
	[InlineData(15f, false, 33f)]
	[InlineData(30f, true, 55.8f)]
	[InlineData(55f, false, 0f)]
	public void BulletDamageLosesTwoPastTenAndTwentyMetresNoneFromFiftyAndHeadsTakeOnePointEight(float distance, bool head, float damage)
	{
		Load(1);
		Wait(4.1f);
		GameObject enemy = Enemy(-distance - (head ? 0.25f : 0.3f));
		// Builds the hit list as WeaponShoot reports it: every collider on the four masked layers
		// along -z, cast from body height 1 or head height 1.47. FireGameEventHit then applies it.
		GlobalVariables.latestPlayerHits = Physics.RaycastAll(new Vector3(0, head ? 1.47f : 1f, 0), new Vector3(0, 0, -1), 100, 1 << 9 | 1 << 12 | 1 << 14 | 1 << 15);
		Call("GameEventHandler", "FireGameEventHit");
		// Worked rows: at 15 m the shot loses 2, for 33. At 30 m it loses 4, for 31, which times
		// 1.8 at the head is 55.8. From 50 m there is no damage and no 10-point pay.
		Assert.Equal(100 - damage, Health(enemy), 3);
		Assert.Equal(damage > 0 ? 310 : 300, StatsController.points);
	}

	// RoundManager's table and EnemyController's stats formula, with their caps.
	[Theory]
	[InlineData(3, 10, 1.7320508f, 260f, 2600f)]
	[InlineData(7, 20, 2.6457513f, 715f, 7150f)]
	[InlineData(12, 26, 3.4641016f, 1151.5147f, 10000f)]
	[InlineData(50, 26, 7f, 10000f, 10000f)]
	public void EachRoundTakesTheTablesEnemyCountAndTheFormulasSpeedAndHealthWithABossEveryThirdRound(int round, int enemies, float speed, float health, float bossHealth)
	{
		Load(1);
		for (int i = 1; i < round; i++)
			Call("GameEventHandler", "FireGameEventRoundFinished");
		Wait(4.1f);
		Assert.Equal(round, GlobalVariables.currentRound);
		Assert.Equal(enemies, GlobalVariables.currentRoundEnemyAmount);
		Assert.Equal(speed, GlobalVariables.currentEnemySpeed, 3);
		// Speed is √round capped at 7, as √50 ≈ 7.07 shows. Boss health is ten times the health,
		// capped at 10000, so at round 12 the 11515 is cut to 10000.
		Assert.Equal(health, GlobalVariables.currentEnemyHealth, 1);
		Assert.Equal(bossHealth, GlobalVariables.currentEnemyBossHealth, 1);
		Assert.Equal(round % 3 == 0, Enemies().Any(e => e.boss));
	}

	// WeaponAmmunition: a reload tops up the clip from the reserve, one more when a round is chambered.
	[Theory]
	[InlineData("PISTOL_01", 3, "9 / 76")]
	[InlineData("PISTOL_01", 0, "9 / 79")]
	[InlineData("SHOTGUN_01", 3, "8 / 61")]
	[InlineData("SHOTGUN_01", 0, "8 / 64")]
	public void ReloadTopsUpTheClipFromTheReservePlusOneChamberedRoundForGunsWithAChamber(string gun, int shots, string ammo)
	{
		Load(1);
		Wait(1);
		if (gun != "PISTOL_01")
			Buy(gun);
		Tap(shots);
		Input("FireInputEventReload");
		Wait(1.6f);
		// Shotgun rows: 3 shots leave 5 of 8, and the reload takes 3 from 64 for 8 / 61, with no
		// chamber bonus. The pistol takes 4 for 9 / 76, or 1 from a full clip for 9 / 79.
		Assert.Equal(ammo, Text("ammoText"));
	}

	// WeaponController: replacing the first of two guns; the carried guns' ammo is what counts.
	[Fact]
	public void ABoughtThirdGunReplacesTheHeldFirstGunAndOnlyTheCarriedGunsAmmoCounts()
	{
		Load(1);
		Wait(1);
		Buy("SMG_01");
		Input(Switch);
		Wait(1);
		Buy("RIFLE_01");
		Assert.Equal(new[] { WeaponContainer.SMG_01, WeaponContainer.RIFLE_01 }, GlobalVariables.ownedWeapons);
		Input(Switch);
		Wait(1);
		Assert.Equal(WeaponContainer.SMG_01, Held());
		Input(Switch);
		Wait(1);
		Assert.Equal(WeaponContainer.RIFLE_01, Held());
		// Only the two carried guns count, at 30 + 300 and 30 + 240. The replaced pistol's ammo
		// does not.
		Assert.Equal(30 + 300 + 30 + 240, GlobalVariables.totalAmmo);
	}

	// BulletInteraction: bullet holes within the DecalsLevel limit (none at level 1, ten at level 2).
	[Theory]
	[InlineData(1, 0)]
	[InlineData(2, 10)]
	[InlineData(3, 12)]
	public void BulletHolesStayWithinTheDecalsLevelsLimit(int level, int holes)
	{
		SecurePlayerPrefs.SetInt("DecalsLevel", level);
		Load(1);
		Wait(1);
		Tap(8);
		Wait(1.6f);
		// 12 shots in all, with an automatic reload after the first 8. Level 2 keeps 10 holes,
		// level 3 all 12, and level 1 none.
		Tap(4);
		Assert.Equal(holes, GlobalVariables.activeBulletholesAmount);
		Assert.Equal(holes, Object.FindObjectsOfType<BulletHole>().Length);
	}
}
