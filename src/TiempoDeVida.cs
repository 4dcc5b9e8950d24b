/*
 * Destroys its GameObject two seconds after it starts.
 */
using UnityEngine;

public class TiempoDeVida : MonoBehaviour {
	
	private void Start () {
		Destroy(gameObject,2.0f);
	}
	
	private void Update () {
	}
}
