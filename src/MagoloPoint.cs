using UnityEngine;

public class MagoloPoint : MonoBehaviour {
	public Transform target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Copies only position, each frame; the target must be assigned or this throws.
		transform.position = target.position;	
	}
}
