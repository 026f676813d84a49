/*
 * Moves the weapon's local position between a hip-fire pose and an aiming pose. Awake works out
 * both poses once: the aiming pose comes from a marker object, a per-sight depth offset chosen by
 * the saved sight index, and a correction that puts the reticle rather than the weapon origin on
 * the aiming point. Aiming input toggles the shared GlobalVariables.aiming flag and picks the
 * target pose. Player and store events force a return to hip-fire. Update eases the weapon toward
 * whichever pose is current every frame.
 */
using System.Linq;
using UnityEngine;

public class WeaponAiming : MonoBehaviour
{
    // ------------------------------------------------ FIELDS BELOW ------------------------------------- //

    [Header("References")]
    [SerializeField] private Transform weapon = null;
    [SerializeField] private Transform aimingPosObject = null;
    private Transform reticlePos;

    private Vector3 hipfirePos;
    private Vector3 aimingPos;
    private Vector3 currentPos;

    [Tooltip("Higher value -> Faster aiming. Default: 15")]
    [SerializeField] [Header("Miscellaneus")] private float aimTime = 15f;

    public float ironSightAimingOffset;
    public float rdsAimingOffset;
    public float acogSightAimingOffset = -0.1f;

    private WeaponVariables variables;
    
    
    
    // ------------------------------------------------ METHODS BELOW ------------------------------------- //
    private void Awake()
    {
        variables = GetComponent<WeaponVariables>();

        float aimingOffset = 0;
        // Uses the same saved key as WeaponBuilder, so the offset matches the sight that builder
        // attached; an index outside 0–2 keeps an offset of 0.
        int sightIndex = SecPlayerPrefs.SecurePlayerPrefs.GetInt(variables.weaponName + "_SIGHT");
        
        switch (sightIndex)
        {
            case 0: aimingOffset = ironSightAimingOffset; break;
            case 1: aimingOffset = rdsAimingOffset; break;
            case 2: aimingOffset = acogSightAimingOffset; break;
        }
        
        // Found by name among all descendants; a child named exactly "ReticlePos" must exist,
        // since its position is read a few lines below.
        reticlePos = transform.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == "ReticlePos");
            
        hipfirePos = weapon.localPosition;
        Vector3 aimingOffsetVector = new Vector3(0, 0, aimingOffset);
        aimingPos = aimingPosObject.localPosition + aimingOffsetVector;
        
        currentPos = hipfirePos;
        
        // The reticle's signed offset from the weapon, in the weapon's parent space like aimingPos.
        Vector3 reticleOffset = weapon.parent.InverseTransformPoint(reticlePos.position) - hipfirePos;
        // Subtracting moves the weapon so the reticle, not the weapon pivot, lands on the aiming
        // point: a reticle 0.05 above the weapon origin lowers the weapon target by 0.05.
        aimingPos -= reticleOffset;
    }
    
    private void Update()
    {
        // The interpolation factor is a fraction of the remaining distance, so motion is fast at
        // first and then eases in: at 60 fps with aimTime 15, each frame covers 0.25 of what is
        // left.
        weapon.localPosition = Vector3.Slerp(weapon.localPosition, currentPos, Time.deltaTime * aimTime);
    }

    private void Aiming()
    {
        // Aim toggles are ignored during a weapon swap, so the flag cannot flip while the old
        // weapon is leaving.
        if (GlobalVariables.changingWeapons)
            return;
        
        GlobalVariables.aiming = !GlobalVariables.aiming;
        if (GlobalVariables.aiming)
        {
            currentPos = aimingPos;
        }
        else
        {
            currentPos = hipfirePos;
        }
        // Raised after the flag changes so listeners such as WeaponCrosshair read the new state.
        PlayerEventHandler.FirePlayerEventAiming();
    }

    private void CancelAiming()
    {
        // Without this guard, every reload, swap or store event would raise an aiming event even
        // when already at hip-fire.
        if (!GlobalVariables.aiming)
            return;
        currentPos = hipfirePos;
        GlobalVariables.aiming = false;
        PlayerEventHandler.FirePlayerEventAiming();
    }

    
    private void OnEnable()
    {
        // Runs before subscribing so a newly enabled weapon never starts with an aiming flag left
        // over from the previous weapon.
        CancelAiming();
        InputEventHandler.onInputAiming += Aiming;
        PlayerEventHandler.onPlayerChangeWeapon += CancelAiming;
        PlayerEventHandler.onPlayerOutOfAmmo += CancelAiming;
        PlayerEventHandler.onPlayerReload += CancelAiming;
        StoreEventHandler.onStoreOpen += CancelAiming;
    }

    private void OnDisable()
    {
        InputEventHandler.onInputAiming -= Aiming;
        PlayerEventHandler.onPlayerChangeWeapon -= CancelAiming;
        PlayerEventHandler.onPlayerOutOfAmmo -= CancelAiming;
        PlayerEventHandler.onPlayerReload -= CancelAiming;
        StoreEventHandler.onStoreOpen -= CancelAiming;
    }
}
