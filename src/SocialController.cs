/*
 * Reports each achievement at 100% whenever its saved condition holds, again on every call. The
 * callbacks ignore the result, so nothing here reacts to a failed report.
 */
using UnityEngine;
using SecPlayerPrefs;

/// <summary>
/// Reports the achievements whose saved flags and counts hold.
/// </summary>
public static class SocialController {

	const int gunSlingerWeaponsOwned = 5;

	public static void CheckAchievements()
	{
		if (SecurePlayerPrefs.GetBool("Frugal"))
		{
			Social.ReportProgress(GPGSIds.achievement_frugal, 100.0, (bool success) => { });
		}

		if (SecurePlayerPrefs.GetBool("Tactical"))
		{
			Social.ReportProgress(GPGSIds.achievement_tactical, 100.0, (bool success) => { });
		}

		// Five or more owned weapons earn gun_slinger. A missing count reads as 0.
		if (SecurePlayerPrefs.GetInt("WeaponsOwned") >= gunSlingerWeaponsOwned)
		{
			Social.ReportProgress(GPGSIds.achievement_gun_slinger, 100.0, (bool success) => { });
		}
	}
}
