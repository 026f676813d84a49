/*
 * Routes store input and player interaction events into the in-game point shop. Start makes sure a
 * DontDestroyOnLoad object exists and hides the four context buttons. PlayerInteracted then shows
 * the right button according to GlobalVariables.typeOfStore while the player is interacting.
 * PurchaseInitiated resolves the SKU, checks price, points and type through PurchaseList, and
 * hands off to a purchase method. Each successful purchase fires a success event and a
 * remove-funds event instead of changing points directly.
 */
using UnityEngine;
using System.Collections;
using Unibill.Impl;
using SecPlayerPrefs;

public class StoreController : MonoBehaviour
{
	public GameObject dontDestroyOnLoad;
	private GameObject openStoreButton;
	private GameObject showAmmoButton;
	private GameObject buyAmmoButton;
	private GameObject buyObstacleButton;

	void OnEnable ()
	{
		//Subscribe to events
		InputEventHandler.onInputOpenStore += OpenStore;
		InputEventHandler.onInputCloseStore += CloseStore;
		InputEventHandler.onInputPurchase += PurchaseInitiated;
		PlayerEventHandler.onPlayerInteraction += PlayerInteracted;
	}
	
	void OnDisable ()
	{
		//Unsubscribe
		InputEventHandler.onInputOpenStore -= OpenStore;
		InputEventHandler.onInputCloseStore -= CloseStore;
		InputEventHandler.onInputPurchase -= PurchaseInitiated;
		PlayerEventHandler.onPlayerInteraction -= PlayerInteracted;
	}

	void Start(){
		// A copy is created only when no object carries the tag, so returning to this scene does
		// not duplicate the persistent object.
		if(GameObject.FindGameObjectWithTag("DontDestroyOnLoad") == null){
			Instantiate(dontDestroyOnLoad);
		}

		// FindGameObjectWithTag only finds active objects, so these buttons must be active in the
		// scene when Start runs.
		openStoreButton = GameObject.FindGameObjectWithTag("OpenStoreButton");
		showAmmoButton = GameObject.FindGameObjectWithTag("ShowAmunitionBoxButton");
		buyAmmoButton = GameObject.FindGameObjectWithTag("BuyAmmoButton");
		buyObstacleButton = GameObject.FindGameObjectWithTag("BuyObstacleButton");
		openStoreButton.SetActive(false);
		showAmmoButton.SetActive(false);
		buyAmmoButton.SetActive(false);
		buyObstacleButton.SetActive(false);
	}

	void PlayerInteracted(){
		if(!GlobalVariables.isInteracting){
			openStoreButton.SetActive(false);
			showAmmoButton.SetActive(false);
			buyAmmoButton.SetActive(false);
			buyObstacleButton.SetActive(false);
			return;
		}
		// Only the matching button is turned on here; the others stay as they were until the
		// interaction ends.
		switch(GlobalVariables.typeOfStore)
		{
		case GlobalVariables.WEAPON:
			openStoreButton.SetActive(true);
			break;
		case GlobalVariables.AMMO:
			buyAmmoButton.SetActive(true);
			break;
		case GlobalVariables.OBSTACLE:
			buyObstacleButton.SetActive(true);
			break;
		case GlobalVariables.BOX:
			showAmmoButton.SetActive(true);
			break;
		}
	}

	void OpenStore(){
		StoreEventHandler.FireStoreEventOpen();
		// storeOpen is set immediately on open but only cleared 0.2 seconds after close.
		GlobalVariables.storeOpen = true;
	}

	IEnumerator CloseStoreDelay(){
		yield return new WaitForSeconds(0.2f);
		GlobalVariables.storeOpen = false;
	}

	void CloseStore(){
		StoreEventHandler.FireStoreEventClose();
		StartCoroutine(CloseStoreDelay());
	}

	void PurchaseInitiated(string SKU){
		Log("Purchase initiated: " + SKU);

		// Generic obstacle and ammo-box buttons don't name their item, so the SKU of whatever the
		// player is looking at is used instead.
		if(SKU == "OBSTACLE" || SKU == "AMMO_BOX"){
			SKU = GlobalVariables.lookAtSKU;
		}

		float price = PurchaseList.GetPrice(SKU);
		int type = PurchaseList.GetType(SKU);

		// A missing price only produces a warning; the purchase goes ahead at 0 points.
		if(price == 0){
			Debug.LogWarning("Price is 0, please assign the correct price for " + SKU + " in the purchase list.");
		}

		if(GlobalVariables.points < price){
			Log("Purchase failed, not enough points.");
			return;
		}

		if(type == GlobalVariables.BOX){
			PurchaseAmmoBox(SKU, price);
		}

		if(type == GlobalVariables.AMMO){
			PurchaseAmmo(price);
		}else if(type == GlobalVariables.WEAPON){

			// Uses the same "<SKU>_UNLOCKED" preference that StoreButtonController reads to lock
			// store buttons.
			if(!SecurePlayerPrefs.GetBool(SKU + "_UNLOCKED")){
				Log("Puchase failed, weapon not unlocked.");
				return;
			}
			GameObject item = PurchaseList.GetWeapon(SKU);
			if(item == null){
				return;
			}
			
			PurchaseWeapon(item, price);

		}else if(type == GlobalVariables.OBSTACLE){
			PurchaseObstacle(SKU, price);
		}
	}

	void PurchaseAmmoBox(string sku, float price){
		StoreEventHandler.FireAmmoBoxPurchaseSuccess(sku);
		StoreEventHandler.FireStoreEventRemoveFunds(price);
		Log("Puchase successful! Revealed ammo box for " + price + " points.");
	}

	void PurchaseWeapon(GameObject weapon, float price){

		// Weapon purchases are ignored while a weapon swap is in progress.
		if(GlobalVariables.changingWeapons){
			return;
		}
		//Fire off an event passing the weapon variable
		bool weaponOwned = GlobalVariables.ownedWeapons.Contains(weapon);
		if(weaponOwned){
			Log("Purchase failed, weapon already owned. " + weapon);
			return;
		}
		// newWeapon is set before the event fires, so it is already in place when listeners run.
		GlobalVariables.newWeapon = weapon;
		StoreEventHandler.FireWeaponPurchaseSuccess(weapon);
		StoreEventHandler.FireStoreEventRemoveFunds(price);
		Log("Purchase successful! Bought " + weapon + " for " + price + " points.");
	}

	void PurchaseAmmo(float price){
		//Only allow the purchase when player is missing ammo
		if(GlobalVariables.ammoLeft < GlobalVariables.maxAmmo || GlobalVariables.missingAmmo){
			StoreEventHandler.FireAmmoPurchaseSuccess();
			// The missingAmmo flag allows a refill even when the ammo count is full, and it is
			// cleared once the purchase goes through.
			GlobalVariables.missingAmmo = false;
			StoreEventHandler.FireStoreEventRemoveFunds(price);
			Log("Purchase successful! Bought ammo for " + price + " points.");
		}else{
			Log("Purchase failed, already full ammo.");
		}
	}

	void PurchaseObstacle(string SKU, float price){
		//Send out event to unlock the door
		StoreEventHandler.FireObstaclePurchaseSuccess(SKU);
		StoreEventHandler.FireStoreEventRemoveFunds(price);
		Log("Puchase successful! Removed obstacle for " + price + " points.");
	}

	void Log(string msg){
		Debug.Log(msg);
	}
}
