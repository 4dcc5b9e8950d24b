/*
 * When the player enters the trigger, pauses the game, shows the generarImagen prompt and hides
 * the HUD, then IWait waits until C is held, the screen is touched, or hasExit is set. On an
 * answer it restores the HUD, may count a water or food event on hudPanel, then runs the optional
 * Felicitaciones, Puntuacion and EliminarObj components and removes this object or the parent's
 * CercaA. When hasExit is set instead, it restores the HUD and unpauses. ProhinirPaso reads the
 * static counters through GetH2O.
 */
using UnityEngine;
using System.Collections;

public class PresionaC : MonoBehaviour {

	public GenerarImagen generarImagen;
	public HUDPanel hudPanel;

	public int indexMatinee=1;

	private bool hasExit=false;
	public bool canDelete=false;
  public Transform otherTransform;

	/// <summary>
	/// All PresionaC instances share these counters, and every instance's Start resets them to 1. A
	/// value of n means n-1 events have been accepted.
	/// </summary>
	private static int ih2o = 1;
	private static int ifood = 1;
	private static int igarbage = 1;
	
	private void Start () {
		ih2o = 1;
		ifood = 1;
		igarbage = 1;
	}
	
	private void Update () {
		if (canDelete) {
			// With canDelete set, this object's parent, and otherTransform if assigned, are
			// destroyed once Matinees.Index equals indexMatinee. The check runs on every frame.
			if(indexMatinee==Matinees.Index){
				if(otherTransform){
					Destroy(otherTransform.gameObject);
				}
				Destroy (transform.parent.gameObject);}
		}
	}

	public void Show(){
		generarImagen.Apply ();
		StartCoroutine (IWait ());
	}

	private void OnTriggerEnter(Collider other){
		if (EllaTia.Game.Paused) {return;}
		// In Nivel2 and Nivel4 the trigger works even during a matinee. In other scenes it is
		// ignored while EllaTia.Nivel1.IsMatinee is true.
		if(Application.loadedLevelName==EllaTia.Game.Nivel2){
		}else if(Application.loadedLevelName==EllaTia.Game.Nivel4){
		}else if(EllaTia.Nivel1.IsMatinee){
			return;
		}
		if(other.tag=="Player"){
			EllaTia.Game.Paused=true;
			EllaTia.Game.Sound2D(EllaTia.Game.SndSlideIn,1.2f,1.0f);
			hasExit=false;
			generarImagen.Apply ();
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
		// A touch that is still held must end, and another second must pass, before any input
		// counts as an answer.
		while (Input.touchCount>0) {yield return null;}
		yield return new WaitForSeconds(1.0f);
		while(!Input.GetKey(KeyCode.C) && Input.touchCount==0 && !hasExit){yield return null;}
		if (!hasExit) {
			EllaTia.Game.Sound2D(EllaTia.Game.SndPrecionaC,1.0f,1.0f);
			HUDPuntaje.Show ();
			HUDTareas.Show (false);
			HUDBasuras.Show (false);
					// Objects whose name contains Garbage also add one to HUDBasuras.
					if(name.Contains("Garbage")) {HUDBasuras.Add();}
			       if(!EllaTia.Nivel1.IsMatinee) {HUDPanel.Show ();}
				}
		// Only objects named exactly Evento.H2O or Evento.Food update hudPanel. Each passes the
		// current counter and then raises it, so the first water event passes 1 and leaves ih2o at
		// 2.
		if (hudPanel && !hasExit) {
			if(gameObject.name=="Evento.H2O"){
				hudPanel.AddH2O(ih2o);ih2o++;
				EllaTia.Game.Sound2D(EllaTia.Game.SndHidratado,1.0f,1.0f);
			}else if(name=="Evento.Food"){
				hudPanel.AddFood(ifood);ifood++;
				EllaTia.Game.Sound2D(EllaTia.Game.SndAlimentado,1.0f,1.0f);
			}
		}
		// Both paths pause the game again while the prompt images are dismissed.
		EllaTia.Game.Paused=true;
		yield return null;
		EllaTia.Game.Sound2D(EllaTia.Game.SndSlideIn,1.0f,1.0f);
		// Every child of generarImagen is expected to have a CanvasController.
		foreach(Transform t in generarImagen.transform){
			t.GetComponent<CanvasController>().DisableManual(t);
		}	
		if (!hasExit) {
			collider.enabled = false;
			Transform parent = transform.parent;
			CercaA cercaA = transform.parent.GetComponent<CercaA>();
			if(cercaA){cercaA.Hide();}
			Felicitaciones felicitaciones = GetComponent<Felicitaciones>();
			if(felicitaciones) {
				felicitaciones.Show ();
				// The congratulations stay on screen until C and touch are released and then
				// pressed again, so the press that answered the prompt cannot also close them.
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
			// When this is the parent's last child, the parent's CercaA handles the removal.
			// Otherwise only this object is destroyed, after DelayForDestroy.
			if(parent.childCount==1) {
				if(cercaA){cercaA.Destroy();}
			}else{
				Destroy (gameObject,EllaTia.Game.DelayForDestroy);
			}
			
		}else{
			// Leaving closes the message: the HUD comes back and the game goes on.
			HUDPuntaje.Show ();
			HUDTareas.Show (false);
			HUDBasuras.Show (false);
			if(!EllaTia.Nivel1.IsMatinee) {HUDPanel.Show ();}
			EllaTia.Game.Paused=false;
		}
		hasExit = false;
	}

	public static int GetH2O(){return ih2o;}
	public static int GetFood(){return ifood;}
}
