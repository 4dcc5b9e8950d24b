/*
 * When the scene starts, waits a few frames, starts the general music and a fade-in, and once the
 * fade is done unpauses the game and sets up the HUD for the loaded level. Nivel0 gets no HUD at
 * all. Every other scene, whether a named level or not, gets the same sequence: score, tasks and
 * garbage displays, three more frames, then the panel and the touch controls.
 */
using UnityEngine;
using System.Collections;

public class Levelnitialize : MonoBehaviour {

	private void Start () {
		StartCoroutine (IStart ());
	}

	private void Update () {	
	}
	
	private IEnumerator IStart () {
		// Nothing starts until three frames have passed.
		for(int i=0;i<3;i++){yield return null;}
		AudioGlobal.Play (AudioGlobal.Clip.General);
		FadeUI.In ();
		// The game is only unpaused after FadeUI reports that the fade-in has finished.
		while (!FadeUI.IsDone) {yield return null;}
		EllaTia.Game.Paused = false;
		// Nivel0 matches but does nothing, so its HUD and touch controls stay as they were.
		if(Application.loadedLevelName==EllaTia.Game.Nivel0){
		}else if(Application.loadedLevelName==EllaTia.Game.Nivel1){
			HUDPuntaje.Show ();
			HUDTareas.Show (false);	
			HUDBasuras.Show (false);
			// The panel and touch controls appear three frames after the other three displays.
			for(int i=0;i<3;i++){yield return null;}
			HUDPanel.Show ();	
			TouchController.Visible(true);
		}else if(Application.loadedLevelName==EllaTia.Game.Nivel2){
			HUDPuntaje.Show ();
			HUDTareas.Show (false);	
			HUDBasuras.Show (false);
			for(int i=0;i<3;i++){yield return null;}
			HUDPanel.Show ();	
			TouchController.Visible(true);
		}else if(Application.loadedLevelName==EllaTia.Game.Nivel3){
			HUDPuntaje.Show ();
			HUDTareas.Show (false);
			HUDBasuras.Show (false);
			for(int i=0;i<3;i++){yield return null;}
			HUDPanel.Show ();
			TouchController.Visible(true);
		}else if(Application.loadedLevelName==EllaTia.Game.Nivel4){
			HUDPuntaje.Show ();
			HUDTareas.Show (false);
			HUDBasuras.Show (false);
			for(int i=0;i<3;i++){yield return null;}
			HUDPanel.Show ();		
			TouchController.Visible(true);
		}else if(Application.loadedLevelName==EllaTia.Game.Nivel5){
			HUDPuntaje.Show ();
			HUDTareas.Show (false);
			HUDBasuras.Show (false);
			for(int i=0;i<3;i++){yield return null;}
			HUDPanel.Show ();
			TouchController.Visible(true);
		}else{
			HUDPuntaje.Show ();
			HUDTareas.Show (false);	
			HUDBasuras.Show (false);
			for(int i=0;i<3;i++){yield return null;}
			HUDPanel.Show ();
			TouchController.Visible(true);
		}
	}
}
