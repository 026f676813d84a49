/*
 * Eases the attached camera's field of view between a hipfire value and an aiming value read from
 * saved settings. The aiming event only picks the target from the shared aiming flag; Update then
 * closes a Time.deltaTime × smooth fraction of the gap each frame.
 */
using UnityEngine;

public class CameraAiming : MonoBehaviour
{

    private Camera weaponCam;
    // Standard field of view ratio.
    public float fovHipfire;
    // Aiming field of view ratio
    public float fovAiming;
    private float currentFov;
    // Smoothing
    public float smooth;


    void Start()
    {
        // These public fields are overwritten from saved settings, replacing any inspector values.
        fovHipfire = SecPlayerPrefs.SecurePlayerPrefs.GetFloat("FOV");
        fovAiming = SecPlayerPrefs.SecurePlayerPrefs.GetFloat("FOVAiming");

        weaponCam = GetComponent<Camera>();
        currentFov = fovHipfire;
    }


    void Update()
    {
        // Set FOV, smoothed.
        weaponCam.fieldOfView = Mathf.Lerp(weaponCam.fieldOfView, currentFov, Time.deltaTime * smooth);
    }

    void Aiming()
    {
        if (GlobalVariables.aiming)
        {
            currentFov = fovAiming;
        }
        else
        {
            currentFov = fovHipfire;
        }
    }


    private void OnEnable()
    {
        PlayerEventHandler.onPlayerAiming += Aiming;
    }

    private void OnDisable()
    {
        PlayerEventHandler.onPlayerAiming -= Aiming;
    }
}
