/*
 * Plays game scenes 1 and 2 through commands, simulated time and direct component calls, then
 * checks HUD panels, texts, GlobalVariables and values saved in SecurePlayerPrefs. Helpers turn
 * the Head to face interactables, give points through the same event an enemy hit fires, buy by
 * SKU, kill all enemies with headshots, spawn pooled power-ups and measure speed from joystick
 * input. Most tests load, wait, act, wait again and then assert, because interaction, purchases
 * and UI fades take effect on later frames. Some tests seed UnityEngine.Random first, so spawns
 * and drops come out the same on each run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SecPlayerPrefs;
using Xunit;

/// <summary>Death, interaction, store, prices, power-ups, pause and HUD settings in the game scenes.</summary>
public class GameFlowTests : Game
{
	/// <summary>
	/// The four buttons PlayerInteraction can show. Tests intersect the scene's buttons with this
	/// list, so other UI buttons don't count.
	/// </summary>
	static readonly string[] interactionButtons = { "OpenStoreButton", "ShowAmmoBoxButton", "BuyAmmoButton", "BuyObstacleButton" };

	/// <summary>Turns the view (the Head) to a heading and lets PlayerInteraction look again.</summary>
	static void Look(float yaw)
	{
		// Only the yaw is set, with pitch and roll at zero, so the view stays level.
		GameObject.Find("Head").transform.eulerAngles = new Vector3(0, yaw, 0);
		Wait(0.25f);
	}

	/// <summary>Gives points the way an enemy hit does.</summary>
	static void Earn(float points)
	{
		// The player's points rise by the amount set here. For example, Earn(2000) from the
		// starting 300 gives 2300, as the store test asserts.
		GlobalVariables.pointsforLatestHit = points;
		Call("GameEventHandler", "FireGameEventGivePlayerPoints");
	}

	/// <summary>
	/// The SKU is passed as the purchase event's argument.
	/// </summary>
	static void Buy(string sku) { Call("Input", "FireInputEventPurchase", sku); }

	static void Shoot(float seconds)
	{
		Call("Input", "FireInputEventStartedShooting");
		Wait(seconds);
		Call("Input", "FireInputEventStoppedShooting");
	}

	/// <summary>
	/// FindObjectsOfType returns only active objects, so a hidden interaction button is absent from
	/// these names.
	/// </summary>
	static string[] Buttons() { return UnityEngine.Object.FindObjectsOfType<Button>().Select(b => b.name).ToArray(); }

	static CanvasGroup Panel(string name)
	{
		// The true argument includes inactive children; without it, a deactivated panel could not
		// be found and Single would throw.
		return Find<UIController>("UI").GetComponentsInChildren<CanvasGroup>(true).Single(g => g.name == name);
	}

	/// <summary>
	/// A panel still fading in has alpha below 1, so it does not count as shown yet.
	/// </summary>
	static bool Shown(string panel) { return Panel(panel).gameObject.activeInHierarchy && Panel(panel).alpha >= 1; }

	/// <summary>Kills every enemy in the scene with a headshot, as bullets do; returns how many.</summary>
	static int Kill()
	{
		EnemyHealth[] enemies = UnityEngine.Object.FindObjectsOfType<EnemyHealth>();
		foreach (EnemyHealth e in enemies)
			e.TakeDamage(100000, true);
		// The count covers the enemies found at the call, not enemies confirmed dead.
		return enemies.Length;
	}

	static Transform Player() { return GameObject.Find("Player").transform; }

	static GameObject SpawnPowerUp(int kind, Vector3 at)
	{
		GlobalVariables.preferredPowerUp = kind;
		GameObject go = ObjectPooler.current.GetPooledObject(ObjectPooler.ObjectType.PowerUp);
		go.transform.position = at;
		go.SetActive(true);
		return go;
	}

	/// <summary>Holds the joystick forward for half a second; returns the speed reached.</summary>
	static float Speed()
	{
		Vector3 from = Player().position;
		Program.Execute(new[] { "stick", "0", "1" });
		Wait(0.5f);
		Program.Execute(new[] { "stick", "0", "0" });
		// The speed is distance over the half second. A player moving 3 units in 0.5 s reads 6,
		// the level the power-up test must exceed while double speed is on.
		return Vector3.Distance(from, Player().position) / 0.5f;
	}

	#region Death (21)
	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void DeathShowsTheDeathCamsAndUiCountsUpTheStatsSavesHighsPerLevelAndPaysCredits(int level)
	{
		Load(level);
		// After 10.5 s the scene holds the three enemies that the Kill assertion expects.
		Wait(10.5f);
		Assert.Equal(3, Kill());
		// Allows up to 120 half-second waits, 60 s of game time, for the next round's enemies to
		// kill the idle player. The loop stops once the dead flag is set.
		for (int i = 0; i < 120 && !GlobalVariables.dead; i++)
			Wait(0.5f);
		Assert.True(GlobalVariables.dead);
		Assert.Equal(2, GlobalVariables.currentRound);
		// Two stages are checked: after 1 s the player HUD is gone, and 3.5 s later exactly one
		// death camera is enabled while every death camera's animation plays.
		Wait(1);
		Assert.False(Panel("playerUI").gameObject.activeSelf);
		Wait(3.5f);
		Camera[] cams = GameObject.FindGameObjectsWithTag("DeathCam").Select(c => c.GetComponent<Camera>()).ToArray();
		Assert.Single(cams, c => c.enabled);
		Assert.All(cams, c => Assert.True(c.GetComponent<Animation>().isPlaying));

		RoundStatsController stats = Find<UIController>("UI").statsController;
		HashSet<string> counted = new HashSet<string>();
		// Each of 900 single steps records the points text shown. More than ten distinct values
		// proves the counter ran up rather than jumping straight to the total.
		for (int i = 0; i < 900; i++)
		{
			Engine.Step();
			counted.Add(stats.pointsText.text);
		}
		Assert.True(Shown("deathUI"));
		Assert.True(counted.Count > 10);
		Assert.Equal("2", stats.roundText.text);
		Assert.Equal("930", stats.pointsText.text);
		Assert.Equal("3", stats.killsText.text);
		Assert.Equal("339", stats.creditsText.text);
		Assert.Equal(339, UnibillController.GetBalance());
		// Highs are kept under a per-level suffix, and 3 - level maps 1 to 2 and 2 to 1, so the
		// other level's entry stays at 0.
		Assert.Equal(2, SecurePlayerPrefs.GetInt("HighRound_" + level));
		Assert.Equal(930, SecurePlayerPrefs.GetInt("HighScore_" + level));
		Assert.Equal(3, SecurePlayerPrefs.GetInt("HighKills_" + level));
		Assert.Equal(0, SecurePlayerPrefs.GetInt("HighRound_" + (3 - level)));
	}

	[Fact]
	public void HighscoresAreNewOnlyWhenBeatenAndKeptPerLevel()
	{
		// Each setter returns true only when the value beats the stored one for that level. Five
		// over an empty entry is new, while 5 again and 4 are not. Level 2 keeps its own entry, so
		// 3 is new there. A score of 0 does not beat an empty entry, which reads as 0.
		Assert.True(ProgressController.SetHighRound(5, 1));
		Assert.False(ProgressController.SetHighRound(5, 1));
		Assert.False(ProgressController.SetHighRound(4, 1));
		Assert.Equal(5, SecurePlayerPrefs.GetInt("HighRound_1"));
		Assert.True(ProgressController.SetHighRound(3, 2));
		Assert.True(ProgressController.SetHighKills(1, 1));
		Assert.False(ProgressController.SetHighScore(0, 1));
	}
	#endregion

	#region Interaction (22)
	/// <summary>
	/// Each heading faces one interactable in scene 1. The store's button shows no price, so for it
	/// the price text must stay disabled.
	/// </summary>
	[Theory]
	[InlineData(270f, "OpenStoreButton", null)]
	[InlineData(90f, "BuyAmmoButton", "Cost: 1000")]
	[InlineData(180f, "BuyObstacleButton", "Cost: 1200")]
	[InlineData(330f, "ShowAmmoBoxButton", "Cost: 3650")]
	public void LookingAtAnInteractableShowsItsButtonAndPrice(float yaw, string button, string price)
	{
		Load(1);
		Wait(1);
		Look(yaw);
		// Exactly one interaction button is visible: the one for the object faced.
		Assert.Equal(new[] { button }, Buttons().Intersect(interactionButtons));
		Text priceText = Find<Text>("price");
		Assert.Equal(price != null, priceText.enabled);
		if (price != null)
			Assert.Equal(price, priceText.text);
		// Heading 0 faces none of them, so every interaction button and the price go away.
		Look(0);
		Assert.Empty(Buttons().Intersect(interactionButtons));
		Assert.False(priceText.enabled);
	}

	[Fact]
	public void TurningFromTheAmmoBoxToTheStorePassesEmptyViewAndShowsOnlyTheStoresButton()
	{
		Load(1);
		Wait(1);
		// Turning in 10-degree steps from 330 to 270 passes headings that face nothing. The ammo
		// box's price must not linger once the store's button shows.
		for (float yaw = 330; yaw >= 270; yaw -= 10)
			Look(yaw);
		Assert.Equal(new[] { "OpenStoreButton" }, Buttons().Intersect(interactionButtons));
		Assert.False(Find<Text>("price").enabled);
	}
	#endregion

	#region Store (23)
	[Fact]
	public void StoreOpensForTheStoreLookedAtSellsAWeaponUnlockedInTheMenuOnceAndCloses()
	{
		// The unlock is saved before the scene loads, as the menu saves it. SMG_02 stays locked,
		// so its buy button is not interactable.
		SecurePlayerPrefs.SetBool("SMG_01_UNLOCKED", true);
		Load(1);
		Wait(1);
		Look(270);
		Call("Input", "FireInputEventOpenStore");
		Wait(0.5f);
		Assert.True(GlobalVariables.storeOpen);
		Assert.True(Shown("storeUI01"));
		Assert.False(Panel("playerUI").gameObject.activeSelf);
		Assert.True(Find<Button>("Buy_SMG_01").interactable);
		Assert.False(Find<Button>("Buy_SMG_02").interactable);

		// SMG_01 costs 2000 here: 300 plus 2000 earned leaves 300 after buying. The weapon is then
		// active with 300 rounds left.
		Earn(2000);
		Buy("SMG_01");
		Wait(1);
		Assert.Equal(300, GlobalVariables.points);
		Assert.Contains(WeaponContainer.SMG_01, GlobalVariables.ownedWeapons);
		Assert.True(WeaponContainer.SMG_01.activeSelf);
		Assert.Equal(300, GlobalVariables.ammoLeft);
		// A second purchase of an owned weapon is refused with a console message and keeps the
		// points: 300 + 2000 = 2300.
		Earn(2000);
		Buy("SMG_01");
		Wait(1);
		Assert.Equal(2300, GlobalVariables.points);
		Assert.Contains("weapon already owned", console.ToString());

		Call("Input", "FireInputEventCloseStore");
		Wait(0.5f);
		Assert.False(GlobalVariables.storeOpen);
		Assert.False(Panel("storeUI01").gameObject.activeSelf);
		Assert.True(Shown("playerUI"));
		Assert.Equal("2300", Text("points"));
	}

	[Theory]
	[InlineData("SMG_01", 0f, "Purchase failed, not enough points.")]
	[InlineData("SMG_02", 5000f, "weapon not unlocked")]
	[InlineData("STORE_01", 0f, "Price is 0")]
	public void RefusedPurchasesTakeNoPointsAndGiveNothing(string sku, float earned, string message)
	{
		// Each refusal leaves points at 300 plus what was earned and the owned list unchanged.
		// SMG_01 with nothing earned is unaffordable, SMG_02 is locked even with 5000 earned, and
		// STORE_01 is refused for its price of 0.
		SecurePlayerPrefs.SetBool("SMG_01_UNLOCKED", true);
		Load(1);
		Wait(1);
		Earn(earned);
		int owned = GlobalVariables.ownedWeapons.Count;
		Buy(sku);
		Wait(1);
		Assert.Equal(300 + earned, GlobalVariables.points);
		Assert.Equal(owned, GlobalVariables.ownedWeapons.Count);
		Assert.Contains(message, console.ToString());
	}

	[Theory]
	[InlineData(1, 1200f)]
	[InlineData(2, 1000f)]
	public void BuyingTheDoorChargesTheMapsPriceOpensItRescansAndLetsEnemiesComeFromBehind(int level, float price)
	{
		UnityEngine.Random.InitState(3);
		Load(level);
		Wait(1);
		Look(180);
		Assert.Equal("Cost: " + price, Text("price"));
		// Earning exactly the map's door price (1200 on level 1, 1000 on level 2) and buying
		// returns points to the starting 300.
		Earn(price);
		// The scan count is read before buying, so a rise afterwards shows the pathfinding graph
		// was rescanned when the door opened.
		int scans = AstarPath.active.scanCount;
		Buy("OBSTACLE");
		// Points are taken at the moment of purchase, before any wait. The door's collider, leaves
		// and blockade change over the next second.
		Assert.Equal(300, GlobalVariables.points);
		Wait(1);
		GameObject door = GameObject.Find("Door");
		Assert.False(door.GetComponent<BoxCollider>().enabled);
		Assert.True(door.GetComponent<ObstacleController>().leftDoor.localPosition.x >= 0.5f);
		Assert.False(door.GetComponent<ObstacleController>().blockade.activeSelf);
		Assert.True(AstarPath.active.scanCount > scans);
		Assert.DoesNotContain("BuyObstacleButton", Buttons());

		// Up to 40 one-second checks look for an enemy at z below -3, the side behind the door.
		// All enemies are killed after each check so rounds keep advancing and new ones spawn.
		bool behind = false;
		for (int i = 0; i < 40 && !behind; i++)
		{
			Wait(1);
			behind = UnityEngine.Object.FindObjectsOfType<EnemyBehaviour>().Any(e => e.transform.position.z < -3);
			Kill();
		}
		Assert.True(behind);
	}

	[Fact]
	public void BuyingTheAmmoBoxRevealsCheapAmmoThatRefillsMissingAmmo()
	{
		Load(1);
		Wait(1);
		Look(330);
		// The 4150 earned pays the box's 3650 and leaves 500 on top of the starting 300, so points
		// read 800, enough for one cheap refill.
		Earn(3650 + 500);
		Buy("AMMO_BOX");
		Wait(0.5f);
		Assert.Equal(800, GlobalVariables.points);
		// Buying the box plays the lid animation and swaps the box's button for the buy-ammo
		// button at the cheap price of 500.
		Assert.True(Find<Animation>("BoxLid").isPlaying);
		Assert.Equal(new[] { "BuyAmmoButton" }, Buttons().Intersect(interactionButtons));
		Assert.Equal("Cost: 500", Text("price"));

		// Half a second of shooting and a reload take the reserve below 80, so there is ammo
		// missing for the refill to restore.
		Shoot(0.5f);
		Call("Input", "FireInputEventReload");
		Wait(2);
		Assert.True(GlobalVariables.ammoLeft < 80);
		Buy("AMMO_CHEAP");
		Wait(0.1f);
		Assert.Equal(300, GlobalVariables.points);
		Assert.Equal(80, GlobalVariables.ammoLeft);
	}

	[Fact]
	public void AmmoIsNotSoldWhenFullAfterTheLevelWasRestartedWithAmmoMissing()
	{
		Load(1);
		Wait(1);
		Shoot(0.5f);
		Call("Input", "FireInputEventReload");
		Wait(2);
		Assert.True(GlobalVariables.ammoLeft < 80);
		// Restart reloads the level with full ammo, so the expensive ammo is refused as full even
		// though ammo was missing before, and the points stay at 300 + 1000 = 1300.
		Call("UI", "Restart");
		Wait(1);
		Assert.Equal(80, GlobalVariables.ammoLeft);
		Earn(1000);
		Buy("AMMO_EXPENSIVE");
		Assert.Equal(1300, GlobalVariables.points);
		Assert.Contains("Purchase failed, already full ammo.", console.ToString());
	}
	#endregion

	#region Prices (24)
	[Fact]
	public void AmmoPricesRiseFromRoundTenAndTheCrateShowsThem()
	{
		Load(1);
		Dictionary<int, string> crate = new Dictionary<int, string>();
		// Runs up to 1200 one-second waits, killing every enemy each time to drive the rounds,
		// until round 12. The crate's price text is recorded per round, keeping the last value
		// seen in each.
		for (int i = 0; i < 1200 && GlobalVariables.currentRound < 12; i++)
		{
			Wait(1);
			Kill();
			crate[GlobalVariables.currentRound] = Text("CrateAmmoPrice");
		}
		// Prices stay at 1000 through round 10 and reach 1100 in round 11. The cheap refill is
		// then 600, against the base of 500 seen after a fresh load below.
		Assert.Equal("1000", crate[9]);
		Assert.Equal("1000", crate[10]);
		Assert.Equal("1100", crate[11]);
		Assert.Equal(600, PurchaseList.GetPrice("AMMO_CHEAP"));
		Look(90);
		Assert.Equal("Cost: 1100", Text("price"));
	}

	[Theory]
	[InlineData(35, 3500f, 2500f)]
	[InlineData(60, 5000f, 2500f)]
	public void AmmoPricesStopAtTheirCapsAndANewGameStartsAgainFromTheBase(int round, float expensive, float cheap)
	{
		Load(1);
		Wait(1);
		// The new-round event jumps straight to the given round. At round 35 the expensive ammo is
		// 3500, and at round 60 it is held at 5000. The cheap ammo is 2500 in both cases.
		Call("GameEventHandler", "FireGameEventNewRound", round.ToString());
		Assert.Equal(expensive.ToString(), Text("CrateAmmoPrice"));
		Assert.Equal(expensive, PurchaseList.GetPrice("AMMO_EXPENSIVE"));
		Assert.Equal(cheap, PurchaseList.GetPrice("AMMO_CHEAP"));
		// Loading the level again returns both prices to 1000 and 500, so round-based prices do
		// not carry into a new game.
		Load(1);
		Assert.Equal("1000", Text("CrateAmmoPrice"));
		Assert.Equal(500, PurchaseList.GetPrice("AMMO_CHEAP"));
	}
	#endregion

	#region Power-ups (25)
	[Fact]
	public void KilledEnemiesDropAPowerUpThatThePlayerPicksUp()
	{
		// With this seed at least one of the three kills leaves a power-up, which First() needs.
		UnityEngine.Random.InitState(5);
		Load(1);
		Wait(10.5f);
		Assert.Equal(3, Kill());
		GameObject drop = UnityEngine.Object.FindObjectsOfType<PowerUp>().First().gameObject;
		Vector3 to = drop.transform.position - Player().position;
		// The yaw is atan2(x, z) in degrees, because Unity measures heading from +z toward +x. For
		// example, an offset of (1, 0, 1) gives 45.
		GameObject.Find("Head").transform.eulerAngles = new Vector3(0, (float)(Math.Atan2(to.x, to.z) * 180 / Math.PI), 0);
		Program.Execute(new[] { "stick", "0", "1" });
		// Holding the stick forward for up to 600 frames walks the player onto the drop. Picking
		// it up deactivates the drop and ends the loop.
		for (int i = 0; i < 600 && drop.activeSelf; i++)
			Engine.Step();
		Program.Execute(new[] { "stick", "0", "0" });
		Assert.False(drop.activeSelf);
		PowerUpUI ui = Find<PowerUpUI>("UI");
		Assert.True(ui.powerUpDesc.enabled);
		Assert.Contains(ui.powerUpDesc.text, new[] { "Ammo!", "Double Movement Speed!", "Extra Damage!", "Slow motion!", "Infinite Ammo!" });
	}

	static bool Boosted(int kind)
	{
		// Each timed kind is checked by its own effect: 2 by a measured speed above 6, 3 by the
		// private doubleDmg flag read through reflection, 4 by a time scale of 0.5, and any other
		// kind by the infinite-ammo flag.
		switch (kind)
		{
			case 2:
				return Speed() > 6;
			case 3:
				return (bool)typeof(BulletInteraction).GetField("doubleDmg", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Find<BulletInteraction>("GameManager"));
			case 4:
				return Time.timeScale == 0.5f;
			default:
				return GlobalVariables.infiniteAmmo;
		}
	}

	[Theory]
	[InlineData(2, "Double Movement Speed!", "doubleSpeedIcon")]
	[InlineData(3, "Extra Damage!", "doubleDmgIcon")]
	[InlineData(4, "Slow motion!", "slowMoIcon")]
	[InlineData(5, "Infinite Ammo!", "infAmmoIcon")]
	public void EachTimedPowerUpBoostsWithIconAndDescriptionForItsTime(int kind, string description, string icon)
	{
		Load(1);
		Wait(0.5f);
		// The two leading zeros keep the array index equal to the kind. Slow motion's time is
		// doubled before use.
		float time = new[] { 0, 0, List.doubleSpeedTime, List.doubleDmgTime, List.slowMoTime * 2, List.infAmmoTime }[kind];
		SpawnPowerUp(kind, Player().position);
		Wait(0.1f);
		PowerUpUI ui = Find<PowerUpUI>("UI");
		Image image = (Image)typeof(PowerUpUI).GetField(icon).GetValue(ui);
		Assert.Equal(description, ui.powerUpDesc.text);
		Assert.True(ui.powerUpDesc.enabled);
		Assert.True(image.enabled);
		Assert.True(GlobalVariables.powerUpsActive[kind]);
		Assert.True(Boosted(kind));
		// Waits the duration plus one second in one-second steps, for example 11 waits for a time
		// of 10, so the boost, its icon and its active flag have all expired.
		for (int i = 0; i < time + 1; i++)
		{
			Wait(1);
			Kill();
		}
		Assert.False(Boosted(kind));
		Assert.False(image.enabled);
		Assert.False(GlobalVariables.powerUpsActive[kind]);
	}

	[Fact]
	public void PerkLengthenedPowerUpTimesStayTheSameWhenTheLevelIsRestarted()
	{
		// Perk level 2 lengthens slowMoTime when the level loads. A restart must not apply the
		// perk again, so the time after the restart equals the first.
		SecurePlayerPrefs.SetInt("PERK_SLOWMO", 2);
		Load(1);
		float first = List.slowMoTime;
		Call("UI", "Restart");
		Wait(0.5f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(first, List.slowMoTime);
	}

	[Fact]
	public void AnUnpickedPowerUpBlinksAndGoes()
	{
		Load(1);
		Wait(0.5f);
		// Kind 0 is placed at (0, 0.3, 8) and left for the player not to pick up.
		GameObject powerUp = SpawnPowerUp(0, new Vector3(0, 0.3f, 8));
		MeshRenderer mesh = powerUp.GetComponentsInChildren<MeshRenderer>().Single();
		// After 9.5 s the mesh is still visible. Over up to 360 more frames, more than five
		// visibility changes must occur before the power-up deactivates itself.
		Wait(9.5f);
		Assert.True(mesh.enabled);
		int toggles = 0;
		bool was = mesh.enabled;
		for (int i = 0; i < 360 && powerUp.activeSelf; i++)
		{
			Engine.Step();
			toggles += mesh.enabled != was ? 1 : 0;
			was = mesh.enabled;
		}
		Assert.True(toggles > 5);
		Assert.False(powerUp.activeSelf);
	}

	[Fact]
	public void RunningOutOfAmmoAndPointsBringsAFreeMaxAmmoPowerUp()
	{
		Load(1);
		Wait(1);
		Look(180);
		// Facing the door, fires 0.2 s bursts, up to 300 of them, until all ammo is gone. Enemies
		// are removed through Death(), which leaves points at the starting 300 as asserted below,
		// so no ammo can be bought.
		for (int i = 0; i < 300 && GlobalVariables.totalAmmo > 0; i++)
		{
			Shoot(0.2f);
			foreach (EnemyBehaviour e in UnityEngine.Object.FindObjectsOfType<EnemyBehaviour>())
				e.Death();
		}
		Assert.Equal(0, GlobalVariables.totalAmmo);
		Assert.Equal(300, GlobalVariables.points);
		// Within six seconds an ammo power-up takes effect and sets the total to 16.
		for (int i = 0; i < 6 && GlobalVariables.totalAmmo == 0; i++)
			Wait(1);
		Assert.Equal("Ammo!", Find<PowerUpUI>("UI").powerUpDesc.text);
		Assert.Equal(16, GlobalVariables.totalAmmo);
	}
	#endregion

	#region Pause (26)
	[Fact]
	public void EscapeOrMenuKeyPausesWithTheRoundStatsAndResumeRestartAndMenuWork()
	{
		Load(1);
		Wait(10.5f);
		Kill();
		// Escape pauses the game. Time scale 0 halts game time, so Time.time is unchanged after a
		// 2 s wait.
		Engine.PressKey(KeyCode.Escape);
		Wait(0.5f);
		Assert.Equal(0, Time.timeScale);
		Assert.True(GlobalVariables.gamePaused);
		Assert.True(Shown("pauseUI"));
		Assert.False(Panel("playerUI").gameObject.activeSelf);
		Assert.Equal("1", Text("roundNumber"));
		Assert.Equal("930", Text("scoreNumber"));
		Assert.Equal("3", Text("killsNumber"));
		float time = Time.time;
		Wait(2);
		Assert.Equal(time, Time.time);

		// Pause with false resumes play, and the Menu key then pauses again just as Escape does.
		Call("UI", "Pause", "false");
		Wait(0.5f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Panel("pauseUI").gameObject.activeSelf);
		Assert.True(Shown("playerUI"));
		Engine.PressKey(KeyCode.Menu);
		Wait(0.5f);
		Assert.Equal(0, Time.timeScale);

		// Restart from the pause screen reloads scene 1 and resets the time scale, the kill count
		// and the paused flag. Menu then loads scene 0.
		Call("UI", "Restart");
		Wait(0.5f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, StatsController.kills);
		Assert.False(GlobalVariables.gamePaused);
		Call("UI", "Menu");
		Wait(0.5f);
		Assert.Equal(0, Application.loadedLevel);
	}
	#endregion

	#region HUD settings (27)
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void HudFollowsTheSettingsSavedBeforeTheSceneStarts(bool on)
	{
		if (on)
		{
			foreach (string key in new[] { "ShowClock", "ShowFPSCounter", "ShowLog", "ShowMap", "ShowButtonText", "UseGamepad", "HighPerformanceMode" })
				SecurePlayerPrefs.SetBool(key, true);
			// The shoot button's saved position is (120, 80). Its colour channels are on a 0–255
			// scale, so R 255, G 51 and A 255 become (1, 0.2, 0, 1), with blue left at 0.
			SecurePlayerPrefs.SetFloat("SBXP", 120);
			SecurePlayerPrefs.SetFloat("SBYP", 80);
			SecurePlayerPrefs.SetFloat("ButtonsR", 255);
			SecurePlayerPrefs.SetFloat("ButtonsG", 51);
			SecurePlayerPrefs.SetFloat("ButtonsA", 255);
			SecurePlayerPrefs.SetInt("ParticlesLevel", 3);
			SecurePlayerPrefs.SetInt("DecalsLevel", 2);
		}
		Load(1);
		Wait(1);
		UIController ui = Find<UIController>("UI");
		Assert.Equal(on, Find<Text>("clock").enabled);
		if (on)
			Assert.Matches(@"^\d{1,2}:\d\d$", Text("clock"));
		Assert.Equal(on, Find<Text>("fpsCounter").enabled);
		if (on)
			Assert.Matches(@"^\d+ fps \(\d+\.\d ms\)$", Text("fpsCounter"));
		Assert.Equal(on, Find<Text>("Log").enabled);
		// Splitting counts the newlines, so the log holds three line breaks and ends with the
		// billing init message, whether or not it is shown.
		Assert.Equal(3, Text("Log").Split('\n').Length - 1);
		Assert.EndsWith("billing:INIT_SUCCESS", Text("Log"));
		Assert.Equal(on, GameObject.Find("MiniMap") != null);
		Assert.Equal(on ? new Vector2(120, 80) : new Vector2(0, 0), ((RectTransform)ui.shootButton.transform).anchoredPosition);
		Assert.Equal(on ? new Color(1, 0.2f, 0, 1) : new Color(0, 0, 0, 0), ui.shootButton.GetComponent<Image>().color);
		Assert.Equal(ui.shootButton.GetComponent<Image>().color, ui.shootText.color);
		Assert.Equal(on, ui.shootText.enabled);
		// With these settings the shoot button object is inactive and only its text shows, in the
		// saved colour.
		Assert.Equal(!on, ui.shootButton.gameObject.activeSelf);
		Assert.Equal(on, Find<StandaloneInputModule>("EventSystem").allowActivationOnMobileDevice);
		Assert.Equal(on ? 3 : 0, GlobalVariables.particlesLevel);
		Assert.Equal(on ? 30 : 0, Find<RuntimeGraphicSettings>("GameManager").sparks.emissionRate);
		// With these settings the scene runs at a time scale of 0.85 instead of 1.
		Assert.Equal(on ? 0.85f : 1f, Time.timeScale);
		// A second of shooting leaves bullet holes only in the run with the settings saved.
		Shoot(1);
		Assert.Equal(on, UnityEngine.Object.FindObjectsOfType<BulletHole>().Length > 0);
	}

	[Fact]
	public void FpsCounterShowsTheFrameRateInHighPerformanceMode()
	{
		SecurePlayerPrefs.SetBool("ShowFPSCounter", true);
		SecurePlayerPrefs.SetBool("HighPerformanceMode", true);
		Load(1);
		Wait(2);
		// After two seconds the counter text starts with 60 fps.
		Assert.StartsWith("60 fps", Text("fpsCounter"));
	}
	#endregion
}
