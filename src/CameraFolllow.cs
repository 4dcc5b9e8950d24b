using UnityEngine;
using EllaTia;

public class CameraFolllow : MonoBehaviour {
	
	public Transform target;//Quien recibe el target
	public Transform point;//Quien define el sistema de coordenada a aplicar // punto de enfoque
	public float distance = 1.0f;//Distancia del points
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// LateUpdate runs after movement, so the camera uses final positions for the frame.
	/// </summary>
	void LateUpdate() {
		if (!target)
			return;

		if(Game.Paused) return;

		Vector3 dir = point.transform.position - target.transform.position;
		// Sits distance units past point, on the side away from target, and copies point's
		// rotation.
		transform.position = point.transform.position + dir.normalized * distance;
		transform.rotation = point.transform.rotation;
	}
}
