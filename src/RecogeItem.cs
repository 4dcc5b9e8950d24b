/*
 * Collects an item on player contact. It plays a sound, turns off the trigger, unpauses the game,
 * shows an optional Puntuacion and, 0.2 seconds later, runs an optional EliminarObj.
 */
using UnityEngine;
using System.Collections;

public class RecogeItem : MonoBehaviour {

	private void Start () {
	}

	private void Update () {
	}

	public void Show(){
		StartCoroutine (IWait ());
	}
	
	private void OnTriggerEnter(Collider other){
		if (EllaTia.Game.Paused) {return;}
		if(other.tag=="Player"){
			EllaTia.Game.Sound2D(EllaTia.Game.SndSlideIn,1.2f,1.0f);
			// The slide-in sound plays here and again at the start of IWait.
			StartCoroutine (IWait ());
		}
	}

	private IEnumerator IWait () {
		EllaTia.Game.Sound2D(EllaTia.Game.SndSlideIn,1.0f,1.0f);
		collider.enabled = false;
		EllaTia.Game.Paused=false;
		Puntuacion puntuacion = GetComponent<Puntuacion>();
		if(puntuacion){puntuacion.Show ();}
		yield return new WaitForSeconds(0.2f);
		EliminarObj eliminarObj = GetComponent<EliminarObj>();
		if(eliminarObj){eliminarObj.Apply();}
	}
}
