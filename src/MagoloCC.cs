/*
 * Moves a character with a CharacterController relative to the main camera. Each unpaused frame,
 * UpdateSmoothedMovementDirection turns the input axes into a flattened camera-relative direction
 * and eases moveDirection and moveSpeed toward it. Update then adds jump and gravity, moves, faces
 * moveDirection, and sends DidJump and DidLand messages. While Game.Paused is set, the animator is
 * only set to idle.
 */
using UnityEngine;
using EllaTia;

[RequireComponent(typeof(CharacterController))]

public class MagoloCC : MonoBehaviour {

	public float speed = 3.0f;
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	
	public float smoothSpeed = 10.0f;
	public float smoothDirection = 10.0f;
	bool canJump = true;
	float verticalSpeed;
	float moveSpeed;
	bool grounded = false;
	bool jumping;
	float targetAngle;
	
	Vector3 moveDirection = Vector3.zero;
	
	float accel = 1.0f;

	Animator animator;




	void Start() 
	{
		animator = GetComponent<Animator>();
		moveDirection = transform.TransformDirection(Vector3.forward);
	}

		

	void UpdateSmoothedMovementDirection ()
	{
		Transform cameraTransform = Camera.main.transform;
		Vector3 forward = cameraTransform.TransformDirection (Vector3.forward);
		forward.y = 0;
		forward = forward.normalized;
		
		// This is forward rotated 90 degrees about y: forward (0,0,1) gives right (1,0,0).
		Vector3 right = new Vector3(forward.z, 0, -forward.x);

		Vector3 targetDirection = Input.GetAxis("Horizontal") * right + Input.GetAxis("Vertical") * forward;
		
		// Grounded controls
		if (targetDirection != Vector3.zero) 
		{
			// Smooth the speed based on the current target direction
			moveDirection = Vector3.Lerp (moveDirection, targetDirection, smoothDirection * Time.deltaTime);
			
			// Normalize the movement direction
			moveDirection = moveDirection.normalized;
			
			if(Input.GetKey(KeyCode.X))
			{
				animator.SetBool("Run",true);
				// Holding X runs: with speed 3 the target speed becomes 5.4.
				accel = 1.8f;
			}
			else
			{
				accel = 1.0f;
				animator.SetBool("Run",false);
			}

			animator.SetFloat("Speed",targetDirection.magnitude);
		}
		float curSmooth = smoothSpeed * Time.deltaTime;
		
		// Go in the Air Deceleration. 
		if (!grounded)
			curSmooth *= 0.5f;

		// With no input the target is 0, so speed decays while moveDirection keeps its last value;
		// in the air it eases half as fast.
		moveSpeed = Mathf.Lerp(moveSpeed, targetDirection.magnitude*accel*speed, curSmooth);
	}
	
	void Update()
	{
		if(Game.Paused) 
		{
			Idle();
			return;
		}

		UpdateSmoothedMovementDirection();
		
		if (grounded)
		{
			// Gravity still applies on grounded frames, so the controller keeps pressing down and
			// CollidedBelow stays set.
			verticalSpeed = 0;
			if (canJump && Input.GetButton("Jump"))
			{
				verticalSpeed = jumpSpeed;
				jumping = true;
				SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
			}
		}
		verticalSpeed -= gravity * Time.deltaTime;
		
		Vector3 velocity = moveDirection * moveSpeed + new Vector3(0, verticalSpeed, 0);
		velocity *= Time.deltaTime;
			
		CharacterController cc = GetComponent<CharacterController>();
		CollisionFlags flags = cc.Move(velocity);

		// This comes from the current Move, so jumping and smoothing use it on the next frame.
		grounded = (flags & CollisionFlags.CollidedBelow) != 0;

		transform.rotation = Quaternion.LookRotation(moveDirection);
		
		if(grounded && jumping)
		{	
			jumping = false;
			SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void Idle()
	{
		animator.SetBool("Run",false);
		animator.SetFloat("Speed",0);
	}

	public float GetSpeed()
	{
		return moveSpeed;
	}

	public bool IsJumping() 
	{
		return jumping;
	}
	
	public Vector3 GetDirection() 
	{
		return moveDirection;
	}
}
