/*
 * Blocks a bridge crossing. On entry it pauses the game and shows prohibidoPasar until C is held,
 * the screen is touched, or hasExit is set. It restores the HUD on an answer, dismisses the images
 * and unpauses. Once Matinees.IsDone is raised, Update turns this trigger off and destroys the
 * paso object, which opens the way.
 */
using UnityEngine;
using System.Collections;

public class ProhibirPasoPuente : MonoBehaviour {
	public GenerarImagen prohibidoPasar;
	public Collider paso;

	private bool hasExit=false;
	private bool canDelete=false;
	private bool puedePasar=false;


	private void Start () {
	}
	
	private void Update () {
		// The shared flag is cleared here, so this runs once for each time it is raised.
		if (Matinees.IsDone) {Matinees.IsDone=false;
			collider.enabled=false;
			if(paso){
				Destroy(paso.gameObject);
			}
		}
	}

	public void Show(){
		prohibidoPasar.Apply ();
		StartCoroutine (IWait ());
	}

	private void OnTriggerEnter(Collider other){
		if (EllaTia.Game.Paused) {return;}
		if(other.tag=="Player"){
			EllaTia.Game.Paused=true;
			EllaTia.Game.Sound2D(EllaTia.Game.SndSlideIn,1.2f,1.0f);
			hasExit=false;
			prohibidoPasar.Apply ();
			StartCoroutine (IWait ());
		}
	}
	
	private void OnTriggerExit(Collider other){
		if (EllaTia.Game.Paused) {return;}
		if(other.tag=="Player"){
			hasExit=true;
		}
	}

	private IEnumerator IWait () {
		yield return new WaitForSeconds(0.1f);
		HUDPuntaje.Hide ();
		HUDTareas.Hide ();
		HUDBasuras.Hide ();
		HUDPanel.Hide ();
		yield return new WaitForSeconds(1.0f);
		// A held touch must end, and one more second must pass, before a new press counts.
		while (Input.touchCount>0) {yield return null;}
		yield return new WaitForSeconds(1.0f);
		while(!Input.GetKey(KeyCode.C) && Input.touchCount==0 && !hasExit){yield return null;}
		if (!hasExit) {
			EllaTia.Game.Sound2D(EllaTia.Game.SndValidate,1.5f,1.0f);
			HUDPuntaje.Show ();
			HUDTareas.Show (false);
			HUDBasuras.Show (false);
			HUDPanel.Show ();
		}
		// The game stays paused for one frame while the prompt images are dismissed, then unpauses
		// at the end.
		EllaTia.Game.Paused=true;
		yield return null;
		EllaTia.Game.Sound2D(EllaTia.Game.SndSlideIn,1.0f,1.0f);
		foreach(Transform t in prohibidoPasar.transform){
			t.GetComponent<CanvasController>().DisableManual(t);
		}	
		EllaTia.Game.Paused=false;
		hasExit = false;
		if (canDelete) {
			Destroy (transform.parent.gameObject);		
		}
	}

}
