/*
 * On player entry, passes this trigger's texture to the shared PuntoAzulController and shows it.
 * On exit, hides it only if PuntoAzulController.IsVisible reports it shown. Nothing happens while
 * the game is paused.
 */
using UnityEngine;


public class PuntoAzulCollider : MonoBehaviour 
{
	public PuntoAzulController puntoAzulController;

	public Texture aviso;
	
	bool _isBusy;

	public bool IsBusy
	{
		get{ return _isBusy; }
		set{ _isBusy = value; }
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(EllaTia.Game.Paused)
			return;

		if(other.tag == "Player")
		{
			puntoAzulController.aviso.texture = aviso;

			puntoAzulController.Show();
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(EllaTia.Game.Paused)
			return;

		if(other.tag == "Player")
		{
			if(PuntoAzulController.IsVisible)
			{
				puntoAzulController.Hide();
			}
		}
	}
}
