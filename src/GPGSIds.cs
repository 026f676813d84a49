/// <summary>
/// Holds the string identifiers for achievements and leaderboards as compile-time constants, so
/// each use copies the value into the calling code and changing one needs its users rebuilt.
/// </summary>
public static class GPGSIds{
	/// <summary>
	/// Achievements and leaderboards are interleaved and thresholds are out of order, so find a
	/// member by its name rather than by its position.
	/// </summary>
	public const string achievement_tactical= "YOUR_ACHIEVEMENT_ID_01";
	/// <summary>
	/// Round achievements come in three families, per game, total rounds and rounds on the
	/// warehouse map, each named for its threshold.
	/// </summary>
	public const string achievement_250_total_rounds= "YOUR_ACHIEVEMENT_ID_02";
	public const string achievement_30_rounds_on_dalvimex_warehouse= "YOUR_ACHIEVEMENT_ID_03";
	/// <summary>
	/// Leaderboard names pair one of two maps with one of three measures, kills, round and score,
	/// giving six leaderboard constants in all.
	/// </summary>
	public const string leaderboard_dalvimex_corp_kills= "YOUR_LEADERBOARD_ID_01";
	public const string leaderboard_dalvimex_warehouse_kills= "YOUR_LEADERBOARD_ID_02";
	public const string achievement_15_rounds= "YOUR_ACHIEVEMENT_ID_04";
	public const string achievement_50_rounds= "YOUR_ACHIEVEMENT_ID_05";
	public const string achievement_gun_slinger= "YOUR_ACHIEVEMENT_ID_06";
	public const string achievement_25_rounds_on_dalvimex_warehouse= "YOUR_ACHIEVEMENT_ID_07";
	/// <summary>
	/// Points achievements are named for 10000, 25000, 50000, 100000 and 1000000.
	/// </summary>
	public const string achievement_25000_points= "YOUR_ACHIEVEMENT_ID_08";
	public const string achievement_15_rounds_on_dalvimex_warehouse= "YOUR_ACHIEVEMENT_ID_09";
	public const string achievement_20_rounds_on_dalvimex_warehouse= "YOUR_ACHIEVEMENT_ID_10";
	public const string achievement_500_total_rounds= "YOUR_ACHIEVEMENT_ID_11";
	public const string achievement_10_rounds_on_dalvimex_warehouse= "YOUR_ACHIEVEMENT_ID_12";
	public const string achievement_100_rounds_on_dalvimex_warehouse= "YOUR_ACHIEVEMENT_ID_13";
	public const string achievement_30_rounds= "YOUR_ACHIEVEMENT_ID_14";
	public const string achievement_25_rounds= "YOUR_ACHIEVEMENT_ID_15";
	public const string achievement_100_rounds= "YOUR_ACHIEVEMENT_ID_16";
	public const string leaderboard_dalvimex_warehouse_round= "YOUR_LEADERBOARD_ID_03";
	public const string leaderboard_dalvimex_corp_round= "YOUR_LEADERBOARD_ID_04";
	/// <summary>
	/// Welcome, tactical, gun slinger and frugal are the only achievements without a number in
	/// their names.
	/// </summary>
	public const string achievement_welcome= "YOUR_ACHIEVEMENT_ID_17";
	public const string achievement_100000_points= "YOUR_ACHIEVEMENT_ID_18";
	public const string achievement_20_rounds= "YOUR_ACHIEVEMENT_ID_19";
	public const string leaderboard_dalvimex_corp_score= "YOUR_LEADERBOARD_ID_05";
	public const string achievement_5_rounds_on_dalvimex_warehouse= "YOUR_ACHIEVEMENT_ID_20";
	public const string achievement_frugal= "YOUR_ACHIEVEMENT_ID_21";
	public const string achievement_100_total_rounds= "YOUR_ACHIEVEMENT_ID_22";
	public const string leaderboard_dalvimex_warehouse_score= "YOUR_LEADERBOARD_ID_06";
	public const string achievement_10000_points= "YOUR_ACHIEVEMENT_ID_23";
	public const string achievement_50_rounds_on_dalvimex_warehouse= "YOUR_ACHIEVEMENT_ID_24";
	public const string achievement_10_rounds= "YOUR_ACHIEVEMENT_ID_25";
	public const string achievement_50000_points= "YOUR_ACHIEVEMENT_ID_26";
	public const string achievement_1000_total_rounds= "YOUR_ACHIEVEMENT_ID_27";
	public const string achievement_750_total_rounds= "YOUR_ACHIEVEMENT_ID_28";
	public const string achievement_1000000_points= "YOUR_ACHIEVEMENT_ID_29";
	public const string achievement_5_rounds= "YOUR_ACHIEVEMENT_ID_30";
}
