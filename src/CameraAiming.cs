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
        fovHipfire = SecPlayerPrefs.SecurePlayerPrefs.GetFloat("FOV");
        fovAiming = SecPlayerPrefs.SecurePlayerPrefs.GetFloat("FOVAiming");

        weaponCam = GetComponent<Camera>();
        currentFov = fovHipfire;
    }


    void Update()
    {
        // Setup smoothing
        float fov = Mathf.Lerp(weaponCam.fieldOfView, currentFov, Time.deltaTime * smooth);
        // Set FOV.
        weaponCam.fieldOfView = fov;
    }

    void Aiming()
    {
        bool aiming = GlobalVariables.aiming;

        if (aiming)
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
