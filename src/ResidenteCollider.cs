using UnityEngine;

/// <summary>
/// Shows a resident dialogue while the player is inside, during matinee step 1 of level 1.
/// </summary>
public class ResidenteCollider : MonoBehaviour {

	public bool isLooping;
	public ResidenteController residenteController;
	public Sprite sprite;

	private bool _isBusy;
	public bool IsBusy{get{return _isBusy;}set{_isBusy = value;}}
	
	// Update is called once per frame
	void Update () {
		// Polled every frame on every instance; only the one whose dialogue is up closes the shared
		// dialogue and then disables its own trigger.
		if(Input.GetKey(KeyCode.C) || Input.touchCount > 0){
			if(IsBusy && ResidenteController.IsVisible){
				IsBusy = false;
				collider.enabled = false;

				EllaTia.Game.Sound2D("mouse_over", 1.0f, 1.0f);
				ResidenteController.IsVisible = false;
				residenteController.Hide();
			}
		}
	}

	void OnTriggerEnter(Collider other){

		if(EllaTia.Game.Paused)	return;
		// Outside matinee mode these triggers do nothing.
		if(!EllaTia.Nivel1.IsMatinee)	return;
	
		if(other.tag == "Player" && EllaTia.Nivel1.Matinee == 1){
			IsBusy = true;
			residenteController.Show(sprite);

			PuntoAzulController.Hidden();
		}
	}

	void OnTriggerExit(Collider other){

		if(EllaTia.Game.Paused)	return;
		if(!EllaTia.Nivel1.IsMatinee)	return;
	
		if(other.tag == "Player" && EllaTia.Nivel1.Matinee == 1){
			if(ResidenteController.IsVisible)
				residenteController.Hide();
		}
	}

}
