/*
 * Holds the price and category table for in-game point purchases, looked up by SKU string.
 * GetPrice returns a point cost, and GetType sorts the SKU into a GlobalVariables purchase kind by
 * matching substrings. GetWeapon maps weapon SKUs to the prefabs held in WeaponContainer. The
 * obstacle prices that GetPrice returns are static fields left unset here, so they read 0 until
 * other code assigns them.
 */
using UnityEngine;
using Unibill.Impl;
using SecPlayerPrefs;

public static class PurchaseList {

	//Ammo and Obstacle prices
	public const float ammoBox = 3650;
	public static float obstacle01Price;
	public static float obstacle02Price;
	public static float obstacle03Price;
	public static float obstacle04Price;
	public static float obstacle05Price;
	public static float obstacle06Price;
	public static float obstacle07Price;

	//Weapon prices
	public static float ammoCheap = 500;
	/// <summary>
	/// Point costs for ammo refills and each weapon, matched by SKU in GetPrice.
	/// </summary>
	public static float ammoExpensive = 1000;
	public static float pistol02Price = 1050;
	public static float pistol03Price = 1500;
	public static float smg01Price = 2000;
	public static float smg02Price = 3200;
	public static float smg03Price = 2000;
	public static float smg04Price = 3200;
	public static float rifle01Price = 4500;
	public static float rifle02Price = 5250;
	public static float rifle03Price = 3000;
	public static float shotgun01Price = 2300;
	public static float melee01Price = 1000;
	public static float melee02Price = 4250;

	//Map specific prices
	public static float obstacle01PriceMap01 = 1200;
	/// <summary>
	/// These per-map obstacle prices are not read by GetPrice.
	/// </summary>
	public static float obstacle02PriceMap01 = 950;
	public static float obstacle03PriceMap01 = 1800;
	public static float obstacle04PriceMap01 = 2500;
	public static float obstacle05PriceMap01 = 2500;
	public static float obstacle06PriceMap01 = 950;
	public static float obstacle07PriceMap01 = 3500;

	public static float obstacle01PriceMap02 = 1000;
	public static float obstacle02PriceMap02 = 1200;
	public static float obstacle03PriceMap02 = 1500;
	public static float obstacle04PriceMap02 = 1200;
	public static float obstacle05PriceMap02 = 2500;
	public static float obstacle06PriceMap02 = 950;
	public static float obstacle07PriceMap02 = 2000;

	public static float GetPrice(string SKU)
	{
		// This is checked before the switch, so any SKU containing AMMO_BOX, including one with a
		// suffix, costs ammoBox.
		if(SKU.Contains("AMMO_BOX")){
			return ammoBox;
		}

		switch(SKU)
		{
		case "AMMO_CHEAP": return ammoCheap;
		case "AMMO_EXPENSIVE": return ammoExpensive;
		case "PISTOL_02": return pistol02Price;
		case "PISTOL_03": return pistol03Price;
		case "SMG_01": return smg01Price;
		case "SMG_02": return smg02Price;
		case "SMG_03": return smg03Price;
		case "SMG_04": return smg04Price;
		case "RIFLE_01": return rifle01Price;
		case "RIFLE_02": return rifle02Price;
		case "RIFLE_03": return rifle03Price;
		case "SHOTGUN_01": return shotgun01Price;
		case "MELEE_01": return melee01Price;
		case "MELEE_02": return melee02Price;
		case "OBSTACLE_01": return obstacle01Price;
		case "OBSTACLE_02": return obstacle02Price;
		case "OBSTACLE_03": return obstacle03Price;
		case "OBSTACLE_04": return obstacle04Price;
		case "OBSTACLE_05": return obstacle05Price;
		case "OBSTACLE_06": return obstacle06Price;
		case "OBSTACLE_07": return obstacle07Price;

		// Unknown SKUs cost 0; StoreController warns about this but does not block the purchase.
		default: return 0;
		}
	}

	public static int GetType(string SKU){

		// Order matters here: "AMMO_BOX" also contains "AMMO", so BOX must be tested first for it
		// to count as a box.
		if(SKU.Contains("BOX")){
			return GlobalVariables.BOX;
		}
		else if(SKU.Contains("AMMO")){
			return GlobalVariables.AMMO;
		}else if(SKU.Contains("PISTOL") || SKU.Contains("SMG") || SKU.Contains("RIFLE") || 
			SKU.Contains("SHOTGUN") || SKU.Contains("MELEE")){
			return GlobalVariables.WEAPON;
		}else if(SKU.Contains("OBSTACLE")){
			return GlobalVariables.OBSTACLE;
		}else{
			Debug.Log("Get purchase type failed, returning ammo as type.");
			// SKUs that fail every test, such as an empty string, are logged and get 9999.
			return 9999;
		}
	}

	/// <summary>
	/// Only the weapon SKUs listed here resolve; ammo, obstacle and unknown SKUs give null, and
	/// StoreController then quietly abandons the purchase.
	/// </summary>
	public static GameObject GetWeapon(string SKU){
		switch(SKU)
		{
		case "PISTOL_02": return WeaponContainer.PISTOL_02;
		case "PISTOL_03": return WeaponContainer.PISTOL_03;
		case "SMG_01": return WeaponContainer.SMG_01;
		case "SMG_02": return WeaponContainer.SMG_02;
		case "SMG_03": return WeaponContainer.SMG_03;
		case "SMG_04": return WeaponContainer.SMG_04;
		case "RIFLE_01": return WeaponContainer.RIFLE_01;
		case "RIFLE_02": return WeaponContainer.RIFLE_02;
		case "RIFLE_03": return WeaponContainer.RIFLE_03;
		case "SHOTGUN_01": return WeaponContainer.SHOTGUN_01;
		case "MELEE_01": return WeaponContainer.MELEE_01;
		case "MELEE_02": return WeaponContainer.MELEE_02;
		default: return null;
		}
	}
}
