using SecPlayerPrefs;

/// <summary>
/// Highs per level and totals over all games, kept in SecurePlayerPrefs. Each SetHigh method saves
/// the value and returns true when it beats the level's saved high.
/// </summary>
public static class ProgressController {

	public static bool SetHighRound(int value, int level)
	{
		return SetHigh("HighRound_" + level, value);
	}

	public static bool SetHighScore(int value, int level)
	{
		return SetHigh("HighScore_" + level, value);
	}

	public static bool SetHighPoints(int value, int level)
	{
		return SetHigh("HighPoints_" + level, value);
	}

	public static bool SetHighKills(int value, int level)
	{
		return SetHigh("HighKills_" + level, value);
	}

	public static void AddToRounds(int value)
	{
		AddTo("TotalRounds", value);
	}

	public static void AddToScore(int value)
	{
		AddTo("TotalScore", value);
	}

	public static void AddToKills(int value)
	{
		AddTo("TotalKills", value);
	}

	static bool SetHigh(string key, int value)
	{
		if (value <= SecurePlayerPrefs.GetInt(key))
			return false;

		SecurePlayerPrefs.SetInt(key, value);
		return true;
	}

	static void AddTo(string key, int value)
	{
		SecurePlayerPrefs.SetInt(key, SecurePlayerPrefs.GetInt(key) + value);
	}
}
