/*
 * Owns Time.timeScale and the audio mixer's pitch. Start picks the standard scale: 0.85 when
 * "HighPerformanceMode" is set, otherwise 1. ChangeTimeScale stores a scale, applies it and
 * matches "MasterPitch" so audio slows along with gameplay. The slow-motion power-up halves time,
 * and player death restores the standard scale.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Audio;

public class TimeController : MonoBehaviour 
{
	private const float standardTimeNormalPerf = 1f;
	private const float standardTimeLowPerf = 0.85f;

	private const float slowMoTime = 0.5f;
	private const float pausedTime = 0;

	public static float currentTimeScale;

	private float standardTime;

	public AudioMixer masterMixer;

	void Start ()
	{
		if (SecPlayerPrefs.SecurePlayerPrefs.GetBool("HighPerformanceMode"))
			standardTime = standardTimeLowPerf;
		else
			standardTime = standardTimeNormalPerf;

		currentTimeScale = standardTime;
        PauseGame(false);
		UpdatePitch();
        Application.targetFrameRate = 60;
    }

	void OnEnable()
	{
		PlayerEventHandler.onPlayerPoweredUp += PoweredUp;
		PlayerEventHandler.onPlayerDeath += Death;
    }

    void OnDisable()
    {
        // Restores the stored scale so that disabling this object does not leave the game paused.
        PauseGame(false);
        PlayerEventHandler.onPlayerPoweredUp -= PoweredUp;
        PlayerEventHandler.onPlayerDeath -= Death;
    }

	void PoweredUp(int powerUp)
    {
        if (powerUp == List.PUSlowMo)
        {
            StartCoroutine(SlowMo());
        }
    }

    void Death()
    {
        ChangeTimeScale(standardTime);
    }

	IEnumerator SlowMo()
	{
		ChangeTimeScale(slowMoTime);
        // WaitForSeconds uses scaled time, so at 0.5 a slowMoTime of 10 lasts about 20 real
        // seconds.
        yield return new WaitForSeconds(List.slowMoTime);
        ChangeTimeScale(standardTime);
        GlobalVariables.powerUpsActive[List.PUSlowMo] = false;
    }

    public void ChangeTimeScale(float scale)
    {
        currentTimeScale = scale;
        PauseGame(false);
        UpdatePitch();
    }

    /// <summary>
    /// Unpausing restores the last stored currentTimeScale rather than 1, so a pause during slow
    /// motion resumes in slow motion.
    /// </summary>
    public static void PauseGame(bool pause)
    {
        if (pause)
        {
            Time.timeScale = pausedTime;
        }
        else
        {
            Time.timeScale = currentTimeScale;
        }
    }

    public void UpdatePitch()
    {
        // Pitch copies the current timeScale, so it changes only when this method is called.
        masterMixer.SetFloat("MasterPitch", Time.timeScale);
    }
}
