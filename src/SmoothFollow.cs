/*
 * Third-person follow camera: in LateUpdate, after the target has moved in Update, it eases its
 * yaw and height toward the target's, sets itself distance behind the target at that yaw, and
 * looks at it. The static Pause and Play switch every instance at once, and Game.Paused also
 * freezes it.
 */
using UnityEngine;
using EllaTia;

public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public Vector3 offsetRotation;
	static bool _pauseCamera = false;
	
	void Start ()
	{
		target = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	void LateUpdate ()
	{
		if (!target) return;
		if (_pauseCamera == true) return;
		if (Game.Paused == true) return;

		float wantedRotationAngle = target.eulerAngles.y + offsetRotation.y;
		float wantedHeight = target.position.y + height;
	
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
	
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		// Yaw and height are eased by frame-scaled factors: rotationDamping 3 at 60 fps gives
		// 0.05, closing about 5% of the gap per frame; LerpAngle takes the short way round 360°.
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
	
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
	
		transform.position = target.position;
		// Backing off along the eased yaw rather than the target's lets the camera swing round
		// smoothly.
		transform.position -= currentRotation * Vector3.forward * distance;
	
		Vector3 position = transform.position;
		transform.position = new Vector3 (position.x, currentHeight, position.z);
	
		transform.LookAt (target);
	}

	public static void Play (){
		_pauseCamera = false;
	}

	public static void Pause (){
		_pauseCamera = true;
	}
}
