/*
 * Tracks one weapon's loaded rounds and reserve ammo, and runs timed reloads. Awake applies saved
 * upgrade levels to reserve size, clip size and the perk pickup amount. The counts change on
 * firing events, reload requests, ammo refills and power-ups. Each change is mirrored through
 * UpdateGame into WeaponVariables and GlobalVariables, followed by a UI refresh. A reload waits
 * for the reload clip length that WeaponAnimations stored before it moves rounds from reserve to
 * clip, and variables.reloading blocks overlapping reloads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeaponAmmunition : MonoBehaviour
{
    private int maxBulletsInGun = 0;
    private int ammoLeft = 0;
    private int bulletsInClip = 0;

    [Header("Ammunition Stats")]
    [SerializeField] private int maxAmmo = 300;
    [SerializeField] private int clipSize = 30;
    [SerializeField] private int powerUpAmmo = 30;
    [SerializeField] private float upgradeMultiplier = 1f;
    [SerializeField] private bool hasChamber = true;

    private WeaponVariables variables;

    private void Awake()
    {
        variables = GetComponent<WeaponVariables>();
        int ammoCount = SecPlayerPrefs.SecurePlayerPrefs.GetInt(variables.weaponName + "_AMMO");
        // Integer division gives a 10% step per upgrade level: 300 with level 2 becomes 300 + 30 ×
        // 2 = 360.
        maxAmmo += (maxAmmo / 10) * ammoCount;
            
        int clipSizeCount = SecPlayerPrefs.SecurePlayerPrefs.GetInt(variables.weaponName + "_CLIPSIZE");
        // With multiplier 1.5 and level 3, the clip grows by (int)4.5 = 4, so 30 becomes 34.
        clipSize += (int)(clipSizeCount * upgradeMultiplier);
            
        bulletsInClip = clipSize;
        ammoLeft = maxAmmo;

        if (hasChamber)
        {
            // A chambered weapon holds one extra round when reloaded before running dry, which is
            // why the full-gun limit is clip size plus one.
            maxBulletsInGun = clipSize + 1;
        }
        else
        {
            maxBulletsInGun = clipSize;
        }
        
        int powerUpAmmoCount = SecPlayerPrefs.SecurePlayerPrefs.GetInt("PERK_AMMO");
        // Same 10% step as the reserve: a 30-round pickup at perk level 2 gives 36.
        powerUpAmmo += (powerUpAmmo / 10) * powerUpAmmoCount;
    }

    private void StartReloading()
    {
        if (ammoLeft <= 0)
        {
            // An empty reserve only raises the out-of-ammo event while aiming, which WeaponAiming
            // answers by dropping out of aim.
            if (GlobalVariables.aiming)
            {
                PlayerEventHandler.FirePlayerEventOutOfAmmo();
            }
            return;
        }
            
        // A reload is refused if the gun is already full, a reload is in progress, a weapon swap
        // is under way, or a melee is running.
        if (bulletsInClip >= maxBulletsInGun || variables.reloading || GlobalVariables.changingWeapons || GlobalVariables.isMeleeing)
            return;
        
        StartCoroutine(Reload());
    }

    private IEnumerator Reload()
    {
        variables.reloading = true;
        // Raised before the wait so the reload animation starts and aiming is cancelled at the
        // same moment the timer begins.
        PlayerEventHandler.FirePlayerEventReload();
            
        yield return new WaitForSeconds(variables.reloadAnimLength);

        // Worked example: clip 30, 5 loaded, reserve 100 → 25 needed, +1 for the chamber since
        // rounds remain → 31 loaded, 74 left; from empty the result is exactly 30.
        int amountToReload = clipSize - bulletsInClip;

        if (amountToReload > ammoLeft)
        {
            amountToReload = ammoLeft;
        }

        // The extra chamber round is added only when the reserve still has more than the amount
        // already taken, so the reserve cannot go negative: 10 left with 5 loaded leaves 15
        // loaded, with no extra round.
        if (hasChamber && bulletsInClip > 0 && ammoLeft > amountToReload) 
        {
            amountToReload++;
        }

        bulletsInClip += amountToReload;
        ammoLeft -= amountToReload;

        variables.reloading = false;
        UpdateGame();
    }
    
    private IEnumerator CheckAmmo()
    {
        // Waits just past the equip animation so a weapon switched to with an empty clip starts
        // reloading only after it is drawn.
        yield return new WaitForSeconds(variables.equipAnimLength + 0.01f);
            
        if (bulletsInClip > 0)
            yield break;

        StartReloading();
    }

    private void WasteABullet()
    {
        if (GlobalVariables.infiniteAmmo)
            return;

        // Each fired-weapon event costs one round; reaching zero triggers an automatic reload
        // attempt.
        bulletsInClip--;
            
        UpdateGame();

        if (bulletsInClip <= 0)
        {
            StartReloading();
        }
    }

    private void ReplenishAmmo()
    {
        ammoLeft = maxAmmo;
        UpdateGame();
        if (bulletsInClip <= 0)
        {
            StartReloading();
        }
    }
    
    private void PowerUp(int powerUp)
    {
        // Only this one power-up value affects ammunition; any other value is ignored.
        if (powerUp == List.PUMaxAmmo)
        {
            PowerUpAmmo();
        }
    }
    
    private void PowerUpAmmo()
    {
        ammoLeft += powerUpAmmo;
        // The clamp stops a pickup from raising the reserve above maxAmmo.
        ammoLeft = Mathf.Clamp(ammoLeft, 0, maxAmmo);
        UpdateGame();
        if (bulletsInClip <= 0)
        {
            StartReloading();
        }
    }

    private void UpdateGame()
    {
        variables.bulletsInClip = bulletsInClip;
        variables.ammoLeft = ammoLeft;
        variables.clipSize = clipSize;
        GlobalVariables.ammoLeft = ammoLeft;
        GlobalVariables.bulletsInClip = bulletsInClip;
        GameEventHandler.FireGameEventUpdateUI();
    }

    private void OnEnable()
    {
        UpdateGame();
        // Clears any reloading flag left over from before the weapon was disabled, which would
        // otherwise make StartReloading refuse every reload.
        variables.reloading = false;
        StartCoroutine(CheckAmmo());
        GlobalVariables.maxAmmo = maxAmmo;
        // A weapon flagged as newly acquired starts full, and the flag is then cleared so only
        // this weapon consumes it.
        if (GlobalVariables.newWeapon == gameObject)
        {
            bulletsInClip = clipSize;
            ammoLeft = maxAmmo;
            maxBulletsInGun = hasChamber ? clipSize + 1 : clipSize;
            GlobalVariables.newWeapon = null;
            UpdateGame();
        }
        PlayerEventHandler.onPlayerWeaponFired += WasteABullet;
        InputEventHandler.onInputReload += StartReloading;
        PlayerEventHandler.onPlayerAutoReload += StartReloading;
        PlayerEventHandler.onPlayerReplenishAmmo += ReplenishAmmo;
        PlayerEventHandler.onPlayerPoweredUp += PowerUp;
    }

    private void OnDisable()
    {
        if (ammoLeft < maxAmmo)
        {
            // Setting this leaves the shared flag raised whenever a weapon with a partly used
            // reserve is put away.
            GlobalVariables.missingAmmo = true;
        }
        PlayerEventHandler.onPlayerWeaponFired -= WasteABullet;
        PlayerEventHandler.onPlayerAutoReload -= StartReloading;
        InputEventHandler.onInputReload -= StartReloading;
        PlayerEventHandler.onPlayerReplenishAmmo -= ReplenishAmmo;
        PlayerEventHandler.onPlayerPoweredUp -= PowerUp;
    }
}
