using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps up to carryAmount guns plus one melee weapon. Guns cycle through availableWeapons, and the
/// melee weapon is shown only during a swing. The GlobalVariables flags changingWeapons and
/// isMeleeing stop a switch and a swing from overlapping.
/// </summary>
public class WeaponController : MonoBehaviour 
{
	private GameObject activeWeapon;
	private GameObject activeMeleeWeapon;

	private int activeWeaponIndex;
	/// <summary>
	/// The gun count can briefly reach carryAmount + 1: a new gun is appended first, then
	/// ChangeWeapon drops the gun that was held. For example, pistol + SMG + new rifle makes 3, and
	/// the held gun is removed.
	/// </summary>
	private int carryAmount = 2;

	private List <GameObject> availableWeapons;
	private List <GameObject> ammoWeapons = new List<GameObject>();

	// Active weapon variables
	private List <WeaponVariables> activeWeaponVariables = new List<WeaponVariables>();

	// Melee
	private MeleeController meleeController;
	private bool holdsMelee;

	/***********************************************************************************************
	 * MonoBehaviour methodes
	 *	Start
	 *	Update
	 * 
	 * ********************************************************************************************/
	#region MonoBehaviour Methods
	void Start ()
	{
		availableWeapons = new List<GameObject>();
		// Must run before AddNewWeapon, because PISTOL_01 is null until the container creates it.
		WeaponContainer.InstantiateWeapons();

		AddNewWeapon(WeaponContainer.PISTOL_01);
	}
	#endregion

	/***********************************************************************************************
	 * 
	 * Support Methods
	 *	ChangeWeapon
	 *	Melee
		*	InputStartedMelee
		*	InputStoppedMelee
		*	Update
	 *	AddNewWeapon
	 *	AddNewMeleeWeapon
	 *	CalcAmmo
	 *	RequestReplenishAmmo
	 *	AddNewAmmo
	 * ********************************************************************************************/
	#region Support Methods

	private void InputChangeWeapon()
	{
		StartCoroutine( ChangeWeapon( null ) );
	}

	// Not IEnumerator for compatibility reasons
	private void InputStartedMelee()
	{
		holdsMelee = true;
	}
	private void InputStoppedMelee()
	{
		holdsMelee = false;
	}

	private void Update()
	{
		// Polled every frame, so holding the input starts a new swing as soon as the previous one
		// clears isMeleeing.
		if(holdsMelee == true && GlobalVariables.isMeleeing == false)
		{
			StartCoroutine(Melee());
		}
	}

	private IEnumerator Melee()
	{
		// Prevent switching while recently just switched weapon
		if(GlobalVariables.changingWeapons == true 
		   || GlobalVariables.isMeleeing == true 
		   || activeMeleeWeapon == null
		   || GlobalVariables.dead == true)
		{
			yield break;
		}
		GlobalVariables.isMeleeing = true;
		// Halves both switching waits for a swing and is reset to 1 at the end. With
		// currentSwitchingTime 0.4, each wait lasts 0.2 seconds.
		GlobalVariables.animationSpeedMultiplier = .5f;

		PlayerEventHandler.FirePlayerEventChangeWeapon();

		// Wait for animation to finish
		yield return new WaitForSeconds( GlobalVariables.currentSwitchingTime * GlobalVariables.animationSpeedMultiplier );			


		activeWeapon.SetActive(false);
		activeMeleeWeapon.SetActive(true);

		yield return new WaitForSeconds( meleeController.animationLength );

		activeMeleeWeapon.SetActive(false);
		// If the player died during the swing, the gun is not shown again.
		if(GlobalVariables.dead == true)
		{
			yield break;
		}

		activeWeapon.SetActive(true);

		// Wait for animation to finish
		yield return new WaitForSeconds( GlobalVariables.currentSwitchingTime * GlobalVariables.animationSpeedMultiplier );

		
		GlobalVariables.isMeleeing = false;
		GlobalVariables.animationSpeedMultiplier = 1;

		yield return null;

	}

	/// <summary>
	///  This will either be activated by the press input, or 
	/// automatically when a new weapon is added
	/// </summary>
	private IEnumerator ChangeWeapon( GameObject weapon )
	{
		// A new gun waits for a running switch or swing to end, so it is still equipped.
		while(weapon != null && (GlobalVariables.changingWeapons == true || GlobalVariables.isMeleeing == true))
		{
			yield return null;
		}
		// Cant switch right now
		if(GlobalVariables.changingWeapons == true || GlobalVariables.isMeleeing == true)
		{
			yield break;
		}

		GlobalVariables.changingWeapons = true;
		// Fire off weapon holster animation event
		PlayerEventHandler.FirePlayerEventChangeWeapon();

		if(GlobalVariables.dead == true)
		{
			yield break;
		}
		// Wait for the holster animation to finish
		yield return new WaitForSeconds(GlobalVariables.currentSwitchingTime);

		// Player has more than the required weapons - remove currently active weapon!
		if(availableWeapons.Count >= carryAmount+1 )
		{
			// First remove the old weapon
			availableWeapons.Remove(activeWeapon);
			activeWeaponVariables.Remove(activeWeapon.GetComponent<WeaponVariables>());
			// Only the gun held when the switch started is dropped. The new gun was appended last,
			// so it stays.
			activeWeapon.SetActive(false);
			GlobalVariables.ownedWeapons.Remove(activeWeapon);
		}

		GameObject changeToWeapon;
		// Reset weapon cycler
		if(weapon != null)
		{
			// After any removal the newest gun is the last entry, so the cycler index points at
			// Count - 1.
			changeToWeapon = weapon;
			// Change to the newest added weapon
			activeWeaponIndex = availableWeapons.Count-1;
		}
		else
		// This happens when key is pressed "normally"
		{
			// reset cycler
			if(activeWeaponIndex == availableWeapons.Count-1)
			{
				// Wraps from the last gun back to the first. With two guns the index alternates 0,
				// 1, 0.
				changeToWeapon = availableWeapons[ 0 ];
				activeWeaponIndex = 0;
			}
			else
			{
				changeToWeapon = availableWeapons[ activeWeaponIndex + 1 ];
				activeWeaponIndex++;
			}
		}
		// Before we change, looking for character anyway
		if(activeWeapon != null)
		{
			activeWeapon.SetActive(false);
		}
		
		activeWeapon = changeToWeapon;
		activeWeapon.SetActive(true);

		// Check if we have any available ammo for current weapon - Just so people don't collect ammo and then switch weapon
		AddNewAmmo();

		yield return new WaitForSeconds(GlobalVariables.currentSwitchingTime);

		GlobalVariables.changingWeapons = false;


	}
	/// <remarks>
	/// When pickup up an itemweapon
	/// </remarks>
	private void AddNewWeapon( GameObject weapon )
	{

		// Need to check if weapon is melee
		if(weapon.name.Contains("MELEE"))
		{			
			// Any name containing "MELEE" goes to the single melee slot and does not count toward
			// carryAmount.
			AddNewMeleeWeapon(weapon);
			return;
		}

		// Add weapon to list of known weapons
		availableWeapons.Add( weapon );

		// Add weapon variables
		activeWeaponVariables.Add(weapon.GetComponent<WeaponVariables>());

		// Add weapon to ownedweapons
		GlobalVariables.ownedWeapons.Add(weapon);

		// Change to new weapon!
		StartCoroutine( ChangeWeapon( weapon ) );
	}
	/// <summary>
	/// When add new melee weapon.
	/// </summary>
	/// <param name="meleeWeapon">Melee weapon.</param>
	private void AddNewMeleeWeapon( GameObject meleeWeapon)
	{
		if(activeMeleeWeapon != null)
		{
			// Only one melee weapon is kept, so the previous one stops being owned.
			GlobalVariables.ownedWeapons.Remove(activeMeleeWeapon);
			activeMeleeWeapon = null;
			meleeController = null;
		}
		activeMeleeWeapon = meleeWeapon;
		meleeController = meleeWeapon.GetComponent<MeleeController>();

		// Add weapon to ownedweapons
		GlobalVariables.ownedWeapons.Add(activeMeleeWeapon);

		// Picking up a melee weapon plays one swing straight away.
		StartCoroutine(Melee());
	}

	private void RequestReplenishAmmo()
	{
		for(int i = 0; i < availableWeapons.Count; i++)
		{
			// Queues every carried gun. Each one is refilled the next time it becomes active.
			ammoWeapons.Add(availableWeapons[i]);
		}
		// Add if it is the active weapon
		AddNewAmmo();
	}

	/// <summary>
	/// When pickup up item ammo, but also called 
	/// when switching to new weapon and see if active
	/// weapon has requested ammo
	/// </summary>
	private void AddNewAmmo()
	{
		// Only the active gun is refilled now. Others stay queued until switched to.
		if(ammoWeapons.Contains( activeWeapon ))
		{
			PlayerEventHandler.FirePlayerEventReplenishAmmo();
			ammoWeapons.Remove(activeWeapon);
		}
	}

	private void CalcAmmo()
	{
		int amount = 0;
		// With no guns, totalAmmo keeps its previous value.
		if(activeWeaponVariables.Count <= 0)
		{
			return;
		}

		for(int i = 0; i < activeWeaponVariables.Count; i++)
		{
			// Counts reserve ammo plus the loaded clip. A pistol with 24 + 8 and an SMG with 60 +
			// 30 total 122.
			amount += activeWeaponVariables[i].ammoLeft;
			amount += activeWeaponVariables[i].bulletsInClip;
		}
		GlobalVariables.totalAmmo = amount;
	}
	
	#endregion

	/***********************************************************************************************
	 * Event subscription
	 * ********************************************************************************************/
	#region Event Subscription
	void OnEnable()
	{
		// The events are static, so unsubscribing in OnDisable stops them calling a disabled or
		// destroyed controller.
		StoreEventHandler.onWeaponPurchaseSuccess += AddNewWeapon;
		StoreEventHandler.onAmmoPurchaseSuccess += RequestReplenishAmmo;

		InputEventHandler.onInputChangeWeapon += InputChangeWeapon;
		InputEventHandler.onInputStartedMelee += InputStartedMelee;
		InputEventHandler.onInputStoppedMelee += InputStoppedMelee;;

		GameEventHandler.onGameUpdateUI += CalcAmmo;


	}
	void OnDisable()
	{
		StoreEventHandler.onWeaponPurchaseSuccess -= AddNewWeapon;
		StoreEventHandler.onAmmoPurchaseSuccess -= RequestReplenishAmmo;

		InputEventHandler.onInputChangeWeapon -= InputChangeWeapon;
		InputEventHandler.onInputStartedMelee -= InputStartedMelee;
		InputEventHandler.onInputStoppedMelee -= InputStoppedMelee;

		GameEventHandler.onGameUpdateUI -= CalcAmmo;
	}
	#endregion
}
