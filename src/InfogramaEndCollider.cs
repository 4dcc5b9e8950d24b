/*
 * When a Player-tagged collider enters this trigger while the game is unpaused, marks the end
 * overlay visible and shows it. In the Game.Nivel0 scene it also hides the HUD and adds 10 points
 * only once InfogramaIntroCollider.IsDone is set; in Nivel1 to Nivel5 it always does both, and in
 * any other scene neither.
 */
using UnityEngine;
using EllaTia;

public class InfogramaEndCollider : MonoBehaviour 
{
	public InfogramaEnd infogramaEnd;
	
	void OnTriggerEnter(Collider other)
	{
		if (Game.Paused) return;

		if (other.tag == "Player")
		{
			InfogramaEnd.IsVisible = true;

			infogramaEnd.Show();

			if (Application.loadedLevelName == Game.Nivel0)
			{
				if (InfogramaIntroCollider.IsDone)
				{
					HUDTareas.Hide();
					HUDPuntaje.Hide();
					HUDBasuras.Hide();
					HUDPanel.Hide();

					HUDPuntaje.Add(10);
				}
			}
			else if (Application.loadedLevelName == Game.Nivel1)
			{
				HUDTareas.Hide();
				HUDPuntaje.Hide();
				HUDBasuras.Hide();
				HUDPanel.Hide();

				HUDPuntaje.Add(10);
			}	
			else if (Application.loadedLevelName == Game.Nivel2)
			{
				HUDTareas.Hide();
				HUDPuntaje.Hide();
				HUDBasuras.Hide();
				HUDPanel.Hide();

				HUDPuntaje.Add(10);
			}	
			else if (Application.loadedLevelName == Game.Nivel3)
			{
				HUDTareas.Hide();
				HUDPuntaje.Hide();
				HUDBasuras.Hide();
				HUDPanel.Hide();

				HUDPuntaje.Add(10);
			}	
			else if (Application.loadedLevelName == Game.Nivel4)
			{
				HUDTareas.Hide();
				HUDPuntaje.Hide();
				HUDBasuras.Hide();
				HUDPanel.Hide();

				HUDPuntaje.Add(10);
			}	
			else if (Application.loadedLevelName == Game.Nivel5)
			{
				HUDTareas.Hide();
				HUDPuntaje.Hide();
				HUDBasuras.Hide();
				HUDPanel.Hide();

				HUDPuntaje.Add(10);
			}	
		}
	}
}
