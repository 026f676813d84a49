/*
 * Holds per-weapon state that other components read and write: name, recoil level, cartridge type,
 * clip and ammo counts, the reload flag and animation lengths. On enable it publishes the
 * cartridge type, recoil level and equip time to GlobalVariables and raises the weapon-enabled
 * event. While enabled, a change-weapon event replaces the switching time with the unequip length.
 */
using UnityEngine;

public class WeaponVariables : MonoBehaviour 
{
	//Returns values that are used by other scripts

	[Header("Miscellenius")]
	public string weaponName = "UNDEFINED";

    [Header ("Camera Recoil")]
    [Range (1, 3)]
    [Tooltip("Which recoil level the gun should have, higher level -> more recoil.")]
    public int recoilLevel = 1;

    public enum CartridgeType
    {
        Small,
        Large,
        Shotgun
    };

	/// <summary>
	/// Published as an int, so the enum order defines the values: Small 0, Large 1, Shotgun 2.
	/// </summary>
	public CartridgeType cartridgeType;
	
	/// <summary>
	/// Written by WeaponShoot in its Awake.
	/// </summary>
	[HideInInspector] public float hipfireSpread;

	/// <summary>
	/// WeaponShoot refuses to fire and requests a reload when this is 0 or below.
	/// </summary>
	[HideInInspector] public int bulletsInClip;
	[HideInInspector] public int ammoLeft;
	[HideInInspector] public int clipSize;

    [HideInInspector] public bool reloading;
    [HideInInspector] public bool aiming;

    [HideInInspector] public float equipAnimLength;
    [HideInInspector] public float unequipAnimLength;
    [HideInInspector] public float reloadAnimLength;
    [HideInInspector] public float shootAnimLength;
	
	void OnEnable ()
	{
        GlobalVariables.cartridgeType = (int)cartridgeType;
        GlobalVariables.weaponRecoilLevel = recoilLevel;
        GlobalVariables.currentSwitchingTime = equipAnimLength;
        // Raised before subscribing to change-weapon, so listeners see this weapon's published
        // values already in place.
        PlayerEventHandler.FirePlayerEventWeaponEnabled();
        PlayerEventHandler.onPlayerChangeWeapon += SetSwitchingTime;
    }

    void OnDisable()
    {
        PlayerEventHandler.onPlayerChangeWeapon -= SetSwitchingTime;
    }

    void SetSwitchingTime ()
    {
        // Overrides the equip time from OnEnable once a change-weapon event arrives.
        GlobalVariables.currentSwitchingTime = unequipAnimLength;
    }
}
