/*
 * Tilts and shifts the weapon camera transform in response to look and move input. Start finds the
 * touchpad and joystick by tag, reads the UseGamepad preference, and records the rest local
 * position. Each Update reads either the touch controls or the Input axes and scales them by the
 * current tilt angle and position offset. It then clamps the results, slerps the rotation, and
 * smooths X and Z toward rest plus offset. Aiming events swap in the aiming tilt, smoothing and
 * offset when supportAiming is set.
 */
using UnityEngine;

public class WeaponSway : MonoBehaviour
{
    CNAbstractController Touchpad;
    CNAbstractController Joystick;

    bool useGamepad;
    
    [Header("References")]
    [SerializeField] Transform weaponCam;

    [Header("Rotation Sway Variables")]
    [SerializeField] float smoothRotation;
    [SerializeField] float tiltAngleHipfire, tiltAngleAiming;
    float tiltAngle;

    [Header("Position Sway Variables")]
    [SerializeField] float smoothTimeHipfire;
    [SerializeField] float positionOffsetHipfire, smoothTimeAiming, positionOffsetAiming;
    float smoothTime, positionOffset;

    float tiltCameraAroundX, tiltCameraAroundY, tiltCameraAroundZ;
    float cameraOriginalX, cameraOriginalY, cameraOriginalZ, cameraPositionOffsetX, cameraPositionOffsetZ;
    /// <summary>
    /// The smoothed X and Z start at 0 rather than at the rest values, so the camera glides from
    /// local zero to rest over the first frames.
    /// </summary>
    float currentXPos, currentZPos, currentXPosV, currentZPosV;

    [Header("Misc")]
    [SerializeField] bool supportAiming = true;
    /// <summary>
    /// The position offset is clamped to ±0.025 local units and the Z tilt to ±4 degrees.
    /// </summary>
    float clampValue = 0.025f, tiltClampValue = 4f;

    void Start ()
    {
        GameObject touchpadObject = GameObject.FindGameObjectWithTag("Touchpad");
        if (touchpadObject != null) Touchpad = touchpadObject.GetComponent<CNTouchpad>();
        // A missing control only logs a warning. Touch mode in Update relies on both controls
        // having been found.
        if (Touchpad == null) Debug.LogWarning("No touchpad found!");

        GameObject joystickObject = GameObject.FindGameObjectWithTag("Joystick");
        if (joystickObject != null) Joystick = joystickObject.GetComponent<CNJoystick>();
        if (Joystick == null) Debug.LogWarning("No joystick found!");

        cameraOriginalX = weaponCam.localPosition.x;
        cameraOriginalY = weaponCam.localPosition.y;
        cameraOriginalZ = weaponCam.localPosition.z;

        tiltAngle = tiltAngleHipfire;
        smoothTime = smoothTimeHipfire;
        positionOffset = positionOffsetHipfire;

        useGamepad = SecPlayerPrefs.SecurePlayerPrefs.GetBool("UseGamepad");
    }

    void Update ()
	{
        if (!useGamepad)
        {
            tiltCameraAroundX = Touchpad.GetAxis("Vertical") * tiltAngle;
            tiltCameraAroundY = Touchpad.GetAxis("Horizontal") * tiltAngle;
            tiltCameraAroundZ = Joystick.GetAxis("Horizontal") * tiltAngle;

            cameraPositionOffsetX = Joystick.GetAxis("Horizontal") * positionOffset;
            cameraPositionOffsetZ = Joystick.GetAxis("Vertical") * positionOffset;
        }
        else //GAMEPAD
        {
            tiltCameraAroundX = Input.GetAxis("Mouse Y") * tiltAngle;
            tiltCameraAroundY = Input.GetAxis("Mouse X") * tiltAngle;
            tiltCameraAroundZ = Input.GetAxis("Horizontal") * tiltAngle;

            cameraPositionOffsetX = Input.GetAxis("Horizontal") * positionOffset;
            cameraPositionOffsetZ = Input.GetAxis("Vertical") * positionOffset;

            // Store or pause zeroes the targets only in gamepad mode, so the camera eases back to
            // rest while a menu is open.
            if (GlobalVariables.storeOpen || GlobalVariables.gamePaused)
            {
                tiltCameraAroundX = 0;
                tiltCameraAroundY = 0;
                tiltCameraAroundZ = 0;

                cameraPositionOffsetX = 0;
                cameraPositionOffsetZ = 0;
            }
        }

        // Only the roll is clamped; X and Y tilt are not. For example, tiltAngle 3 times axis 2
        // gives 6, which is clamped to 4.
        tiltCameraAroundZ = Mathf.Clamp(tiltCameraAroundZ, -tiltClampValue, tiltClampValue); //Z rotation

        // The Y tilt is negated, so horizontal look input rotates the camera against the input
        // direction.
        Quaternion target = Quaternion.Euler (tiltCameraAroundX, -tiltCameraAroundY, tiltCameraAroundZ);
        weaponCam.localRotation = Quaternion.Slerp(weaponCam.localRotation, target, Time.deltaTime * smoothRotation);

        cameraPositionOffsetX = Mathf.Clamp(cameraPositionOffsetX, -clampValue, clampValue);
        cameraPositionOffsetZ = Mathf.Clamp(cameraPositionOffsetZ, -clampValue, clampValue);

        // Y stays at rest; only X and Z receive an offset.
        Vector3 targetPosition = new Vector3(cameraOriginalX + cameraPositionOffsetX, cameraOriginalY, cameraOriginalZ + cameraPositionOffsetZ);

        currentXPos = Mathf.SmoothDamp(currentXPos, targetPosition.x, ref currentXPosV, smoothTime);
        currentZPos = Mathf.SmoothDamp(currentZPos, targetPosition.z, ref currentZPosV, smoothTime);

        // Y is written from the rest value directly, so vertical position never sways.
        weaponCam.localPosition = new Vector3 (currentXPos, cameraOriginalY, currentZPos);
    }

	void OnEnable ()
	{
        PlayerEventHandler.onPlayerAiming += HandleonAiming;
    }

	void OnDisable ()
	{
        PlayerEventHandler.onPlayerAiming -= HandleonAiming;

    }

	void HandleonAiming ()
	{
        // With supportAiming off, the hipfire values set in Start stay in use permanently.
        if (supportAiming == false) return;

        if (GlobalVariables.aiming)
        {
            tiltAngle = tiltAngleAiming;
            smoothTime = smoothTimeAiming;

            positionOffset = positionOffsetAiming;

        }
        else
        {
            tiltAngle = tiltAngleHipfire;
            smoothTime = smoothTimeHipfire;

            positionOffset = positionOffsetHipfire;
        }
	}
}
