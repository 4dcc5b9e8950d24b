/*
 * Handles a one-time button click: plays a sound, swaps the button sprite and removes the Button
 * component so it cannot fire again, then one second later hides the images under this object and
 * unpauses the game.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CanvasEvent : MonoBehaviour {

	public Button button;
	bool isClic = false;

	public void onClic3 (Sprite sprite) {
		isClic = true;
		EllaTia.Game.Sound2D(EllaTia.Game.SndSlideIn, 1f, 1f);
		button.image.sprite = sprite;
		Destroy (button);
		
		StartCoroutine (IWait ());
	}
	
	public void onClic3_off (Image imageOff) {
		imageOff.enabled = true;
		Transform rectImageOff = imageOff.transform;
		FadeImagen imageOffFade = rectImageOff.GetComponent<FadeImagen>();
		imageOffFade.Show ();
	}
	
	public void onClic3_on (Image imageOn) {
		Transform rectImageOn = imageOn.transform;
		FadeImagen imageOnFade = rectImageOn.GetComponent<FadeImagen>();
		imageOnFade.Hide ();
	}

	public bool IsClicked() {
		return isClic;
	}
	
	IEnumerator IWait(){
		yield return new WaitForSeconds (1);
		// Needs a CanvasController on this same object.
		CanvasController cc = GetComponent<CanvasController> ();
		cc.DisableManual (transform);
		EllaTia.Game.Paused = false;
	}
}
