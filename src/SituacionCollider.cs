/*
 * Shows the situation notice with this trigger's texture when the player enters and hides it on
 * exit; it repeats on every visit.
 */
using UnityEngine;

public class SituacionCollider : MonoBehaviour {

	public SituacionController situacionController;
	public Texture aviso;

	private bool _isBusy;
	public bool IsBusy{get{return _isBusy;}set{_isBusy = value;}}

	void OnTriggerEnter(Collider other){

		if(EllaTia.Game.Paused)	return;

		if(other.tag == "Player"){
			// Writes into the shared controller, so the last trigger entered decides the texture.
			situacionController.aviso.texture = aviso;
			situacionController.Show();
		}
	}

	void OnTriggerExit(Collider other){

		if(EllaTia.Game.Paused)	return;

		if(other.tag == "Player"){
			if(SituacionController.IsVisible){
				situacionController.Hide();
			}
		}
	}

}
