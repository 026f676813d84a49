/*
 * Static event hub for player notifications such as firing, reloading, ammo, interaction, health,
 * death and power-ups. Each Fire method checks for listeners and then raises its event, so firing
 * with none attached does nothing. Listeners run synchronously, one after another, so a listener
 * that throws stops the ones after it. Death is consumed here by DeathController, which subscribes
 * in OnEnable and detaches in OnDisable.
 */
using UnityEngine;

public class PlayerEventHandler : MonoBehaviour {

	// UpdateActiveState
    public delegate void PlayerEventUpdateActiveState();
    public static event PlayerEventUpdateActiveState onPlayerUpdateActiveState;

    /// <summary>
    /// Static, unlike InputEventHandler's Fire methods, so any script can call it without a
    /// component reference.
    /// </summary>
    public static void FirePlayerEventUpdateActiveState()
    {
        if (onPlayerUpdateActiveState != null)
        {
            onPlayerUpdateActiveState();
        }
    }

    // WeaponFired
    public delegate void PlayerEventWeaponFired();
    public static event PlayerEventWeaponFired onPlayerWeaponFired;
    
	public static void FirePlayerEventWeaponFired()
	{
		if (onPlayerWeaponFired != null)
        {
            onPlayerWeaponFired();
        }
	}
	
	// ChangeWeapon
	public delegate void PlayerEventChangeWeapon();
    public static event PlayerEventChangeWeapon onPlayerChangeWeapon;
    
	public static void FirePlayerEventChangeWeapon()
	{
		if (onPlayerChangeWeapon != null)
        {
            onPlayerChangeWeapon();
        }
	}
	
	// WeaponEnabled
	public delegate void PlayerEventWeaponEnabled();
    public static event PlayerEventWeaponEnabled onPlayerWeaponEnabled;
    
	public static void FirePlayerEventWeaponEnabled()
	{
		if (onPlayerWeaponEnabled != null)
        {
            onPlayerWeaponEnabled();
        }
	}
	
	// Aiming
	public delegate void PlayerEventAiming();
    public static event PlayerEventAiming onPlayerAiming;
    
	public static void FirePlayerEventAiming()
	{
		if (onPlayerAiming != null)
        {
            onPlayerAiming();
        }
	}

	// AutoReload
	public delegate void PlayerEventAutoReload();
    /// <summary>
    /// This is a separate event from Reload, so a listener subscribed only to Reload does not
    /// receive it.
    /// </summary>
    public static event PlayerEventAutoReload onPlayerAutoReload;
    
	public static void FirePlayerEventAutoReload()
	{
		if (onPlayerAutoReload != null)
        {
            onPlayerAutoReload();
        }
	}
	
	// Reload
	public delegate void PlayerEventReload();
    public static event PlayerEventReload onPlayerReload;
    
	public static void FirePlayerEventReload()
	{
		if (onPlayerReload != null)
        {
            onPlayerReload();
        }
	}
	
	// EmptyChamber
	public delegate void PlayerEventEmptyChamber();
    /// <summary>
    /// EmptyChamber and OutOfAmmo are separate events, so a listener must subscribe to each one it
    /// needs.
    /// </summary>
    public static event PlayerEventEmptyChamber onPlayerEmptyChamber;
    
	public static void FirePlayerEventEmptyChamber()
	{
		if (onPlayerEmptyChamber != null)
        {
            onPlayerEmptyChamber();
        }
	}
	
	// ReplenishAmmo
	public delegate void PlayerEventReplenishAmmo();
    public static event PlayerEventReplenishAmmo onPlayerReplenishAmmo;
    
	public static void FirePlayerEventReplenishAmmo()
	{
		if (onPlayerReplenishAmmo != null)
        {
            onPlayerReplenishAmmo();
        }
	}
	
	// OutOfAmmo
	public delegate void PlayerEventOutOfAmmo();
    public static event PlayerEventOutOfAmmo onPlayerOutOfAmmo;
    
	public static void FirePlayerEventOutOfAmmo()
	{
		if (onPlayerOutOfAmmo != null)
        {
            onPlayerOutOfAmmo();
        }
	}

    // Interaction
    public delegate void PlayerEventInteraction();
    /// <summary>
    /// Interaction and UpdateInteraction are independent events, and neither carries arguments.
    /// </summary>
    public static event PlayerEventInteraction onPlayerInteraction;

    public static void FirePlayerEventInteraction()
    {
        if (onPlayerInteraction != null)
        {
            onPlayerInteraction();
        }
    }

    // UpdateInteraction
    public delegate void PlayerEventUpdateInteraction();
    public static event PlayerEventUpdateInteraction onPlayerUpdateInteraction;

    public static void FirePlayerEventUpdateInteraction()
    {
        if (onPlayerUpdateInteraction != null)
        {
            onPlayerUpdateInteraction();
        }
    }
    
	// TakeDamage
	public delegate void PlayerEventTakeDamage(float dmg);
    /// <summary>
    /// The damage value is forwarded as given; its sign and scale are set by the caller and read by
    /// the listeners.
    /// </summary>
    public static event PlayerEventTakeDamage onPlayerTakeDamage;
    
	public static void FirePlayerEventTakeDamage(float dmg)
	{
		if (onPlayerTakeDamage != null)
        {
            onPlayerTakeDamage(dmg);
        }
	}

	// UpdateHealth
	public delegate void PlayerEventUpdateHealth();
    /// <summary>
    /// Carries no value, so a listener must read the new health from state it can reach.
    /// </summary>
    public static event PlayerEventUpdateHealth onPlayerUpdateHealth;
    
	public static void FirePlayerEventUpdateHealth()
	{
		if (onPlayerUpdateHealth != null)
        {
            onPlayerUpdateHealth();
        }
	}
	
	// Death
	public delegate void PlayerEventDeath();
    /// <summary>
    /// DeathController's Death handler runs on this event, and each firing starts a new DeathSeq
    /// coroutine there.
    /// </summary>
    public static event PlayerEventDeath onPlayerDeath;
    
	public static void FirePlayerEventDeath()
	{
		if (onPlayerDeath != null)
        {
            onPlayerDeath();
        }
	}
	
	// PoweredUp
	public delegate void PlayerEventPoweredUp(int powerUp);
    /// <summary>
    /// The powerUp code is passed through unchanged, and its meaning is settled between callers and
    /// listeners.
    /// </summary>
    public static event PlayerEventPoweredUp onPlayerPoweredUp;
    
	public static void FirePlayerEventPoweredUp(int powerUp)
	{
		if (onPlayerPoweredUp != null)
        {
            onPlayerPoweredUp(powerUp);
        }
	}
}
