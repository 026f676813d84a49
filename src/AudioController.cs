/*
 * Plays background music and short effects through the AudioSource components on this object,
 * chosen by their order: 0 for music, 1 for unlock, 2 for the button tick and 3 for cocking. Awake
 * hooks the static events and the buttons to the effect methods, then starts a music loop. Other
 * scripts trigger effects by invoking the static events, without needing a reference to this
 * object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

public class AudioController : MonoBehaviour 
{	
	AudioSource[] sources;

    // Prefab Sounds
    public static UnityEvent PlayUnlockSound = new UnityEvent();
    public static UnityEvent PlayCockingSound = new UnityEvent();
    
    public AudioClip[] music;

    AudioClip clip;

    void Awake()
    {
        sources = GetComponents<AudioSource>();

        // Add events for local sounds.
        PlayUnlockSound.AddListener(_PlayUnlockSound);
        PlayCockingSound.AddListener(_PlayCockingSound);

        // Apply sound auto on buttons.
        Button[] buttons = FindObjectsOfType<Button>();
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].onClick.AddListener(_PlayButtonTickSound);
        }

        StartCoroutine(PlayTrack());
    }

	/// <summary>
	/// Polls the music source and starts a new random track whenever the current one has stopped.
	/// </summary>
	IEnumerator PlayTrack ()
	{
        while (true)
        {
            if (!sources[0].isPlaying)
            {
                // Draws again until the pick differs from the clip just played, so the same track
                // does not play twice in a row.
                while (clip == sources[0].clip)
                    clip = music[Random.Range(0, music.Length)];
                sources[0].clip = clip;
                sources[0].Play();
            }
            // Because of the two-second poll, a silence of up to two seconds can follow each
            // track.
            yield return new WaitForSeconds(2f);
        }
	}

    public void _PlayUnlockSound()
    {
        if (sources[1] != null)
        {
            sources[1].Play();
        }
    }

    public void _PlayButtonTickSound()
    {
        if (sources[2] != null)
        {
            sources[2].Play();
        }
    }

    public void _PlayCockingSound()
    {
        if (sources[3] != null)
        {
            sources[3].Play();
        }
    }
}
