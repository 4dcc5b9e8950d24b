/*
 * Once Matinees.IsDone turns true, activates every direct child of this object, once only.
 */
using UnityEngine;

public class ActivarObjecto : MonoBehaviour
{
	private bool play = true;

	void Start(){}
	
	void Update(){
		if (play){
			if (Matinees.IsDone){
				play = false;
				foreach (Transform t in transform) t.gameObject.SetActive (true);
			}
		}
	}
}
