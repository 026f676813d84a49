using UnityEngine;

public class CameraRecoil : MonoBehaviour 
{

	private Transform weaponCam;

    private float originalRotationX;
    private float originalRotationY;
    private float originalRotationZ;

	private float currentMinCameraRecoilAmountX;
	private float currentMaxCameraRecoilAmountX;
	private float currentMinCameraRecoilAmountY;
	private float currentMaxCameraRecoilAmountY;
	private float currentMinCameraRecoilAmountZ;
	private float currentMaxCameraRecoilAmountZ;

    [SerializeField]
    [Header("X = UP/DOWN; Y = RIGHT/LEFT; Z = SIDEWAYS")]
	[Header("Recoil Variables for Recoil Level ONE")]
	// Amount of recoil for camera UP.
	private float minRecoilAmountXOne = 1f;
	// Amount of recoil for camera UP.
	[SerializeField] private float maxRecoilAmountXOne = 2.5f;
	// Amount of recoil for camera LEFT AND RIGHT.
	[SerializeField] private float minRecoilAmountYOne = -1f;
	[SerializeField] private float maxRecoilAmountYOne = 0.5f;
	// Amount of recoil for camera SIDE.
    [SerializeField] private float minRecoilAmountZOne;
	[SerializeField] private float maxRecoilAmountZOne;
	[Header("Recoil Variables for Recoil Level TWO")]
	// Amount of recoil for camera UP.
	[SerializeField] private float minRecoilAmountXTwo = 2f;
	// Amount of recoil for camera UP.
	[SerializeField] private float maxRecoilAmountXTwo = 3.5f;
	// Amount of recoil for camera LEFT AND RIGHT.
	[SerializeField] private float minRecoilAmountYTwo = -1.5f;
	[SerializeField] private float maxRecoilAmountYTwo = 1f;
	// Amount of recoil for camera SIDE.
	[SerializeField] private float minRecoilAmountZTwo;
	[SerializeField] private float maxRecoilAmountZTwo;
	[Header("Recoil Variables for Recoil Level THREE")]
	// Amount of recoil for camera UP.
	[SerializeField] private float minRecoilAmountXThree = 3f;
	// Amount of recoil for camera UP.
	[SerializeField] private float maxRecoilAmountXThree = 4f;
	// Amount of recoil for camera LEFT AND RIGHT.
	[SerializeField] private float minRecoilAmountYThree = -2f;
	[SerializeField] private float maxRecoilAmountYThree = 2f;
	// Amount of recoil for camera SIDE.
	[SerializeField] private float minRecoilAmountZThree;
	[SerializeField] private float maxRecoilAmountZThree;
    [Header("Recoil Variables for PLAYER DAMAGE")]
    // Amount of recoil for camera UP.
    [SerializeField] private float minRecoilAmountXDmg = 3f;
    // Amount of recoil for camera UP.
    [SerializeField] private float maxRecoilAmountXDmg = 4f;
    // Amount of recoil for camera LEFT AND RIGHT.
    [SerializeField] private float minRecoilAmountYDmg = -2f;
    [SerializeField] private float maxRecoilAmountYDmg = 2f;
    // Amount of recoil for camera SIDE.
    [SerializeField] private float minRecoilAmountZDmg;
    [SerializeField] private float maxRecoilAmountZDmg;
    // How fast the camera should return to its original position.
    [Header("How fast the recoil should recover")]
	[SerializeField] private float recoilRotationRecoverTime = 7.0f;


    void Start()
    {
        weaponCam = transform;
        originalRotationX = weaponCam.localEulerAngles.x;
        originalRotationY = weaponCam.localEulerAngles.y;
        originalRotationZ = weaponCam.localEulerAngles.z;
    }

	void WeaponEnabled()
	{
		switch (GlobalVariables.weaponRecoilLevel)
		{
		case 1:
			currentMinCameraRecoilAmountX = minRecoilAmountXOne;
			currentMaxCameraRecoilAmountX = maxRecoilAmountXOne;
			currentMinCameraRecoilAmountY = minRecoilAmountYOne;
			currentMaxCameraRecoilAmountY = maxRecoilAmountYOne;
			currentMinCameraRecoilAmountZ = minRecoilAmountZOne;
			currentMaxCameraRecoilAmountZ = maxRecoilAmountZOne;
			break;
		case 2:
			currentMinCameraRecoilAmountX = minRecoilAmountXTwo;
			currentMaxCameraRecoilAmountX = maxRecoilAmountXTwo;
			currentMinCameraRecoilAmountY = minRecoilAmountYTwo;
			currentMaxCameraRecoilAmountY = maxRecoilAmountYTwo;
			currentMinCameraRecoilAmountZ = minRecoilAmountZTwo;
			currentMaxCameraRecoilAmountZ = maxRecoilAmountZTwo;
			break;
		case 3:
			currentMinCameraRecoilAmountX = minRecoilAmountXThree;
			currentMaxCameraRecoilAmountX = maxRecoilAmountXThree;
			currentMinCameraRecoilAmountY = minRecoilAmountYThree;
			currentMaxCameraRecoilAmountY = maxRecoilAmountYThree;
			currentMinCameraRecoilAmountZ = minRecoilAmountZThree;
			currentMaxCameraRecoilAmountZ = maxRecoilAmountZThree;
			break;
		default:
			currentMinCameraRecoilAmountX = minRecoilAmountXOne;
			currentMaxCameraRecoilAmountX = maxRecoilAmountXOne;
			currentMinCameraRecoilAmountY = minRecoilAmountYOne;
			currentMaxCameraRecoilAmountY = maxRecoilAmountYOne;
			currentMinCameraRecoilAmountZ = minRecoilAmountZOne;
			currentMaxCameraRecoilAmountZ = maxRecoilAmountZOne;
			break;
		}

    }

    void Update()
    {
        // Return from the recoil rotation.
        weaponCam.localRotation = Quaternion.Slerp(weaponCam.localRotation, Quaternion.Euler(originalRotationX, originalRotationY, originalRotationZ), Time.deltaTime * recoilRotationRecoverTime);
    }



    //Weapon fired

    void AddRecoil()
    {
        // This adds to camera a new rotation every time the player fires the gun, from a range of different rotation. 
        weaponCam.localRotation = Quaternion.Euler(originalRotationX + UnityEngine.Random.Range(currentMinCameraRecoilAmountX, currentMaxCameraRecoilAmountX), originalRotationY + UnityEngine.Random.Range(currentMinCameraRecoilAmountY, currentMaxCameraRecoilAmountY), originalRotationZ + UnityEngine.Random.Range(currentMinCameraRecoilAmountZ, currentMaxCameraRecoilAmountZ));
    }

    void PlayerDamage(float dmg)
    {
        if (GlobalVariables.dead) return;

        weaponCam.localRotation = Quaternion.Euler(originalRotationX + UnityEngine.Random.Range(minRecoilAmountXDmg, maxRecoilAmountXDmg), originalRotationY + UnityEngine.Random.Range(minRecoilAmountYDmg, maxRecoilAmountYDmg), originalRotationZ + UnityEngine.Random.Range(minRecoilAmountZDmg, maxRecoilAmountZDmg));
    }

    private void OnEnable()
    {
        PlayerEventHandler.onPlayerWeaponFired += AddRecoil;
		PlayerEventHandler.onPlayerWeaponEnabled += WeaponEnabled;
        PlayerEventHandler.onPlayerTakeDamage += PlayerDamage;
    }

    private void OnDisable()
    {
        PlayerEventHandler.onPlayerWeaponFired -= AddRecoil;
		PlayerEventHandler.onPlayerWeaponEnabled -= WeaponEnabled;
        PlayerEventHandler.onPlayerTakeDamage -= PlayerDamage;
    }

}
