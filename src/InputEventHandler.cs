/*
 * Relays input as static events. Unlike the other event hubs here, its Fire methods are instance
 * methods, so a caller needs a reference to an InputEventHandler component, while listeners
 * subscribe to the static events without one. Each Fire method raises its event only when a
 * listener is attached. Shooting and melee each come as a separate start and stop event.
 */
using UnityEngine;

public class InputEventHandler : MonoBehaviour {

	// StartedShooting
    public delegate void InputEventStartedShooting();
    public static event InputEventStartedShooting onInputStartedShooting;
    
	public void FireInputEventStartedShooting()
	{
		if (onInputStartedShooting != null)
        {
            onInputStartedShooting();
        }
	}
	
	/// <summary>
	/// Raised independently of the start event, and nothing here enforces that a stop follows a
	/// start.
	/// </summary>
	public delegate void InputEventStoppedShooting();
    public static event InputEventStoppedShooting onInputStoppedShooting;
    
	public void FireInputEventStoppedShooting()
	{
		if (onInputStoppedShooting != null)
        {
            onInputStoppedShooting();
        }
	}
	
	// Aiming
    public delegate void InputEventAiming();
    public static event InputEventAiming onInputAiming;
    
	public void FireInputEventAiming()
	{
		if (onInputAiming != null)
        {
            onInputAiming();
        }
	}
	
	// Reload
    public delegate void InputEventReload();
    public static event InputEventReload onInputReload;
    
	public void FireInputEventReload()
	{
		if (onInputReload != null)
        {
            onInputReload();
        }
	}
	
	// ChangeWeapon
    public delegate void InputEventChangeWeapon();
    public static event InputEventChangeWeapon onInputChangeWeapon;
    
	public void FireInputEventChangeWeapon()
	{
		if (onInputChangeWeapon != null)
        {
            onInputChangeWeapon();
        }
	}
	
	// StartedMelee
	public delegate void InputEventStartedMelee();
    /// <summary>
    /// Melee mirrors shooting, with its own start and stop events.
    /// </summary>
    public static event InputEventStartedMelee onInputStartedMelee;
    
	public void FireInputEventStartedMelee()
	{
		if (onInputStartedMelee != null)
        {
            onInputStartedMelee();
        }
	}
	
	// StoppedMelee
	public delegate void InputEventStoppedMelee();
    public static event InputEventStoppedMelee onInputStoppedMelee;
    
	public void FireInputEventStoppedMelee()
	{
		if (onInputStoppedMelee != null)
        {
            onInputStoppedMelee();
        }
	}
	
	// OpenStore
    public delegate void InputEventOpenStore();
    public static event InputEventOpenStore onInputOpenStore;
    
	public void FireInputEventOpenStore()
	{
		if (onInputOpenStore != null)
        {
            onInputOpenStore();
        }
	}
	
	// CloseStore
    public delegate void InputEventCloseStore();
    public static event InputEventCloseStore onInputCloseStore;
    
	public void FireInputEventCloseStore()
	{
		if (onInputCloseStore != null)
        {
            onInputCloseStore();
        }
	}
	
	// Purchase
    public delegate void InputEventPurchase(string SKU);
    public static event InputEventPurchase onInputPurchase;
    
	public void FireInputEventPurchase(string SKU)
	{
		if (onInputPurchase != null)
        {
            onInputPurchase(SKU);
        }
	}
	
	// Restart
    public delegate void InputEventRestart();
    /// <summary>
    /// Carries no data, so each subscriber decides what restarting does on its side.
    /// </summary>
    public static event InputEventRestart onInputRestart;
    
	public void FireInputEventRestart()
	{
		if (onInputRestart != null)
        {
            onInputRestart();
        }
	}
}
