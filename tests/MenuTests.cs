/*
 * Drives menu scene 0 through the Loadout, LevelSelect, Menu and UI button objects. It checks
 * credits, saved unlocks and upgrades, billing log text and ads, and how loadout choices carry
 * into the game scene. Credits are read through UnibillController, start at 300 on a first play
 * and are added with CreditBalance. Buy selects a SKU and then clicks the unlock button. Money
 * purchases do not complete on their own, so CompletePurchase raises the billing library's private
 * completion event through reflection to play one through.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using SecPlayerPrefs;
using Unibill;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void StartMakesThePersistentObjectReadiesBillingAndGivesFirstPlayCreditsOnce()
	{
		Load(0);
		// The tagged persistent object carries both the ad and billing controllers.
		GameObject persistent = GameObject.FindGameObjectWithTag("DontDestroyOnLoad");
		Assert.NotNull(persistent.GetComponent<AdController>());
		Assert.NotNull(persistent.GetComponent<UnibillController>());
		Assert.Contains("billing:INIT_SUCCESS", Find<Text>("Log").text);
		Assert.Equal("300", Text("credits"));
		Assert.Equal("300", Text("creditsMain"));
		AudioSource[] sources = Find<AudioController>("Menu").GetComponents<AudioSource>();
		// The first source plays music, and after its clip's length plus two seconds it holds a
		// different clip. A link button starts the third source and logs an OpenURL call.
		Assert.True(sources[0].isPlaying);
		AudioClip first = sources[0].clip;
		Wait(first.length + 2);
		Assert.NotSame(first, sources[0].clip);
		Find<Button>("TwitterButton").onClick.Invoke();
		Assert.True(sources[2].isPlaying);
		Assert.Contains("Application.OpenURL: http", console.ToString());

		// After a trip to the game and back, the balance is still 300, so first-play credits are
		// not granted twice, and the tagged object is not duplicated.
		Load(1);
		Load(0);
		Assert.Equal("300", Text("credits"));
		Assert.Single(GameObject.FindGameObjectsWithTag("DontDestroyOnLoad"));
	}

	static LoadoutController Loadout { get { return Find<LoadoutController>("Loadout"); } }

	static int Balance { get { return UnibillController.GetBalance(); } }

	static T Field<T>(object target, string name)
	{
		// Reads a private instance field by name, for values the scripts do not expose.
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	static void Buy(string sku)
	{
		// The weapon is selected first so the unlock button acts on that SKU.
		Call("Loadout", "SelectWeapon", sku);
		Call("UnlockButton", "onClick");
	}

	static void Repeat(int times, string method, string argument = null)
	{
		for (int i = 0; i < times; i++)
			Call("Loadout", method, argument);
	}

	int Count(string line)
	{
		// Matches are counted per line, so two matches on one line count once.
		return console.ToString().Split('\n').Count(l => l.Contains(line));
	}

	/// <summary>What the billing plug-in would send for a paid purchase (the stand-in never does).</summary>
	static void CompletePurchase(string id)
	{
		// PurchasableItem and PurchaseEvent have non-public constructors, so both are built from
		// the id through reflection. The event is then handed to the private static completion
		// delegate.
		BindingFlags internals = BindingFlags.Instance | BindingFlags.NonPublic;
		object item = Activator.CreateInstance(typeof(PurchasableItem), internals, null, new object[] { id }, null);
		PurchaseEvent e = (PurchaseEvent)Activator.CreateInstance(typeof(PurchaseEvent), internals, null, new[] { item }, null);
		((Action<PurchaseEvent>)typeof(Unibiller).GetField("onPurchaseCompleteEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))(e);
	}

	[Fact]
	public void SelectingAWeaponShowsItsNamePriceOfferSightLocksAndUpgrades()
	{
		// The saved state gives SMG_01 a red dot that is owned and selected (sight 1) and damage
		// level 3. Its bar therefore shows 3/10 = 0.3, the red dot lock is off and the ACOG stays
		// locked.
		SecurePlayerPrefs.SetBool("SMG_01_UNLOCKED", true);
		SecurePlayerPrefs.SetBool("SMG_01_REDDOT", true);
		SecurePlayerPrefs.SetInt("SMG_01_SIGHT", 1);
		SecurePlayerPrefs.SetInt("SMG_01_DAMAGE", 3);
		Load(0);
		LoadoutController lc = Loadout;

		Call("Loadout", "SelectWeapon", "SMG_01");
		Assert.Equal("Light SMG", Text("weaponTitle"));
		Assert.Equal("500", Text("priceText"));
		Assert.True(lc.creditsIcon.enabled);
		Assert.False(lc.offer.activeSelf);
		Assert.False(lc.unlockButton.gameObject.activeSelf);
		Assert.False(lc.redDotLocked.activeSelf);
		Assert.True(lc.acogLocked.activeSelf);
		Assert.True(lc.sightSelections[1].activeSelf);
		Assert.Equal(0.3f, lc.dmgBar.rectTransform.localScale.x, 3);
		Assert.Equal("200", Text("dmgPriceText"));

		// RIFLE_03 is sold for money: a dollar price, no credits icon, and the offer and unlock
		// button shown. With nothing saved it has the iron sight (0) selected and an empty damage
		// bar.
		Call("Loadout", "SelectWeapon", "RIFLE_03");
		Assert.Equal("Marksman Rifle", Text("weaponTitle"));
		Assert.Equal("$1.99", Text("priceText"));
		Assert.False(lc.creditsIcon.enabled);
		Assert.True(lc.offer.activeSelf);
		Assert.True(lc.unlockButton.gameObject.activeSelf);
		Assert.True(lc.redDotLocked.activeSelf);
		Assert.True(lc.sightSelections[0].activeSelf);
		Assert.Equal(0f, lc.dmgBar.rectTransform.localScale.x);
		Assert.Equal("75", Text("dmgPriceText"));
	}

	[Fact]
	public void UnlockingAWeaponDebitsItsCreditPriceAndSavesTheUnlock()
	{
		Load(0);
		// PISTOL_02 costs exactly the 300 starting credits, leaving 0. The first unlock also sets
		// WeaponsOwned to 1, the American flag and ownership of the iron sight.
		Buy("PISTOL_02");
		Assert.Equal(0, Balance);
		Assert.Equal("0", Text("credits"));
		Assert.True(SecurePlayerPrefs.GetBool("PISTOL_02_UNLOCKED"));
		Assert.Equal(1, SecurePlayerPrefs.GetInt("WeaponsOwned"));
		Assert.True(SecurePlayerPrefs.GetBool("American"));
		Assert.True(SecurePlayerPrefs.GetBool("PISTOL_02_IRON"));
		Assert.False(Loadout.unlockButton.gameObject.activeSelf);
	}

	[Fact]
	public void BuyingWithMoneyIsAnsweredUnpaidSoNothingIsUnlockedOrCredited()
	{
		Load(0);
		// The money weapon, a credit pack and a restore all go to billing, but none completes.
		// Nothing unlocks, the balance stays 300 and the unlock button remains.
		Buy("SMG_03");
		Call("Loadout", "PurchaseCredits", "2");
		Call("Loadout", "RestoreTransactions");
		Assert.Contains("Unibill: the purchase of com.pribetix.arenashooter.weapon.quaternion does not complete", console.ToString());
		Assert.Contains("billing:INITIATING_com.pribetix.arenashooter.credits.2", Text("Log"));
		Assert.DoesNotContain("TRANSACTIONS_RESTORED", Text("Log"));
		Assert.False(SecurePlayerPrefs.GetBool("SMG_03_UNLOCKED"));
		Assert.False(SecurePlayerPrefs.GetBool("American"));
		Assert.Equal(300, Balance);
		Assert.True(Loadout.unlockButton.gameObject.activeSelf);
	}

	[Fact]
	public void BoughtSightIsSavedAndTheGameWeaponCarriesItWithItsAimingOffset()
	{
		Load(0);
		// 300 + 200 - 300 for the pistol leaves 200, and the red dot costs 100 once. Switching
		// back to iron and again to red dot takes no more credits.
		UnibillController.CreditBalance(200);
		Buy("PISTOL_02");
		Call("Loadout", "SelectSight", "REDDOT");
		Assert.Equal(100, Balance);
		Assert.True(SecurePlayerPrefs.GetBool("PISTOL_02_REDDOT"));
		Assert.Equal(1, SecurePlayerPrefs.GetInt("PISTOL_02_SIGHT"));
		Assert.False(Loadout.redDotLocked.activeSelf);
		Assert.True(Loadout.sightSelections[1].activeSelf);
		Call("Loadout", "SelectSight", "IRON");
		Assert.Equal(0, SecurePlayerPrefs.GetInt("PISTOL_02_SIGHT"));
		Call("Loadout", "SelectSight", "REDDOT");
		Assert.Equal(1, SecurePlayerPrefs.GetInt("PISTOL_02_SIGHT"));
		Assert.Equal(100, Balance);

		// In the game the pistol carries the red dot under SightPos and no iron sight. Its aiming
		// z is 0.02 beyond that of the iron-sighted PISTOL_01.
		Load(1);
		Transform[] parts = WeaponContainer.PISTOL_02.GetComponentsInChildren<Transform>(true);
		Assert.Equal("SightPos", parts.Single(t => t.name.StartsWith("RedDotSight")).parent.name);
		Assert.DoesNotContain(parts, t => t.name.StartsWith("IronSight"));
		Assert.False(parts.Single(t => t.name == "DetachSight").gameObject.activeSelf);
		Vector3 redDotAim = Field<Vector3>(WeaponContainer.PISTOL_02.GetComponent<WeaponAiming>(), "aimingPos");
		Vector3 ironAim = Field<Vector3>(WeaponContainer.PISTOL_01.GetComponent<WeaponAiming>(), "aimingPos");
		Assert.Equal(0.02f, redDotAim.z - ironAim.z, 4);
	}

	[Fact]
	public void WeaponUpgradesRaiseGameDamageAmmoAndClipAndAllTenReportTactical()
	{
		Load(0);
		// The credits cover exactly the pistol and all 30 upgrades. After the pistol and one
		// damage level the balance is 300 + 7400 - 300 - 75, and the next damage level costs 100.
		UnibillController.CreditBalance(3025 + 2000 + 2375);
		Buy("PISTOL_02");
		Call("Loadout", "UpgradeDamage");
		Assert.Equal(300 + 3025 + 2000 + 2375 - 300 - 75, Balance);
		Assert.Equal(1, SecurePlayerPrefs.GetInt("PISTOL_02_DAMAGE"));
		Assert.Equal("100", Text("dmgPriceText"));
		Repeat(9, "UpgradeDamage");
		Repeat(10, "UpgradeAmmo");
		Repeat(9, "UpgradeClip");
		// Before the thirtieth upgrade the achievement is neither saved nor reported. The last
		// clip level, with all three tracks at 10, sets Tactical and reports it.
		Assert.False(SecurePlayerPrefs.GetBool("Tactical"));
		Assert.DoesNotContain("Social.ReportProgress: " + GPGSIds.achievement_tactical, console.ToString());
		Call("Loadout", "UpgradeClip");
		Assert.Equal(0, Balance);
		Assert.Equal("MAX", Text("clipPriceText"));
		Assert.True(SecurePlayerPrefs.GetBool("Tactical"));
		Assert.Contains("Social.ReportProgress: " + GPGSIds.achievement_tactical, console.ToString());

		Load(1);
		// Damage compounds 10% per level from 45, so 45 × 1.1^10 ≈ 116.72. Max ammo goes from 100
		// to 200 and clip size from 10 to 20, while the untouched PISTOL_01 keeps 35.
		Assert.Equal(45 * Math.Pow(1.1, 10), Field<float>(WeaponContainer.PISTOL_02.GetComponent<WeaponShoot>(), "bulletDamage"), 2);
		WeaponAmmunition ammunition = WeaponContainer.PISTOL_02.GetComponent<WeaponAmmunition>();
		Assert.Equal(100 + 10 * 10, Field<int>(ammunition, "maxAmmo"));
		Assert.Equal(10 + 10, Field<int>(ammunition, "clipSize"));
		Assert.Equal(35f, Field<float>(WeaponContainer.PISTOL_01.GetComponent<WeaponShoot>(), "bulletDamage"));
	}

	[Fact]
	public void PerksNeedAGunThenRaisePowerUpTimesAndPerkAmmoInTheGame()
	{
		Load(0);
		// Without any gun, a perk is refused, the warning shows and no credits are taken.
		Call("Loadout", "UpgradePowerUp", "SPEED");
		Assert.True(Loadout.muricanWarning.activeSelf);
		Assert.Equal(0, SecurePlayerPrefs.GetInt("PERK_SPEED"));
		Assert.Equal(300, Balance);

		// PISTOL_01 costs nothing, so 300 + 200 pays two speed and two ammo perk levels and ends
		// at 0. The speed bar reads 2/10 and its next level costs 200.
		Buy("PISTOL_01");
		UnibillController.CreditBalance(200);
		Repeat(2, "UpgradePowerUp", "SPEED");
		Repeat(2, "UpgradePowerUp", "AMMO");
		Assert.Equal(0, Balance);
		Assert.Equal(2, SecurePlayerPrefs.GetInt("PERK_SPEED"));
		Assert.Equal("200", Text("speedPriceText"));
		Assert.Equal(0.2f, Loadout.speedImageBar.rectTransform.localScale.x, 3);

		float speedTime = List.doubleSpeedTime, damageTime = List.doubleDmgTime;
		Load(1);
		// In the game, two speed levels add 4 s to double speed while damage time is unchanged,
		// and two ammo levels raise power-up ammo from 16 to 18.
		Assert.Equal(4f, List.doubleSpeedTime - speedTime);
		Assert.Equal(0f, List.doubleDmgTime - damageTime);
		Assert.Equal(16 + 2, Field<int>(WeaponContainer.PISTOL_01.GetComponent<WeaponAmmunition>(), "powerUpAmmo"));
	}

	[Fact]
	public void LevelSelectMovesBetweenPanelsAndUnlocksMapTwoForCredits()
	{
		Load(0);
		RectTransform map1 = (RectTransform)GameObject.Find("Map01Panel").transform, map2 = (RectTransform)GameObject.Find("Map02Panel").transform;
		GameObject locked = Find<LevelSelectController>("LevelSelect").map_02_panel;
		// After 2 s the second map panel rests about 1250 to the right. Two Next calls slide it to
		// 0 and the first panel to -1250, swapping the back-to-menu button for a back button.
		Wait(2);
		Assert.InRange(map2.anchoredPosition.x, 1249f, 1251f);
		Assert.NotNull(GameObject.Find("BackToMenuButton"));
		Assert.Null(GameObject.Find("BackButton"));

		Call("LevelSelect", "Next");
		Call("LevelSelect", "Next");
		Wait(2);
		Assert.InRange(map1.anchoredPosition.x, -1251f, -1249f);
		Assert.InRange(map2.anchoredPosition.x, -1f, 1f);
		Assert.NotNull(GameObject.Find("BackButton"));
		Assert.Null(GameObject.Find("BackToMenuButton"));

		// Without enough credits map 2 stays locked. After 1000 more, unlocking takes 1000 and
		// leaves 300.
		Call("LevelSelect", "UnlockLevel", "2");
		Assert.True(locked.activeSelf);
		Assert.False(SecurePlayerPrefs.GetBool("MAP_02_UNLOCKED"));
		UnibillController.CreditBalance(1000);
		Call("LevelSelect", "UnlockLevel", "2");
		Assert.False(locked.activeSelf);
		Assert.True(SecurePlayerPrefs.GetBool("MAP_02_UNLOCKED"));
		Assert.Equal(300, Balance);

		// The back button slides the first panel back to 0 and restores the back-to-menu button.
		Call("BackButton", "onClick");
		Wait(2);
		Assert.InRange(map1.anchoredPosition.x, -1f, 1f);
		Assert.NotNull(GameObject.Find("BackToMenuButton"));
	}

	[Theory]
	[InlineData("Twitter", "http://links.example/twitter")]
	[InlineData("Facebook", "http://links.example/facebook")]
	[InlineData("Rate", "market://details?id=com.pribetix.arenashooter")]
	[InlineData("Support", "http://links.example/support")]
	[InlineData("Website", "http://links.example/website")]
	public void LinkButtonsOpenTheirAddresses(string link, string url)
	{
		Load(0);
		Call("Menu", link);
		// OpenURL calls show up as console lines, so the test compares the logged address.
		Assert.Contains("Application.OpenURL: " + url, console.ToString());
	}

	[Fact]
	public void ReturningToTheMenuShowsOneAdChartboostOnlyOnlineAndNoneAfterAPurchase()
	{
		// With a connection and seed 1, eight returns from the game show eight ads, and both
		// logged ad kinds occur.
		Load(0);
		Engine.SetInternetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
		UnityEngine.Random.InitState(1);
		for (int i = 0; i < 8; i++)
		{
			Load(1);
			Load(0);
		}
		int chartboost = Count("Chartboost: showed"), unity = Count("Advertisement.Show");
		Assert.Equal(8, chartboost + unity);
		Assert.True(chartboost > 0 && unity > 0);

		// Offline, the first logged kind stops entirely, while the other still shows on some
		// returns but not all.
		Engine.SetInternetReachability(NetworkReachability.NotReachable);
		for (int i = 0; i < 8; i++)
		{
			Load(1);
			Load(0);
		}
		Assert.Equal(chartboost, Count("Chartboost: showed"));
		Assert.InRange(Count("Advertisement.Show"), unity + 1, unity + 7);

		// Completing the selected rifle's money purchase unlocks it and sets CoolKid. After that,
		// six more returns show no ad of either kind.
		Engine.SetInternetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
		Call("Loadout", "SelectWeapon", "RIFLE_03");
		CompletePurchase("com.pribetix.arenashooter.weapon.scarred");
		Assert.True(SecurePlayerPrefs.GetBool("CoolKid"));
		Assert.True(SecurePlayerPrefs.GetBool("RIFLE_03_UNLOCKED"));
		int shown = Count("Chartboost: showed") + Count("Advertisement.Show");
		for (int i = 0; i < 6; i++)
		{
			Load(1);
			Load(0);
		}
		Assert.Equal(shown, Count("Chartboost: showed") + Count("Advertisement.Show"));
	}

	[Theory]
	[InlineData("SMG_01", "UnlockWeapon", null, "SMG_01_UNLOCKED")]
	[InlineData("PISTOL_02", "SelectSight", "ACOG", "PISTOL_02_ACOG")]
	[InlineData("PISTOL_02", "UpgradeDamage", null, "PISTOL_02_DAMAGE")]
	[InlineData("PISTOL_02", "UpgradePowerUp", "SPEED", "PERK_SPEED")]
	public void TooFewCreditsBuysNothingAndShowsTheCreditsCanvas(string sku, string method, string argument, string key)
	{
		Load(0);
		// Buying PISTOL_02 spends all 300 credits, so each following action finds 0 and is
		// refused. Nothing is saved under its key, WeaponsOwned stays 1 and the loadout switches
		// to the credits group.
		Buy("PISTOL_02");
		Call("Loadout", "SelectWeapon", sku);
		Call("Loadout", method, argument);
		Wait(1);
		Assert.Equal(0, SecurePlayerPrefs.GetInt(key));
		Assert.Equal(0, Balance);
		Assert.Equal(1, SecurePlayerPrefs.GetInt("WeaponsOwned"));
		Assert.Equal(1f, Loadout.creditsGroup.alpha);
		Assert.Equal(0f, Loadout.weaponGroup.alpha);
	}

	[Fact]
	public void UpgradesStopAtTenAndMeleeWeaponsTakeNoSightsOrUpgrades()
	{
		// Levels saved at 10 are at the cap: further upgrades take no credits, keep 10 and show
		// MAX.
		string[] levels = { "PISTOL_02_DAMAGE", "PISTOL_02_AMMO", "PISTOL_02_CLIPSIZE", "PERK_SLOWMO" };
		foreach (string key in levels)
			SecurePlayerPrefs.SetInt(key, 10);
		SecurePlayerPrefs.SetBool("PISTOL_02_UNLOCKED", true);
		SecurePlayerPrefs.SetBool("MELEE_01_UNLOCKED", true);
		SecurePlayerPrefs.SetBool("American", true);
		Load(0);
		Call("Loadout", "SelectWeapon", "PISTOL_02");
		foreach (string upgrade in new[] { "UpgradeDamage", "UpgradeAmmo", "UpgradeClip" })
			Call("Loadout", upgrade);
		Call("Loadout", "UpgradePowerUp", "SLOWMO");
		Assert.Equal(300, Balance);
		Assert.All(levels, key => Assert.Equal(10, SecurePlayerPrefs.GetInt(key)));
		Assert.All(new[] { "dmgPriceText", "ammoPriceText", "clipPriceText", "slowmoPriceText" }, text => Assert.Equal("MAX", Text(text)));

		// Melee weapons hide the attachment and upgrade walls. Sight and upgrade calls for them
		// save no key at all, as checked with HasKey.
		Call("Loadout", "SelectWeapon", "MELEE_01");
		Assert.False(Loadout.attatchmentWall.activeSelf);
		Assert.False(Loadout.upgradeWall.activeSelf);
		Call("Loadout", "SelectSight", "REDDOT");
		foreach (string upgrade in new[] { "UpgradeDamage", "UpgradeAmmo", "UpgradeClip" })
			Call("Loadout", upgrade);
		Assert.Equal(300, Balance);
		Assert.All(new[] { "REDDOT", "SIGHT", "DAMAGE", "AMMO", "CLIPSIZE" }, part => Assert.False(SecurePlayerPrefs.HasKey("MELEE_01_" + part)));
	}

	[Theory]
	[InlineData("MELEE_01", "Combat Knife", "250", null)]
	[InlineData("MELEE_02", "Fire Axe", "600", null)]
	[InlineData("PISTOL_01", "Service Pistol", "0", null)]
	[InlineData("PISTOL_02", "Compact Pistol", "300", null)]
	[InlineData("PISTOL_03", "Heavy Revolver", "$0.99", "magnum")]
	[InlineData("SMG_01", "Light SMG", "500", null)]
	[InlineData("SMG_02", "Tactical SMG", "800", null)]
	[InlineData("SMG_03", "Burst SMG", "$1.99", "quaternion")]
	[InlineData("SMG_04", "Heavy SMG", "1000", null)]
	[InlineData("RIFLE_01", "Carbine", "1200", null)]
	[InlineData("RIFLE_02", "Battle Rifle", "1500", null)]
	[InlineData("RIFLE_03", "Marksman Rifle", "$1.99", "scarred")]
	[InlineData("SHOTGUN_01", "Pump Shotgun", "700", null)]
	public void EachWeaponShowsItsOwnNameAndPriceAndIsBoughtByItsOwnWay(string sku, string name, string price, string moneyId)
	{
		Load(0);
		// 1500 more makes 1800, enough for the dearest credit price. Credit weapons leave 1800
		// minus their price, while money weapons log an incomplete purchase and stay locked. The
		// American flag is set only for a bought weapon that is not melee.
		UnibillController.CreditBalance(1500);
		Buy(sku);
		Assert.Equal(name, Text("weaponTitle"));
		Assert.Equal(price, Text("priceText"));
		Assert.Equal(moneyId == null, Loadout.creditsIcon.enabled);
		if (moneyId == null)
			Assert.Equal(1800 - int.Parse(price), Balance);
		else
			Assert.Contains("the purchase of com.pribetix.arenashooter.weapon." + moneyId + " does not complete", console.ToString());
		Assert.Equal(moneyId == null, SecurePlayerPrefs.GetBool(sku + "_UNLOCKED"));
		Assert.Equal(moneyId == null && !sku.StartsWith("MELEE"), SecurePlayerPrefs.GetBool("American"));
	}
}
