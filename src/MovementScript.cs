using UnityEngine;

[RequireComponent(typeof (CharacterController))]
public class MovementScript : MonoBehaviour {
	
	bool useGamepad;
	
	/// <summary>
	/// Base speeds; the PowerUp pair replaces them while the double-speed boost lasts.
	/// </summary>
	public float notAimingMovementSpeed = 5f;
	public float notAimingMovementSpeedPowerUp = 8f;
	public float aimingMovementSpeedPowerUp = 5f;
	public float aimingMovementSpeed = 3f;
	float _notAimingSpeed; // the speed the player will move while not aiming
	float _aimingSpeed; // the speed the player will move while aiming
	float movementSpeed; // the speed that will be used in this class
	
	public float gravityMultiplier = 1;

	private CNAbstractController MovementJoystick;
	CharacterController characterController;
	Transform mainCameraTransform;
	
 	protected bool dead;

 	void OnEnable () {
		PlayerEventHandler.onPlayerAiming += UpdateMoveSpeed;
		PlayerEventHandler.onPlayerDeath += PlayerDeath;
		PlayerEventHandler.onPlayerPoweredUp += PoweredUp;
	}
	
	void OnDisable () {
		PlayerEventHandler.onPlayerAiming -= UpdateMoveSpeed;
		PlayerEventHandler.onPlayerDeath -= PlayerDeath;
		PlayerEventHandler.onPlayerPoweredUp -= PoweredUp;
	}
	/// <summary>
	/// Listens for the power up event
	/// </summary>
	/// <param name="powerUp">Type of power up</param> 
	void PoweredUp (int powerUp) {
		if (powerUp == List.PUDoubleSpeed) {
			StartCoroutine(DoubleSpeed());
		}
	}
	/// <summary>
	/// this method runs when power is picked up
	/// </summary>
	/// <returns>raised speed, for List.doubleSpeedTime</returns>
	System.Collections.IEnumerator DoubleSpeed () {
		_notAimingSpeed = notAimingMovementSpeedPowerUp;
		_aimingSpeed = aimingMovementSpeedPowerUp;
		UpdateMoveSpeed();
		// Aiming toggles during the wait pick boosted speeds, since UpdateMoveSpeed reads the
		// underscored fields.
		yield return new WaitForSeconds(List.doubleSpeedTime);
		_notAimingSpeed = notAimingMovementSpeed;
		_aimingSpeed = aimingMovementSpeed;
		UpdateMoveSpeed();
		GlobalVariables.powerUpsActive[List.PUDoubleSpeed] = false;
	}

	/// <summary>
	/// Called when the player dies, writes to dead
	/// </summary>
	void PlayerDeath () {
		dead = true;
	}
	
	void UpdateMoveSpeed () {
		if (GlobalVariables.aiming) {
			movementSpeed = _aimingSpeed;
		}
		else {
			movementSpeed = _notAimingSpeed;
		}
	}
	
	// Use this for initialization
	void Start () {
		// These must be set before UpdateMoveSpeed, or movementSpeed stays zero until the first
		// aiming event.
		_notAimingSpeed = notAimingMovementSpeed;
		_aimingSpeed = aimingMovementSpeed;
		UpdateMoveSpeed();
		
		// initialize touchpad
		GameObject joystickObject = GameObject.FindGameObjectWithTag("Joystick");
		if (joystickObject != null) MovementJoystick = joystickObject.GetComponent<CNJoystick>();
		
		if(MovementJoystick == null){
			Debug.LogWarning("No touchpad/joystick found!");
		}
		
		characterController = GetComponent<CharacterController>();
		mainCameraTransform = Camera.main.GetComponent<Transform>();
		
		useGamepad = SecPlayerPrefs.SecurePlayerPrefs.GetBool("UseGamepad");
	}
	
	// Update is called once per frame
	void Update () {
		
		float h;
		float v;
		
		float h_joy = 0;
		float v_joy = 0;
		if (MovementJoystick != null) {
			h_joy = MovementJoystick.GetAxis("Horizontal");
			v_joy = MovementJoystick.GetAxis("Vertical");
		}
		float h_vClassic = Input.GetAxis ("Horizontal");
		float v_vClassic = Input.GetAxis ("Vertical");
		
		if (useGamepad) {
			// With a gamepad, an open store skips the whole frame, including gravity and
			// publishing the position.
			if (GlobalVariables.storeOpen) { return; }
			h = h_vClassic;
			v = v_vClassic;
		}
		else {
			h = h_joy;
			v = v_joy;
		}
		
		// Runs as a separate Move before walking; each frame drops 9.81 * deltaTime *
		// gravityMultiplier, about 0.16 units at 60 fps, and nothing accumulates.
		Gravity();
		
		Vector3 movement = new Vector3(h, 0, v);

		// limits the player from moving faster diagonally
		movement = Vector3.ClampMagnitude(movement, 1);
		
		// Zero length rather than an early return, so gravity and position publishing continue
		// after death.
		if (dead) {movement = Vector3.ClampMagnitude(movement, 0);} // freezes player in place

		CommonMovementMethod(movement);

		// updates the player pos to the global
		GlobalVariables.playerPos=transform.position;
	}

	/// <summary>
	/// Common movement method to be used by aiming and not aiming players
	/// </summary>
	/// <param name="movement">Movement.</param>
	void CommonMovementMethod(Vector3 movement) {
		movement = mainCameraTransform.TransformDirection(movement);
		// Dropping the vertical part shortens the step when the camera is pitched, e.g. forward
		// input at 30 degrees pitch moves at about 0.87 of full speed.
		movement = new Vector3(movement.x, 0, movement.z);
		characterController.Move(movement * movementSpeed * Time.deltaTime);
		UpdateGlobalPos();
	}
	
	/// <summary>
	/// applies gravity to the player
	/// </summary>
	void Gravity () {
		// acceleartes gravity
		float gravity = (-9.81f * Time.deltaTime) * gravityMultiplier;
		
		// removes downward velocity when touching the ground so it feels more natural to walk around without hopping
		if (characterController.isGrounded) { gravity = 0; }
		
		// applies gravity to the character controller
		characterController.Move(new Vector3(0, gravity, 0));
	}

	void UpdateGlobalPos () {
		GlobalVariables.playerPos=transform.position;
	}
}
