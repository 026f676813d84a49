/*
 * Plays weapon audio through four AudioSources on this GameObject, indexed in component order: 0
 * equip, 1 shoot, 2 reload, 3 no ammo. Awake assigns each source its clip and volume, so the
 * object needs at least four sources. The equip sound plays on every enable, and the other sounds
 * follow player events.
 */
using UnityEngine;

public class WeaponSounds : MonoBehaviour 
{
	AudioSource[] sources;

    [Header("Audio Clips")]
	[SerializeField] AudioClip equipSFX;
	[SerializeField] AudioClip shootSFX, reloadSFX, noAmmoSFX;

	[Header("Volume Settings")]
	[SerializeField] [Range (0, 1)] float equipSFXVolume = 1f;
	[SerializeField] [Range (0, 1)] float shootSFXVolume = 1f, reloadSFXVolume = 1f, noAmmoSFXVolume = 1f;

	void Awake ()
	{
		sources = GetComponents<AudioSource>();

		sources[0].clip = equipSFX;
		sources[1].clip = shootSFX;
		sources[2].clip = reloadSFX;
		sources[3].clip = noAmmoSFX;

		sources[0].volume = equipSFXVolume;
		sources[1].volume = shootSFXVolume;
		sources[2].volume = reloadSFXVolume;
		sources[3].volume = noAmmoSFXVolume;
	}

    void OnEnable ()
    {
        // Plays each time the weapon object is enabled, including after a weapon switch.
        PlayEquipSFX();

        PlayerEventHandler.onPlayerWeaponFired += PlayShootSFX;
        PlayerEventHandler.onPlayerReload += PlayReloadSFX;
        PlayerEventHandler.onPlayerAutoReload += PlayNoAmmoSFX;
    }

    void OnDisable ()
    {
        PlayerEventHandler.onPlayerWeaponFired -= PlayShootSFX;
        PlayerEventHandler.onPlayerReload -= PlayReloadSFX;
        PlayerEventHandler.onPlayerAutoReload -= PlayNoAmmoSFX;
    }

	void PlayEquipSFX ()
	{
		sources[0].Play();
	}

	void PlayShootSFX ()
	{
		// PlayOneShot lets rapid shots overlap instead of cutting off the previous shot.
		sources[1].PlayOneShot(shootSFX);
	}

	void PlayReloadSFX ()
	{
		sources[2].Play();
	}

	void PlayNoAmmoSFX ()
	{
		// Auto reload can be requested every frame while the clip is empty. This check keeps the
		// clip from restarting each time.
		if (sources[3].isPlaying == false)
			sources[3].Play();
	}
}
