/*
 * Makes a light pickup pulse in brightness and size and spin until the player touches it. On touch
 * it fades the light toward zero and, when destroy is set, removes the object half a second later.
 */
using UnityEngine;

public class LightInfo : MonoBehaviour {

	private bool play = false;
	private float wt = 0.0f;


	public bool canRotate = true;
	public bool destroy = true;

	private void Start () {
	}

	private void Update () {
		if (play) {
			light.intensity=Mathf.Lerp(light.intensity,0.0f,5.0f * Time.deltaTime);
		} else {
			if(canRotate){
				// The phase step is per frame, not per second, so one sine cycle takes about 67
				// frames at any frame rate.
				wt+=0.09424778f;
				light.intensity+=0.02f*Mathf.Sin(wt);
				transform.localScale+=0.008f*Vector3.one*Mathf.Sin(wt);
				transform.Rotate(Vector3.up,50.0f * Time.deltaTime);
			}
		}
	}

	private void OnTriggerEnter(Collider other){
		if (EllaTia.Game.Paused) {return;}
		if(other.tag=="Player"){
			// Turning the collider off means the pickup reacts to the player only once.
			collider.enabled=false;
			play=true;
			if(destroy){Destroy(gameObject,0.5f);}
		}
	}
}
