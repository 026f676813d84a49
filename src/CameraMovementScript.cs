using UnityEngine;

public class CameraMovementScript : MonoBehaviour {
	
	CNAbstractController RotateTouchpad;
	bool useGamepad;
	[SerializeField]float rotationSpeedHipfire = 10f;
	[SerializeField]float rotationSpeedAiming = 5f;
	float rotationSpeed;

    Transform _transformCache;
    Transform _parentTransformCache;
	float rotationY; // current pitch, clamped between minRotationX and maxRotationX
	[SerializeField]float minRotationX;
	[SerializeField]float maxRotationX;
	
	// Use this for initialization
	void Start () {
		GameObject touchpadObject = GameObject.FindGameObjectWithTag("Touchpad");
		if (touchpadObject != null) RotateTouchpad = touchpadObject.GetComponent<CNTouchpad>();
		
		if(RotateTouchpad == null){
			Debug.LogWarning("No touchpad/joystick found!");
		}
		
        _transformCache = GetComponent<Transform>();
        _parentTransformCache = _transformCache.parent;
		
		// Saved sensitivity is divided by 3, so a stored 15 turns 5 degrees per unit of axis input
		// per frame.
		rotationSpeedHipfire = SecPlayerPrefs.SecurePlayerPrefs.GetFloat("PlayerSens") / 3f;
		rotationSpeedAiming = SecPlayerPrefs.SecurePlayerPrefs.GetFloat("PlayerSensAiming") / 3f;

		rotationSpeed = rotationSpeedHipfire;

		useGamepad = SecPlayerPrefs.SecurePlayerPrefs.GetBool("UseGamepad");
	}

	bool dead;
	void PlayerDeath () {
		dead = true;
	}	
	// Update is called once per frame
	void Update () {

		// Published before the death check, so the camera position stays current after death.
		GlobalVariables.mainCamPos = _transformCache.position;

		if (dead) { return; }

		if (RotateTouchpad != null || useGamepad) {
			// The touchpad drives rotation unless the gamepad option is set; the mouse or gamepad
			// needs no touchpad.
			if (!useGamepad) {
				// rotates the camera by velocity			
				float playerEulerAnglesY = _parentTransformCache.localEulerAngles.y + (RotateTouchpad.GetAxis("Horizontal") * rotationSpeed); // get the heading
				rotationY += RotateTouchpad.GetAxis("Vertical") * rotationSpeed; // get the pitch
				rotationY = Mathf.Clamp(rotationY, minRotationX, maxRotationX); // clamp it to the max viewing angles					
				// Pitch is negated because a positive X Euler angle tilts the view down.
				_parentTransformCache.localEulerAngles = new Vector3(-rotationY, playerEulerAnglesY, 0);
			}
			else if (!GlobalVariables.storeOpen && !GlobalVariables.gamePaused) {
				// rotates the camera by velocity			
				float playerEulerAnglesY = _parentTransformCache.localEulerAngles.y + (Input.GetAxis ("Mouse X") * rotationSpeed); // get the heading
				rotationY += Input.GetAxis("Mouse Y") * rotationSpeed; // get the pitch
				rotationY = Mathf.Clamp(rotationY, minRotationX, maxRotationX); // clamp it to the max viewing angles					
				_parentTransformCache.localEulerAngles = new Vector3(-rotationY, playerEulerAnglesY, 0);
			}
		}
	}
	
	void OnEnable () {
		PlayerEventHandler.onPlayerAiming += HandleonAiming;
		PlayerEventHandler.onPlayerDeath += PlayerDeath;
	}
	
	void OnDisable () {
		PlayerEventHandler.onPlayerAiming -= HandleonAiming;
		PlayerEventHandler.onPlayerDeath -= PlayerDeath;
	}
	
	/// <summary>
	/// Reads the shared aiming flag, not an event argument; the new speed applies from the next
	/// Update.
	/// </summary>
	void HandleonAiming () {
		if (GlobalVariables.aiming) {
			rotationSpeed = rotationSpeedAiming;
		}
		else {
			rotationSpeed = rotationSpeedHipfire;
		}
	}
}
