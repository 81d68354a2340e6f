/*
 * A first-person controller built on a CharacterController. Update turns mouse input into camera
 * yaw and pitch, and turns axis input into a horizontal velocity aligned with the yaw. It also
 * updates vertical speed for gravity, the jump and one air jump. FixedUpdate then moves the
 * controller by the result.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
	Vector2 movementInputXY;
	float playerYVelocity;
	bool onDoubleJump;
	public float lookSensitivityX = 1;
	public float lookSensitivityY = 1;
	public float movementSpeed = 12;
	public float shiftSpeedMultiplier = 0.5f;
	public float fallSpeed = 80;
	public float maxFallSpeed = 512;
	public float jumpForce = 20;
	public float doubleJumpForce = 20;
	public bool doubleJump = true;

	// rotation
	Vector2 camRot;

	// references
	Camera cam;
	CharacterController cc;
	/// <summary>
	/// Holds only the camera's yaw, so looking up or down doesn't tilt the movement.
	/// </summary>
	Transform compass;

	void Start () {
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
		cc = GetComponent<CharacterController> ();

		cam = GetComponentInChildren<Camera> ();

		// compass
		compass = new GameObject ().transform;
		compass.name = "compass";
		compass.transform.parent = transform;
		compass.transform.position = cam.transform.position;
	}

	void Update () {
		// camera orientation
		camRot.x += Input.GetAxis ("Mouse X") * lookSensitivityX;
		camRot.y += Input.GetAxis ("Mouse Y") * lookSensitivityY;

		// restrictions
		camRot.y = Mathf.Clamp(camRot.y, -80, 80);

		// set camera rotation based on restrictions
		cam.transform.rotation = Quaternion.Euler (-camRot.y, camRot.x, 0);

		// direction finding
		compass.rotation = Quaternion.Euler (0, camRot.x, 0);

		// movement
		movementInputXY = new Vector2 (Input.GetAxis ("Horizontal"), Input.GetAxis ("Vertical"));
		// Clamping keeps diagonal input no faster than straight input: (1,1) becomes about
		// (0.71,0.71) before it is scaled by movementSpeed.
		movementInputXY = Vector2.ClampMagnitude (movementInputXY, 1);
		movementInputXY *= movementSpeed;

		// shift speed
		if (Input.GetKey (KeyCode.LeftShift)) {
			movementInputXY *= shiftSpeedMultiplier;
		}

		// set move direction based on compass
		var transformedWithCompass = compass.transform.TransformDirection (new Vector3 (movementInputXY.x, 0, movementInputXY.y));
		movementInputXY.x = transformedWithCompass.x;
		movementInputXY.y = transformedWithCompass.z;

		if (!cc.isGrounded) {
			playerYVelocity -= fallSpeed * Time.deltaTime;

			if (playerYVelocity < -maxFallSpeed) playerYVelocity = -maxFallSpeed;
		} else {
			// On the ground, a speed of -10 keeps the controller pressed to the floor; Space
			// launches with jumpForce and arms the air jump.
			if (playerYVelocity <= 0) playerYVelocity = -10;

			if (Input.GetKeyDown (KeyCode.Space)) {
				playerYVelocity = jumpForce;

				onDoubleJump = true;
			}
		}

		// double jump
		if (!cc.isGrounded) {
			// The armed air jump works once per jump; hitting a ceiling turns upward speed into -1
			// and disarms it.
			if (Input.GetKeyDown (KeyCode.Space) && doubleJump && onDoubleJump) {
				onDoubleJump = false;

				playerYVelocity = doubleJumpForce;
			}

			// hit head on obstacle
			if ((cc.collisionFlags & CollisionFlags.Above) != 0) {
				if (playerYVelocity > 0) playerYVelocity = -1;

				onDoubleJump = false;
			}
		}
	}

	void FixedUpdate () {
		// Time.deltaTime inside FixedUpdate gives the fixed step, so the velocities here are per
		// second.
		cc.Move (new Vector3 (movementInputXY.x, playerYVelocity, movementInputXY.y) * Time.deltaTime);
	}
}
