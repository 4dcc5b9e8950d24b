/*
 * Moves a CharacterController from on-screen pad input. onTouch and onUntouch set direction, run
 * and jump flags, and each Update turns them into smoothed, camera-relative motion plus gravity
 * and jumping, then feeds the Animator. Directions are measured against Camera.main, so a main
 * camera must exist.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	public float speed = 3.0f;
    public float jumpSpeed = 8.0f;
    public float gravity = 20.0f;
	public float smoothSpeed = 10f;
	public float smoothDirection = 10f;
	public Animator animator;
	
	private float verticalSpeed;
	private float moveSpeed;
	private bool canJump = true;
	private bool grounded;
	private bool jumping;
	private Vector3 moveDirection = Vector3.zero;
	private float targetAngle;


	bool up;
	bool down;
	bool left;
	bool right;
	bool run;
	bool jump;
	float currentSpeed;

    void Start ()
    {
		currentSpeed = speed;
		// Starting from the facing direction keeps moveDirection non-zero, which
		// Quaternion.LookRotation needs before any input arrives.
		moveDirection = transform.TransformDirection (Vector3.forward);
    }

    void Update() {
		UpdateSmoothedMovementDirection ();

		bool b = jump;
		if (grounded){
			// Zeroing here and subtracting gravity below leaves a small downward move each
			// grounded frame (20 × 1/60 ≈ 0.33 units/s at 60 fps), which keeps CollidedBelow set.
			verticalSpeed = 0f;
			
			if (canJump == true){
				// jump stays true while its pad is held, so the character jumps again on each
				// landing.
				if (b){
					verticalSpeed = jumpSpeed;
					
					jumping = true;
				}
			}
		}
		
		//animation
		animator.SetBool ("Jump", b);

		verticalSpeed -= gravity * Time.deltaTime;
		Vector3 velocity = moveDirection * moveSpeed + new Vector3(0, verticalSpeed, 0);
		velocity *= Time.deltaTime;

		CharacterController cc = GetComponent<CharacterController> ();
		CollisionFlags flags = cc.Move (velocity);
		grounded = (flags & CollisionFlags.CollidedBelow) != 0;

		//animation
		if (!b) animator.SetFloat ("Speed", cc.velocity.magnitude);
		animator.SetBool ("Run", run);

		transform.rotation = Quaternion.LookRotation (moveDirection);

		if (grounded && jumping){
			jumping = false;
		}
    }

	void UpdateSmoothedMovementDirection() 
	{		
		Transform cameraTransform = Camera.main.transform;
		Vector3 forward = cameraTransform.TransformDirection(Vector3.forward);
		forward.y = 0;
		forward = forward.normalized;
		// Turns the flat forward 90° clockwise: forward (0,0,1) gives right (1,0,0).
		Vector3 right = new Vector3(forward.z, 0, -forward.x);
		
		Vector3 targetDirection = Vector3.zero;
		
		float h = 0f;
		float v = 0f;
		if (up) v = 1f;
		// Later checks win: up with down gives -1, left with right gives 1.
		if (down) v = -1f;
		if (left) h = -1f;
		if (this.right) h = 1f;

		targetDirection = h * right + v * forward;

		if (targetDirection != Vector3.zero) 
		{			
			moveDirection = Vector3.Lerp (moveDirection, targetDirection, smoothDirection * Time.deltaTime);
			
			// moveDirection changes only with input, so the character keeps its last heading when
			// the pads are released.
			moveDirection = moveDirection.normalized;
		}

		float t = smoothSpeed * Time.deltaTime;

		if (grounded == false){
			// In the air, speed changes at half the rate.
			t *= 0.5f;
		}
		
		moveSpeed = Mathf.Lerp (moveSpeed, targetDirection.magnitude * currentSpeed, t);
	}

	public void onTouch (int pad){
		switch (pad){
			case 0: up = true; break;
			case 1: down = true; break;
			case 2: left = true; break;
			case 3: right = true; break;
			// run only drives the Run animator bool; currentSpeed stays at speed.
			case 4: run = true; break;
			case 5: jump = true; break;
		}
	}
	
	public void onUntouch (int pad){
		switch (pad){
			case 0: up = false; break;
			case 1: down = false; break;
			case 2: left = false; break;
			case 3: right = false; break;
			case 4: run = false; break;
			case 5: jump = false; break;
		}
	}
}
