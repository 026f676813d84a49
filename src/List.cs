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
	public static float doubleSpeedTime = 15;
	public static float doubleDmgTime = 15;
	public static float slowMoTime = 10;
	public static float infAmmoTime = 15;
	public static float powerUpLifeTime = 15;
}
