// Stand-in for the Standard Assets pieces that the game's scripts use: the character motor, which
// moves its CharacterController, and four image effects that the scripts only switch on and off.
using UnityEngine;

public class CharacterMotorMovement
{
	public float maxForwardSpeed = 10, maxSidewaysSpeed = 10;
}

[RequireComponent (typeof(CharacterController))]
public class CharacterMotor : MonoBehaviour
{
	public bool canControl = true;
	public Vector3 inputMoveDirection = Vector3.zero;
	public bool inputJump = false;
	public CharacterMotorMovement movement = new CharacterMotorMovement ();

	// Moves along inputMoveDirection, forward at up to maxForwardSpeed and sideways at up to
	// maxSidewaysSpeed, on the level ground (the motor's own tilt does not lift it).
	void Update ()
	{
		if (!canControl)
			return;
		Vector3 local = transform.InverseTransformDirection (inputMoveDirection);
		if (local.magnitude > 1)
			local = local.normalized;
		local = new Vector3 (local.x * movement.maxSidewaysSpeed, local.y, local.z * movement.maxForwardSpeed);
		Vector3 velocity = transform.TransformDirection (local);
		velocity = new Vector3 (velocity.x, 0, velocity.z).normalized * velocity.magnitude;
		GetComponent<CharacterController> ().Move (velocity * Time.deltaTime);
	}

	public bool IsGrounded ()
	{
		return GetComponent<CharacterController> ().isGrounded;
	}
}

public class BloomAndLensFlares : MonoBehaviour
{
}

public class ContrastEnhance : MonoBehaviour
{
}

public class AntialiasingAsPostEffect : MonoBehaviour
{
}

public class SSAOEffect : MonoBehaviour
{
}
