/*
 * Reveals a hidden site once. When the player enters while no infograph is running, it disables
 * this trigger and the one on the other side, shows the infograph and hides the HUD and banner.
 */
using UnityEngine;

public class SitioOculto : MonoBehaviour {

	public InfogramaController infogramaController;

	public Sprite sprite;

	public Collider otherSideCollider;

	void OnTriggerEnter(Collider other){

		if(EllaTia.Game.Paused)	return;
		
		if(other.tag == "Player" && infogramaController.IsDone){

			collider.enabled = false;
			otherSideCollider.enabled = false;

			infogramaController.Show(sprite);

			if(Application.loadedLevelName == EllaTia.Game.Nivel0){
				// In Nivel0 the HUD is hidden only after the intro infograph is done, matching
				// when it is shown.
				if(InfogramaIntroCollider.IsDone){
					HUDTareas.Hide();
					HUDPuntaje.Hide();
					HUDBasuras.Hide();
					HUDPanel.Hide();
				}
			}else if(Application.loadedLevelName == EllaTia.Game.Nivel1){

				HUDTareas.Hide();
				HUDPuntaje.Hide();
				HUDBasuras.Hide();
				HUDPanel.Hide();

				PuntoAzulController.Hidden();

			}

			// Disables this component too, so the handler does not run again.
			enabled = false;
		}
	}

}
