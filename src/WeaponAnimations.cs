/*
 * Registers the weapon's equip, unequip, reload and optional shoot clips on an Animation component
 * and plays them in response to player events. Awake also writes each clip's length into
 * WeaponVariables. WeaponAmmunition and WeaponCrosshair use those lengths to time reloads, the
 * ammo check after equipping, and the crosshair fade. Before every play, all states have their
 * speed set from the melee flag.
 */
using UnityEngine;

public class WeaponAnimations : MonoBehaviour
{
    [SerializeField]
    [Tooltip("This animation component should be attatched to the root of the weapon mesh.")] [Header("References")]
    private Animation anim = null;

    [SerializeField] [Header("Weapon Animations")]
    private AnimationClip equipAnimation = null;
    [SerializeField] private AnimationClip unequipAnimation = null;
    [SerializeField] private AnimationClip reloadAnimation = null;
    [SerializeField] private AnimationClip shootAnimation = null;

    private string reloadAnimationName;
    private string equipAnimationName;
    private string unequipAnimationName;
    private string shootAnimationName;

    private WeaponVariables variables;
    
    private void Awake()
    {
        variables = GetComponent<WeaponVariables>();
        
        // The equip, unequip and reload clips must be assigned; only the shoot clip is optional
        // and checked for null.
        equipAnimationName = equipAnimation.name;
        unequipAnimationName = unequipAnimation.name;
        reloadAnimationName = reloadAnimation.name;
        if (shootAnimation != null)
        {
            shootAnimationName = shootAnimation.name;
        }

        // Clips are registered under their own names so the stored name strings can be passed
        // straight to Play.
        anim.AddClip(equipAnimation, equipAnimationName);
        anim.AddClip(unequipAnimation, unequipAnimationName);
        anim.AddClip(reloadAnimation, reloadAnimationName);
        if (shootAnimation != null)
        {
            anim.AddClip(shootAnimation, shootAnimationName);
        }

        // Stored here in Awake because other components read these lengths in their Start or when
        // they are enabled.
        variables.equipAnimLength = equipAnimation.length;
        variables.unequipAnimLength = unequipAnimation.length;
        variables.reloadAnimLength = reloadAnimation.length;
        if (shootAnimation != null)
        {
            variables.shootAnimLength = shootAnimation.length;
        }

        // Awake runs before the first OnEnable, so on first activation the equip clip is started
        // twice; the second Play call restarts it from the state already playing.
        PlayEquipAnim();
    }
        
    private void OnEnable()
    {
        SetAnimSpeed();
        PlayEquipAnim();
        PlayerEventHandler.onPlayerReload += PlayReloadAnimation;
        PlayerEventHandler.onPlayerChangeWeapon += PlayUnequipAnim;
        PlayerEventHandler.onPlayerWeaponFired += PlayShootAnim;
        PlayerEventHandler.onPlayerDeath += PlayUnequipAnim;
    }
        
    private void OnDisable()
    {
        PlayerEventHandler.onPlayerReload -= PlayReloadAnimation;
        PlayerEventHandler.onPlayerChangeWeapon -= PlayUnequipAnim;
        PlayerEventHandler.onPlayerWeaponFired -= PlayShootAnim;
        PlayerEventHandler.onPlayerDeath -= PlayUnequipAnim;
    }
        
    private void PlayEquipAnim()
    {
        SetAnimSpeed();
        anim.Play(equipAnimationName);
    }
        
    private void PlayUnequipAnim()
    {
        SetAnimSpeed();
        anim.Play(unequipAnimationName);
    }
        
    private void PlayReloadAnimation()
    {
        SetAnimSpeed();
        anim.Play(reloadAnimationName);
    }

    private void PlayShootAnim()
    {
        // Shots during a reload do not interrupt the reload clip.
        if (variables.reloading)
            return;
        
        SetAnimSpeed();
        
        if (shootAnimation == null)
            return;
        
        // Stopping first makes rapid fire restart the shoot clip from its start instead of letting
        // a clip that is already playing continue.
        anim.Stop();
        anim.Play(shootAnimationName);
    }

    private void SetAnimSpeed()
    {
        float speed;
        // Meleeing doubles the playback speed of every clip.
        if (GlobalVariables.isMeleeing)
        {
            speed = 2;
        }
        else
        {
            speed = 1;
        }
        
        // Enumerating the Animation yields each registered clip's state, so the speed applies to
        // all of them, not just the clip about to play.
        foreach (AnimationState state in anim)
        {
            state.speed = speed;
        }
    }
    
}
