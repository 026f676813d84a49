/*
 * Answers per-item questions for weapon and sight SKU strings such as "RIFLE_01" or "ACOG", giving
 * display name, price text, credits price, a credits flag and an unlocked state. The name, price
 * and flag lookups are plain switches that read static members of MenuList, so they return
 * whatever MenuList holds when called. No state is kept between calls, and the methods may be
 * called in any order. Unlock state is the one value read from SecurePlayerPrefs, under a key
 * built from the SKU.
 */
using UnityEngine;
using System.Collections;using System.Collections.Generic;
using SecPlayerPrefs;
public static class GetSKUInfo
{
    private static Dictionary<string, int> weapon;
    private static Dictionary<string, int> sights;
    private static Dictionary<string, int> databaseInt;
    private static Dictionary<string, int> databaseStr;
    /// <summary>
    /// Only the thirteen weapon SKUs have names here, so "REDDOT" and "ACOG" take the fallback path
    /// like any unknown SKU. A null SKU matches no case and falls through as well.
    /// </summary>
    public static string GetWeaponName(string sku)
    {
        switch (sku)
        {
            case "PISTOL_01":
                return MenuList.pistol_01_name;
            case "PISTOL_02":
                return MenuList.pistol_02_name;
            case "PISTOL_03":
                return MenuList.pistol_03_name;
            case "SMG_01":
                return MenuList.smg_01_name;
            case "SMG_02":
                return MenuList.smg_02_name;
            case "SMG_03":
                return MenuList.smg_03_name;
            case "SMG_04":
                return MenuList.smg_04_name;
            case "RIFLE_01":
                return MenuList.rifle_01_name;
            case "RIFLE_02":
                return MenuList.rifle_02_name;
            case "RIFLE_03":
                return MenuList.rifle_03_name;
            case "SHOTGUN_01":
                return MenuList.shotgun_01_name;
            case "MELEE_01":
                return MenuList.melee_01_name;
            case "MELEE_02":
                return MenuList.melee_02_name;
        }
        // Reached for any SKU without a case; it logs a warning and then returns "UNDEFINED"
        // rather than throwing.
        Debug.LogWarning("SKU not registered, pls double check for errors.");
        return "UNDEFINED";
    }
    /// <summary>
    /// The key is the SKU with "_UNLOCKED" appended, so "SMG_02" reads "SMG_02_UNLOCKED"; the same
    /// pattern works for any SKU string, including sights.
    /// </summary>
    public static bool IsWeaponUnlocked(string sku)
    {
        return SecurePlayerPrefs.GetBool(sku + "_UNLOCKED");
    }
    /// <summary>
    /// Covers all thirteen weapons plus both sights and returns the price as text.
    /// </summary>
    public static string GetSKUPriceString(string sku)
    {
        switch (sku)
        {
            case "PISTOL_01":
                return MenuList.pistol_01_price;
            case "PISTOL_02":
                return MenuList.pistol_02_price;
            case "PISTOL_03":
                return MenuList.pistol_03_price;
            case "SMG_01":
                return MenuList.smg_01_price;
            case "SMG_02":
                return MenuList.smg_02_price;
            case "SMG_03":
                return MenuList.smg_03_price;
            case "SMG_04":
                return MenuList.smg_04_price;
            case "RIFLE_01":
                return MenuList.rifle_01_price;
            case "RIFLE_02":
                return MenuList.rifle_02_price;
            case "RIFLE_03":
                return MenuList.rifle_03_price;
            case "SHOTGUN_01":
                return MenuList.shotgun_01_price;
            case "MELEE_01":
                return MenuList.melee_01_price;
            case "MELEE_02":
                return MenuList.melee_02_price;
            case "REDDOT":
                return MenuList.redDotSight_price;
            case "ACOG":
                return MenuList.acogSight_price;
            // An unknown SKU gets the text "9999999" instead of an error.
            default:
                return "9999999";
        }
    }
    /// <summary>
    /// Returns an integer price from MenuList; PISTOL_03, SMG_03 and RIFLE_03 have no case here, so
    /// they reach the default like an unknown SKU.
    /// </summary>
    public static int GetCreditsPurchasePrice(string sku)
    {
        switch (sku)
        {
            case "PISTOL_01":
                return MenuList.pistol_01_credits_price;
            case "PISTOL_02":
                return MenuList.pistol_02_credits_price;
            case "SMG_01":
                return MenuList.smg_01_credits_price;
            case "SMG_02":
                return MenuList.smg_02_credits_price;
            case "SMG_04":
                return MenuList.smg_04_credits_price;
            case "RIFLE_01":
                return MenuList.rifle_01_credits_price;
            case "RIFLE_02":
                return MenuList.rifle_02_credits_price;
            case "SHOTGUN_01":
                return MenuList.shotgun_01_credits_price;
            case "MELEE_01":
                return MenuList.melee_01_credits_price;
            case "MELEE_02":
                return MenuList.melee_02_credits_price;
            case "REDDOT":
                return MenuList.redDotSight_credits_price;
            case "ACOG":
                return MenuList.acogSight_credits_price;
            // Any SKU without a case gets 9999999, for example "SMG_03" or a misspelt key.
            default:
                return 9999999;
        }
    }
    /// <summary>
    /// Returns the per-weapon boolean held in MenuList for the thirteen weapon SKUs.
    /// </summary>
    public static bool CreditsPurchase(string sku)
    {
        switch (sku)
        {
            case "PISTOL_01":
                return MenuList.pistol_01_credits;
            case "PISTOL_02":
                return MenuList.pistol_02_credits;
            case "PISTOL_03":
                return MenuList.pistol_03_credits;
            case "SMG_01":
                return MenuList.smg_01_credits;
            case "SMG_02":
                return MenuList.smg_02_credits;
            case "SMG_03":
                return MenuList.smg_03_credits;
            case "SMG_04":
                return MenuList.smg_04_credits;
            case "RIFLE_01":
                return MenuList.rifle_01_credits;
            case "RIFLE_02":
                return MenuList.rifle_02_credits;
            case "RIFLE_03":
                return MenuList.rifle_03_credits;
            case "SHOTGUN_01":
                return MenuList.shotgun_01_credits;
            case "MELEE_01":
                return MenuList.melee_01_credits;
            case "MELEE_02":
                return MenuList.melee_02_credits;
            // Sights ("REDDOT", "ACOG") and any unknown SKU have no case here and get true.
            default:
                return true;
        }
    }
}
