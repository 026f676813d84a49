/// <summary>
/// The armory's names and prices: credit prices for most weapons, money offers for PISTOL_03,
/// SMG_03 and RIFLE_03, sight and upgrade prices in credits, and the price of map 2.
/// </summary>
public static class MenuList {

	//Weapon names
	public static string pistol_01_name = "Service Pistol";
	public static string pistol_02_name = "Compact Pistol";
	public static string pistol_03_name = "Heavy Revolver";
	public static string smg_01_name = "Light SMG";
	public static string smg_02_name = "Tactical SMG";
	public static string smg_03_name = "Burst SMG";
	public static string smg_04_name = "Heavy SMG";
	public static string rifle_01_name = "Carbine";
	public static string rifle_02_name = "Battle Rifle";
	public static string rifle_03_name = "Marksman Rifle";
	public static string shotgun_01_name = "Pump Shotgun";
	public static string melee_01_name = "Combat Knife";
	public static string melee_02_name = "Fire Axe";

	//Price strings
	public static string pistol_01_price = "0";
	/// <summary>
	/// Each numeric string here equals that item's credits price below: "300" here and 300 for
	/// pistol_02. A price change must be made in both places. The three strings starting with $ are
	/// money prices.
	/// </summary>
	public static string pistol_02_price = "300";
	public static string pistol_03_price = "$0.99";
	public static string smg_01_price = "500";
	public static string smg_02_price = "800";
	public static string smg_03_price = "$1.99";
	public static string smg_04_price = "1000";
	public static string rifle_01_price = "1200";
	public static string rifle_02_price = "1500";
	public static string rifle_03_price = "$1.99";
	public static string shotgun_01_price = "700";
	public static string melee_01_price = "250";
	public static string melee_02_price = "600";
	public static string redDotSight_price = "100";
	public static string acogSight_price = "250";

	//Credit prices
	public static int pistol_01_credits_price = 0;
	/// <summary>
	/// pistol_03, smg_03 and rifle_03 have no credits price, which fits their false flags below.
	/// </summary>
	public static int pistol_02_credits_price = 300;
	public static int smg_01_credits_price = 500;
	public static int smg_02_credits_price = 800;
	public static int smg_04_credits_price = 1000;
	public static int rifle_01_credits_price = 1200;
	public static int rifle_02_credits_price = 1500;
	public static int shotgun_01_credits_price = 700;
	public static int melee_01_credits_price = 250;
	public static int melee_02_credits_price = 600;
	public static int redDotSight_credits_price = 100;
	public static int acogSight_credits_price = 250;

	//Bought with credits (false: bought with money)
	public static bool pistol_01_credits = true;
	public static bool pistol_02_credits = true;
	/// <summary>
	/// false marks the three items whose price string is a money amount. Every other item is bought
	/// with credits.
	/// </summary>
	public static bool pistol_03_credits = false;
	public static bool smg_01_credits = true;
	public static bool smg_02_credits = true;
	public static bool smg_03_credits = false;
	public static bool smg_04_credits = true;
	public static bool rifle_01_credits = true;
	public static bool rifle_02_credits = true;
	public static bool rifle_03_credits = false;
	public static bool shotgun_01_credits = true;
	public static bool melee_01_credits = true;
	public static bool melee_02_credits = true;

	//Upgrade prices, one per level
	public static int[] dmgUpgradePrices = {75, 100, 150, 200, 250, 300, 375, 450, 525, 600};
	/// <summary>
	/// Like dmgUpgradePrices, this array and the next two hold ten prices that rise with the index,
	/// so valid indices run from 0 to 9. Buying every ammo level costs 2000 in total (50 + 75 + ...
	/// + 400). Every damage level costs 3025 in all, every clip level 2375 and every power-up level
	/// 3300.
	/// </summary>
	public static int[] ammoUpgradePrices = {50, 75, 100, 125, 150, 200, 250, 300, 350, 400};
	public static int[] clipUpgradePrices = {50, 75, 100, 150, 200, 250, 300, 350, 400, 500};
	public static int[] powerUpUpgradePrices = {100, 150, 200, 250, 300, 350, 400, 450, 500, 600};

	//Map prices
	public static int map_02_price = 1000;
}
