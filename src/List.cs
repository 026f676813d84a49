/// <summary>
/// Power-up ids (as sent with onPlayerPoweredUp) and power-up times in seconds; PowerUpController
/// adds the perk levels to the times.
/// </summary>
public static class List {

	//Power up ids
	public const int PUMaxAmmo = 1;
	public const int PUDoubleSpeed = 2;
	public const int PUDoubleDamage = 3;
	public const int PUSlowMo = 4;
	public const int PUInfAmmo = 5;

	//Power up times
	public static float doubleSpeedTime;
	public static float doubleDmgTime;
	public static float slowMoTime;
	public static float infAmmoTime;
	public static float powerUpLifeTime = 15;

	static List()
	{
		ResetTimes();
	}

	/// <summary>
	/// Back to the times without perks, so each game adds its perk levels once.
	/// </summary>
	public static void ResetTimes()
	{
		doubleSpeedTime = 15;
		doubleDmgTime = 15;
		slowMoTime = 10;
		infAmmoTime = 15;
	}
}
