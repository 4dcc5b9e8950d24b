/*
 * Adds 100 to HUDPuntaje and shows generarImagen, then hides it again 0.8 seconds later.
 */
using UnityEngine;
using System.Collections;

public class Puntuacion : MonoBehaviour {
	public GenerarImagen generarImagen;

	private void Start () {
	}
	
	private void Update () {	
	}

	public void Show(){
		HUDPuntaje.Add (100);
		generarImagen.Apply ();
		StartCoroutine (IWait ());
	}

	private IEnumerator IWait () {
		yield return new WaitForSeconds(0.8f);
		generarImagen.Hide();
	}
}
