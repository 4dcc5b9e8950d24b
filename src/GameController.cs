/*
 * Resets game and Nivel1 state on Start. Each frame, Update opens gameEscape on Escape, but only
 * when no info panel is visible and the game is not already paused. OnClic either exits to the
 * main menu after a FadeUI fade-out, or closes the menu and restores the HUD for the current level
 * and matinee. AddItem and RemoveItem adjust Nivel1's water and food counters.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using EllaTia;

public class GameController : MonoBehaviour 
{
	public GameEscape gameEscape;

	/// <summary>
	/// Counts Escape presses since the menu last closed. Only the first press opens the menu; later
	/// presses just increment until OnClic(false) resets the count to 0.
	/// </summary>
	private int times;

	private bool isReset;

	void Start () 
	{
		isReset = false;
		
		Game.Reset();
		Nivel1.Reset();
		Matinees.Index = 0;
	}
	
	void Update () 
	{
		//Si ya esta mostrado algo no puede presionar el escape
		if (InfogramaController.IsVisible || PuntoAzulController.IsVisible || SituacionController.IsVisible || ResidenteController.IsVisible)
			return;

		if(Input.GetKeyDown(KeyCode.Escape))
		{	
			times++;
			
			if(times == 1)
			{
				// If something else has already paused the game, the count goes back to 0 so a
				// later press can still open the menu.
				if(Game.Paused)
				{
					times = 0;
				}
				else
				{
					HideHUD();

					gameEscape.Show();
				}
			}
		}
	}

	public void Hover(Button button)
	{
		if (!button.interactable)
			return;

		Game.Sound2D(Game.SndMouseOver, 1.0f);
	}

	public void OnClic(bool exit)
	{
		if(exit)
		{
			Game.Paused = true;
			StartCoroutine(IExit());
		}
		else
		{
			times = 0;
			Game.Sound2D(Game.SndSlideIn, 1.0f);
			
			gameEscape.Hide();

			ShowHUD();

			TouchController.Visible(true);
		}
	}

	/// <summary>
	/// Only level 1 keeps counters; any other level or tipo is ignored.
	/// </summary>
	public static void AddItem(PuntoAzulEvents.Tipo tipo)
	{
		switch(Game.Level)
		{
		case 0:
			
			break;
			
		case 1:
		{
			switch(tipo)
			{
			case PuntoAzulEvents.Tipo.Agua:
				Nivel1.H2O++;
				break;
				
			case PuntoAzulEvents.Tipo.Comida:
				Nivel1.Food++;
				break;
			}
			
			break;
		}
		}
	}
	
	public static void RemoveItem(PuntoAzulEvents.Tipo tipo)
	{
		switch(Game.Level)
		{
		case 0:
			
			break;
			
		case 1:
		{
			switch(tipo)
			{
			case PuntoAzulEvents.Tipo.Agua:
				// Counters never go below zero; removing from an empty count does nothing.
				if(Nivel1.H2O > 0)
				{
					Nivel1.H2O--;
				}
				break;
				
			case PuntoAzulEvents.Tipo.Comida:
				
				if(Nivel1.Food > 0)
				{
					Nivel1.Food--;
				}
				break;
			}
			break;
		}
		}
	}

	private void ShowHUD()
	{
		// In Nivel0 the HUD returns only once InfogramaIntroCollider.IsDone. In Nivel1, matinees 1
		// and 2 each restore their own set of panels.
		if(Application.loadedLevelName == Game.Nivel0)
		{
			if(InfogramaIntroCollider.IsDone)
			{
				HUDPuntaje.Show();
				HUDTareas.Show(false);
				HUDBasuras.Show(false);
				HUDPanel.Show();
			}
		}
		else if(Application.loadedLevelName == Game.Nivel1)
		{
			if(Nivel1.IsMatinee)
			{
				if(Nivel1.Matinee == 1)
				{
					HUDPuntaje.Show();
					HUDBombillos.Show(false);
					HUDGrifos.Show(false);
					HUDElectricidad.Show(false);
					HUDReciclaje.Show(false);
				}
				else if(Nivel1.Matinee == 2)
				{
					HUDPuntaje.Show();
					HUDSituacion2.Show(true);
					HUDBolsas.Show(false);
					HUDBotellas.Show(false);
					HUDDesperdicios.Show(false);
					HUDLatas.Show(false);

					HUDBolsas.SetItem();
				}
			}
			else
			{
				HUDPuntaje.Show();
				HUDTareas.Show(false);
				HUDBasuras.Show(false);
				HUDPanel.Show();
			}
		} 
	}

	private void HideHUD()
	{
		// Matinee-specific panels are hidden only during a Nivel1 matinee; the four common panels
		// are always hidden.
		if(Application.loadedLevelName == Game.Nivel1 && Nivel1.IsMatinee)
		{
			if(Nivel1.Matinee == 1)
			{
				HUDBombillos.Hide();
				HUDGrifos.Hide();
				HUDElectricidad.Hide();
				HUDReciclaje.Hide();
			}
			else if(Nivel1.Matinee == 2)
			{
				HUDBolsas.Hide();
				HUDBotellas.Hide();
				HUDDesperdicios.Hide();
				HUDLatas.Hide();
			}
		}

		HUDPuntaje.Hide();
		HUDTareas.Hide();
		HUDBasuras.Hide();
		HUDPanel.Hide();
	}

	/// <summary>
	/// The scene loads only after FadeUI reports the screen has faded out.
	/// </summary>
	private IEnumerator IExit()
	{
        AudioGlobal.Stop();
		
		FadeUI.Out();
		while(!FadeUI.IsDone)
		{
			yield return null;
		}
		
		Application.LoadLevel(Game.MenuPrincipal);
	}
	
	private IEnumerator IReset()
	{
		Game.Paused = true;
        AudioGlobal.Stop();
		
		FadeUI.Out();
		while(!FadeUI.IsDone)
		{
			yield return null;
		}
		
		yield return null;
		isReset = false;
		
		// Reloads the current scene after the fade-out and one extra frame.
		Application.LoadLevel(Application.loadedLevel);
	}
}
