/*
 * When the player enters during matinee 1 of Nivel1, pauses and freezes the game, closes the
 * resident dialogue, hides the HUD and banner, and starts MatineeSelection on the next frame.
 */
using UnityEngine;
using System.Collections;

public class ResidenteCharacterCollider : MonoBehaviour {

	public ResidenteController residenteController;
	public MatineeSetting matineeSetting;

	void OnTriggerEnter(Collider other){

		if(EllaTia.Game.Paused)	return;

		if(other.tag == "Player" && EllaTia.Nivel1.IsMatinee && EllaTia.Nivel1.Matinee == 1 ){

			EllaTia.Game.Paused = true;
			EllaTia.Game.Freeze = true;

			// Disables the trigger so the matinee starts only once.
			collider.enabled = false;

			if(ResidenteController.IsVisible)
				residenteController.Hide();

			StartCoroutine(IManiteeStart());
			
		}
	}

	IEnumerator IManiteeStart(){

		HUDTareas.Hide();
		HUDPuntaje.Hide();
		HUDBasuras.Hide();
		HUDPanel.Hide();

		PuntoAzulController.Hidden();

		// Defers Init one frame after the hides above.
		yield return null;

		GetComponent<MatineeSelection>().Init();
	}

}
