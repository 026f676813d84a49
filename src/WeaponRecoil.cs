/*
 * Kicks the weapon transform away from its rest pose on every fired event and eases it back each
 * frame. Start records the rest local position and Euler angles. AddRecoil sets a random offset
 * drawn from the current min/max ranges: position offsets are subtracted and rotation offsets are
 * added. Update then pulls position back with SmoothDamp and rotation back with Slerp.
 * HandleOnAiming fills those ranges from either the aiming set or the hipfire set. It runs on
 * enable and on each aiming event, so AddRecoil uses whichever set matched GlobalVariables.aiming
 * at the last switch.
 */
using UnityEngine;

public class WeaponRecoil : MonoBehaviour 
{
	[Header("References")]
	public Transform weapon;

	//Position
    [Header("X = RIGHT/LEFT | Y = UP/DOWN | Z = FORWARDS/BACKWARDS")]
    [Header("Position Recoil Hipfire")]
	[SerializeField] float minRecoilAmountHipfireX = -0.0001f, maxRecoilAmountHipfireX = 0.0001f, minRecoilAmountHipfireY = 0f, maxRecoilAmountHipfireY = 0.0005f, minRecoilAmountHipfireZ = 0.02f, maxRecoilAmountHipfireZ = 0.03f;
	[Header("Position Recoil Aiming")]
    [SerializeField] float minRecoilAmountAimingX = -0.00001f, maxRecoilAmountAimingX = 0.00001f, minRecoilAmountAimingY = 0f, maxRecoilAmountAimingY = 0.0003f, minRecoilAmountAimingZ = 0.01f, maxRecoilAmountAimingZ = 0.02f;
	[Header("Position Recoil Recover Time")]
	[SerializeField] float recoilRecoverTimeX = 0.03f, recoilRecoverTimeY = 0.03f, recoilRecoverTimeZ = 0.03f;

	/// <summary>
	/// These are the working ranges that AddRecoil samples. They stay at zero until HandleOnAiming
	/// copies one of the serialized sets into them.
	/// </summary>
	float currentMinPositionRecoilX, currentMaxPositionRecoilX, currentMinPositionRecoilY, currentMaxPositionRecoilY, currentMinPositionRecoilZ, currentMaxPositionRecoilZ;
	/// <summary>
	/// Rest local position captured in Start. AddRecoil offsets from it and Update returns to it.
	/// </summary>
	float gunOriginalX, gunOriginalY, gunOriginalZ;

	//Rotation
	[Header("X = UP/DOWN | Y = RIGHT/LEFT | Z = SIDEWAYS")]
	[Header("Rotation Recoil Hipfire")]
	[SerializeField] float minRecoilRotationAmountHipfireX = -2f, maxRecoilRotationAmountHipfireX = -1f, minRecoilRotationAmountHipfireY = -0.5f, maxRecoilRotationAmountHipfireY = 0.5f, minRecoilRotationAmountHipfireZ = -1f, maxRecoilRotationAmountHipfireZ = 1f;
	[Header("Rotation Recoil Aiming")]
	[SerializeField] float minRecoilRotationAmountAimingX = -0.1f, maxRecoilRotationAmountAimingX = -0.1f, minRecoilRotationAmountAimingY = -0.05f, maxRecoilRotationAmountAimingY = 0.05f, minRecoilRotationAmountAimingZ = -0.1f, maxRecoilRotationAmountAimingZ = 0.1f;
	[Header("Rotation Recoil Recover Time")]
	[SerializeField] float recoilRotationRecoverTime = 10f;

	float currentMinRotationRecoilX, currentMaxRotationRecoilX, currentMinRotationRecoilY, currentMaxRotationRecoilY, currentMinRotationRecoilZ, currentMaxRotationRecoilZ;
	/// <summary>
	/// Each axis has a smoothed position plus the velocity that SmoothDamp carries between frames.
	/// The velocity must persist from frame to frame or the damping would restart every Update.
	/// </summary>
	float currentRecoilXPos, currentRecoilXPosV, currentRecoilYPos, currentRecoilYPosV, currentRecoilZPos, currentRecoilZPosV;
   /// <summary>
   /// Rest local Euler angles from Start. They rebuild the target rotation each frame and are the
   /// base for every rotation kick.
   /// </summary>
   float gunOriginalRotationX, gunOriginalRotationY, gunOriginalRotationZ;
	
	void Start ()
	{
		//Store gun original position
		gunOriginalX = weapon.transform.localPosition.x;
		gunOriginalY = weapon.transform.localPosition.y;
		gunOriginalZ = weapon.transform.localPosition.z;

        //RECOIL Y is up/down position; X is side to side; Z is zoom in and zoom out

        //Store gun original rotation
        gunOriginalRotationX = weapon.transform.localEulerAngles.x;
		// localEulerAngles reports angles in 0 to 360, so a tilt of -10 is stored as 350.
		// Quaternion.Euler turns that back into the same rotation.
		gunOriginalRotationY = weapon.transform.localEulerAngles.y;
		gunOriginalRotationZ = weapon.transform.localEulerAngles.z;

		//Set position of currentRecoil to original position
		currentRecoilXPos = gunOriginalX;
		currentRecoilYPos = gunOriginalY;
		currentRecoilZPos = gunOriginalZ;
	}

	void Update ()
	{
		//Reset current gun position to original position
        currentRecoilXPos = Mathf.SmoothDamp(currentRecoilXPos, gunOriginalX, ref currentRecoilXPosV, recoilRecoverTimeX);
        currentRecoilYPos = Mathf.SmoothDamp(currentRecoilYPos, gunOriginalY, ref currentRecoilYPosV, recoilRecoverTimeY);
		currentRecoilZPos = Mathf.SmoothDamp(currentRecoilZPos, gunOriginalZ, ref currentRecoilZPosV, recoilRecoverTimeZ);
		// A kick set by AddRecoil first shows here on the next Update. For example, rest z 0.5
		// kicked to 0.475 glides back over roughly recoilRecoverTimeZ (0.03 s).
		weapon.transform.localPosition = new Vector3(currentRecoilXPos, currentRecoilYPos, currentRecoilZPos);

        // t is deltaTime times the recover rate. At 60 fps with rate 10, t is about 0.17, so each
        // frame closes about a sixth of the remaining angle. If deltaTime * rate reaches 1 or
        // more, Slerp clamps t and the rotation snaps straight to rest.
        weapon.transform.localRotation = Quaternion.Slerp(weapon.transform.localRotation, Quaternion.Euler(gunOriginalRotationX, gunOriginalRotationY, gunOriginalRotationZ), Time.deltaTime * recoilRotationRecoverTime);
	}

	public void AddRecoil ()
	{
        // The offset is measured from rest, not from the current position, so rapid shots don't
        // stack position kicks. Hipfire Z samples between 0.02 and 0.03 are subtracted and push
        // the weapon toward negative local Z.
        currentRecoilXPos = gunOriginalX - Random.Range(currentMinPositionRecoilX, currentMaxPositionRecoilX);
        currentRecoilYPos = gunOriginalY - Random.Range(currentMinPositionRecoilY, currentMaxPositionRecoilY);
		currentRecoilZPos = gunOriginalZ - Random.Range(currentMinPositionRecoilZ, currentMaxPositionRecoilZ);

        // Rotation jumps straight to the kicked pose with no smoothing, and Update then slerps it
        // back. Hipfire X lies between -2 and -1 degrees. Aiming X has min equal to max, so every
        // aimed shot pitches by exactly -0.1.
        weapon.transform.localRotation = Quaternion.Euler(gunOriginalRotationX + Random.Range(currentMinRotationRecoilX, currentMaxRotationRecoilX), gunOriginalRotationY + Random.Range(currentMinRotationRecoilY, currentMaxRotationRecoilY), gunOriginalRotationZ + Random.Range(currentMinRotationRecoilZ, currentMaxRotationRecoilZ));
	}

	/// <summary>
	/// Picks the aiming or the hipfire ranges from GlobalVariables.aiming and copies all twelve
	/// bounds at once. Later shots use them until the next call.
	/// </summary>
	void HandleOnAiming ()
	{
        if (GlobalVariables.aiming)
        {
            currentMinPositionRecoilX = minRecoilAmountAimingX;
            currentMaxPositionRecoilX = maxRecoilAmountAimingX;
            currentMinPositionRecoilY = minRecoilAmountAimingY;
            currentMaxPositionRecoilY = maxRecoilAmountAimingY;
            currentMinPositionRecoilZ = minRecoilAmountAimingZ;
            currentMaxPositionRecoilZ = maxRecoilAmountAimingZ;

            currentMinRotationRecoilX = minRecoilRotationAmountAimingX;
            currentMaxRotationRecoilX = maxRecoilRotationAmountAimingX;
            currentMinRotationRecoilY = minRecoilRotationAmountAimingY;
            currentMaxRotationRecoilY = maxRecoilRotationAmountAimingY;
            currentMinRotationRecoilZ = minRecoilRotationAmountAimingZ;
            currentMaxRotationRecoilZ = maxRecoilRotationAmountAimingZ;
        }
        else
        {
            currentMinPositionRecoilX = minRecoilAmountHipfireX;
            currentMaxPositionRecoilX = maxRecoilAmountHipfireX;
            currentMinPositionRecoilY = minRecoilAmountHipfireY;
            currentMaxPositionRecoilY = maxRecoilAmountHipfireY;
            currentMinPositionRecoilZ = minRecoilAmountHipfireZ;
            currentMaxPositionRecoilZ = maxRecoilAmountHipfireZ;

            currentMinRotationRecoilX = minRecoilRotationAmountHipfireX;
            currentMaxRotationRecoilX = maxRecoilRotationAmountHipfireX;
            currentMinRotationRecoilY = minRecoilRotationAmountHipfireY;
            currentMaxRotationRecoilY = maxRecoilRotationAmountHipfireY;
            currentMinRotationRecoilZ = minRecoilRotationAmountHipfireZ;
            currentMaxRotationRecoilZ = maxRecoilRotationAmountHipfireZ;
        }
    }

	void OnEnable ()
	{
		// Runs before the subscriptions so the ranges are set before any fired event can reach
		// AddRecoil.
		HandleOnAiming();

        PlayerEventHandler.onPlayerWeaponFired += AddRecoil;
        PlayerEventHandler.onPlayerAiming += HandleOnAiming;
	}

	void OnDisable ()
	{
		HandleOnAiming();

        // The events are static, so the handlers stay attached until they are removed here. A
        // disabled weapon therefore stops reacting.
        PlayerEventHandler.onPlayerWeaponFired -= AddRecoil;
        PlayerEventHandler.onPlayerAiming -= HandleOnAiming;
    }
}
