/*
 * Static event hub for store opening and closing, purchase results and fund removal. Obstacle and
 * ammo-box purchase events carry a SKU that every subscribed instance receives, so listeners such
 * as AmmoBoxScript compare it with their own and ignore the rest. Weapon purchases carry the
 * weapon GameObject, and ammo purchases carry nothing.
 */
using UnityEngine;

public class StoreEventHandler : MonoBehaviour {

	// StoreOpen
    public delegate void StoreEventOpen();
    public static event StoreEventOpen onStoreOpen;
    
	public static void FireStoreEventOpen()
	{
		if (onStoreOpen != null)
        {
            onStoreOpen();
        }
	}
	
	// StoreClose
    public delegate void StoreEventClose();
    public static event StoreEventClose onStoreClose;

    public static void FireStoreEventClose()
    {
        if (onStoreClose != null)
        {
            onStoreClose();
        }
    }

    // WeaponPurchase
    public delegate void WeaponPurchaseSuccess(GameObject weapon);
    public static event WeaponPurchaseSuccess onWeaponPurchaseSuccess;

    /// <summary>
    /// The weapon is passed as an object reference, so every listener acts on the same instance.
    /// </summary>
    public static void FireWeaponPurchaseSuccess(GameObject weapon)
    {
        if (onWeaponPurchaseSuccess != null)
        {
            onWeaponPurchaseSuccess(weapon);
        }
    }

    public delegate void AmmoPurchaseSuccess();
    public static event AmmoPurchaseSuccess onAmmoPurchaseSuccess;

    public static void FireAmmoPurchaseSuccess()
    {
        if (onAmmoPurchaseSuccess != null)
        {
            onAmmoPurchaseSuccess();
        }
    }

    public delegate void ObstaclePurchaseSuccess(string sku);
    public static event ObstaclePurchaseSuccess onObstaclePurchaseSuccess;

    public static void FireObstaclePurchaseSuccess(string sku)
    {
        if (onObstaclePurchaseSuccess != null)
        {
            onObstaclePurchaseSuccess(sku);
        }
    }

    public delegate void AmmoBoxPurchaseSuccess(string sku);
    /// <summary>
    /// Each AmmoBoxScript subscribes only while enabled, so a disabled box misses purchases fired
    /// in the meantime.
    /// </summary>
    public static event AmmoBoxPurchaseSuccess onAmmoBoxPurchaseSuccess;

    public static void FireAmmoBoxPurchaseSuccess(string sku)
    {
        if (onAmmoBoxPurchaseSuccess != null)
        {
            onAmmoBoxPurchaseSuccess(sku);
        }
    }

	// RemoveMoney
    public delegate void StoreEventRemoveFunds(float price);
    /// <summary>
    /// The price is passed as given, and the listeners decide how funds are reduced.
    /// </summary>
    public static event StoreEventRemoveFunds onStoreRemoveFunds;
    
	public static void FireStoreEventRemoveFunds(float price)
	{
		if (onStoreRemoveFunds != null)
        {
            onStoreRemoveFunds(price);
        }
	}
}
