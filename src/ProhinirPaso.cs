/*
 * Gates passage on hydration. On entry it pauses the game and shows generarImagenHidratado when
 * PresionaC.GetH2O() is at least 3, or generarImagenDeshidratado otherwise. IWait then waits until
 * C is held, the screen is touched, or hasExit is set, restores the HUD on an answer, and
 * dismisses the image set that was shown. A hydrated answer runs the same reward chain as
 * PresionaC: Felicitaciones, Puntuacion, EliminarObj, then CercaA or a delayed destroy. Any other
 * outcome just unpauses.
 */
using UnityEngine;
using System.Collections;

public class ProhinirPaso : MonoBehaviour {
	public GenerarImagen generarImagenDeshidratado;
	public GenerarImagen generarImagenHidratado;

	private bool hasExit=false;
	private bool canDelete=false;
	private bool hidratado;

	private void Start () {
	}
	
	private void Update () {
	
	}

	/// <summary>
	/// Show always displays the dehydrated images, and hidratado keeps its last value, which is
	/// false until a hydrated entry.
	/// </summary>
	public void Show(){
		generarImagenDeshidratado.Apply ();
		StartCoroutine (IWait ());
	}

	private void OnTriggerEnter(Collider other){
		if (EllaTia.Game.Paused) {return;}
		if(other.tag=="Player"){
			EllaTia.Game.Paused=true;
			EllaTia.Game.Sound2D(EllaTia.Game.SndSlideIn,1.2f,1.0f);
			hasExit=false;
			// GetH2O starts at 1 and rises by one for each accepted Evento.H2O. A value of 3
			// therefore means two water events, and it also marks the parent for deletion.
			if(PresionaC.GetH2O()>=3){hidratado=true;canDelete=true;generarImagenHidratado.Apply ();
			}else{hidratado=false;generarImagenDeshidratado.Apply ();
			}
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
		EllaTia.Game.Paused=true;
		yield return null;
		EllaTia.Game.Sound2D(EllaTia.Game.SndSlideIn,1.0f,1.0f);
		// hidratado chooses which image set's CanvasController children get DisableManual.
		if(!hidratado){
		foreach(Transform t in generarImagenDeshidratado.transform){
			t.GetComponent<CanvasController>().DisableManual(t);
			}	
		}else{
		foreach(Transform t in generarImagenHidratado.transform){
				t.GetComponent<CanvasController>().DisableManual(t);
		}	
		}
		// The reward chain runs only when the player is hydrated and answered the prompt.
		if (!hasExit && hidratado) {
			Transform parent = transform.parent;
			CercaA cercaA = transform.parent.GetComponent<CercaA>();
			if(cercaA){cercaA.Hide();}
			Felicitaciones felicitaciones = GetComponent<Felicitaciones>();
			if(felicitaciones) {
				felicitaciones.Show ();
				while(Input.GetKey(KeyCode.C) || Input.touchCount>0){yield return null;}
				yield return new WaitForSeconds(0.1f);
				while(!Input.GetKey(KeyCode.C) && Input.touchCount==0){yield return null;}
				EllaTia.Game.Paused=false;
				EllaTia.Game.Sound2D(EllaTia.Game.SndValidate,1.5f,1.0f);
				if(felicitaciones){felicitaciones.Hide();}
				yield return new WaitForSeconds(0.1f);
			}
			EllaTia.Game.Paused=false;
			Puntuacion puntuacion = GetComponent<Puntuacion>();
			if(puntuacion){puntuacion.Show ();}
			yield return new WaitForSeconds(0.2f);
			EliminarObj eliminarObj = GetComponent<EliminarObj>();
			if(eliminarObj){eliminarObj.Apply();}
			if(parent.childCount==1) {
				if(cercaA){cercaA.Destroy();}
			}else{
				Destroy (gameObject,EllaTia.Game.DelayForDestroy);
			}

		}else{
			EllaTia.Game.Paused=false;
		}
		hasExit = false;
		// canDelete is set at entry when hydrated, so the parent is destroyed whether or not
		// hasExit was set.
		if (canDelete) {
			Destroy (transform.parent.gameObject);		
		}
	}
}
