/*
 * Static menu events that scripts join with += and raise through the Fire methods, so the sender
 * needs no reference to its listeners. Because the events are static, a subscriber stays on the
 * list until it removes itself with -=.
 */
using UnityEngine;

public class MenuEventHandler : MonoBehaviour {

	// SwitchCanvas
	public delegate void MenuEventSwitchCanvas();
	public static event MenuEventSwitchCanvas onMenuSwitchCanvas;

	public static void FireMenuEventSwitchCanvas()
	{
		// Raising an event with no subscribers would throw NullReferenceException, so with none,
		// firing does nothing.
		if (onMenuSwitchCanvas != null)
		{
			onMenuSwitchCanvas();
		}
	}

	// UnlockedWeapon
	public delegate void MenuEventUnlockedWeapon();
	public static event MenuEventUnlockedWeapon onMenuUnlockedWeapon;

	public static void FireMenuEventUnlockedWeapon()
	{
		if (onMenuUnlockedWeapon != null)
		{
			onMenuUnlockedWeapon();
		}
	}

	// SelectedWeapon
	public delegate void MenuEventSelectedWeapon(string sku);
	public static event MenuEventSelectedWeapon onMenuSelectedWeapon;

	public static void FireMenuEventSelectedWeapon(string sku)
	{
		if (onMenuSelectedWeapon != null)
		{
			onMenuSelectedWeapon(sku);
		}
	}

	// UnlockedSight
	public delegate void MenuEventUnlockedSight();
	public static event MenuEventUnlockedSight onMenuUnlockedSight;

	public static void FiremenuEventUnlockedSight()
	{
		if (onMenuUnlockedSight != null)
		{
			onMenuUnlockedSight();
		}
	}

	// ChangedSight
	public delegate void MenuEventChangedSight();
	public static event MenuEventChangedSight onMenuChangedSight;

	public static void FireMenuEventChangedSight()
	{
		if (onMenuChangedSight != null)
		{
			onMenuChangedSight();
		}
	}
}
