/*
 * After Play, moves and turns the camera from begin to end over time seconds, until Stop.
 */
using UnityEngine;

public class CameraMatinee : MonoBehaviour {
	public Transform begin;
	public Transform end;
	public float time = 1;
	private bool init;
	private float dtime;

	void Start ()
	{

	}

	void Update ()
	{
		if (init){
			// t grows past 1, but Lerp and Slerp clamp it, so the camera rests at end; with time =
			// 2 it is halfway after one second.
			float t = (Time.time - dtime) / time;
			transform.position = Vector3.Lerp (begin.position, end.position, t);
			transform.rotation = Quaternion.Slerp (begin.rotation, end.rotation, t);
		}
	}

	public void Play (){
		transform.position = begin.position;
		transform.rotation = begin.rotation;
		dtime = Time.time;
		init = true;
	}

	public void Stop (){
		init = false;
	}
}
