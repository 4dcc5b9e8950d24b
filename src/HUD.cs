/*
 * Hides the HUDPuntaje, HUDTareas, HUDBasuras and HUDPanel displays with one static call.
 */
using UnityEngine;

public class HUD : MonoBehaviour {

	public static void Hide(){
		HUDPuntaje.Hide ();
		HUDTareas.Hide ();	
		HUDBasuras.Hide ();
		HUDPanel.Hide ();		
	}
}
