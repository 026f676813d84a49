/// <summary>
/// The current weapon's name (PISTOL_01 at start) and whether it is unlocked.
/// </summary>
public static class MenuGlobalVariables {

	public static string currentWeaponName = "PISTOL_01";
	public static bool currentWeaponUnlocked;
}
