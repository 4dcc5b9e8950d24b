using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using EllaTia;

public class Splashscreen : MonoBehaviour
{
    const float delay = 0.5f;
    
    // LOGOS
	public Image imageLoading;
	public Image[] splashScreens;
	public Image[] imageAvisos;
	
	// Lobby
	AsyncOperation async;
	
	void Start ()
	{
		StartCoroutine (ILogos ());
	}
	
	/// <summary>
	/// Fades each logo for 5 s, then each notice until C is held or the screen is touched, then
	/// starts loading the next scene while the loading image is shown.
	/// </summary>
	IEnumerator ILogos ()
	{
	    // Control
        Game.Paused = true;
        
        // Music play
        AudioGlobal.Play (AudioGlobal.Clip.General);
        
        // Wait 1seg
        yield return new WaitForSeconds (1);
        
		// Changes
		for (int i=0; i<splashScreens.Length; i++) {
			// Enabled
			splashScreens [i].enabled = true;
						
			// Fade In
			FadeUI.In (delay);
			while (!FadeUI.IsDone)
				yield return null;

			// Wait
			yield return new WaitForSeconds (5f);
			
			// Fade Out
			FadeUI.Out (delay);
			while (!FadeUI.IsDone)
				yield return null;
			
			// Disable
			splashScreens [i].enabled = false;
			
			// Wait
			yield return new WaitForSeconds (0.2f);
			
		}
		
		// Changes
		for (int i=0; i<imageAvisos.Length; i++) {
			// Enabled
			imageAvisos [i].enabled = true;
			
			// Fade In
			FadeUI.In (delay);
			while (!FadeUI.IsDone)
				yield return null;

			// Wait
			yield return new WaitForSeconds (1f);
			
			// Detect key
			while (!Input.GetKey (KeyCode.C) && Input.touchCount == 0)
				yield return null;
			
			// Fade Out
			FadeUI.Out (delay);
			while (!FadeUI.IsDone)
				yield return null;
			
			// Disable
			imageAvisos [i].enabled = false;
			
			// Wait
			yield return new WaitForSeconds (0.2f);
			
		}
		
		// Stop music
		AudioGlobal.Stop ();
		
		// Encender imagen de loading
		imageLoading.enabled = true;
		
		// Al canto!
		FadeUI.In (delay);
		while (!FadeUI.IsDone)
			yield return null;
		
		// Wait
		yield return new WaitForSeconds (1f);
		
		// Next Level
		async = Application.LoadLevelAsync (Application.loadedLevel + 1);
		// Holding activation lets the fade-out finish before the menu scene replaces this one.
		async.allowSceneActivation = false;
		while (async == null)
			yield return null;
		
		// Wait
		yield return new WaitForSeconds (0.5f);
		
		//Fade Out
		FadeUI.Out (delay);
		while (!FadeUI.IsDone)
			yield return null;	
		
		// Al canto!
		async.allowSceneActivation = true;
	}
}
