/*
 * Shows a notice built by generarImagen when a Player-tagged collider enters this trigger, or when
 * Show is called, and runs IWait to dismiss it. IWait hides the HUD, waits for touches to lift and
 * then for a tap, the C key or hasExit, restores the HUD and disables each child of the generated
 * image. Only if hasExit is unset does it go on to the optional CercaA, Felicitaciones, Puntuacion
 * and EliminarObj components, calling CercaA.Destroy when the parent has one child left.
 */
using UnityEngine;
using System.Collections;
using EllaTia;

public class ProhibidoSembrar : MonoBehaviour
{
	public GenerarImagen generarImagen;

	/// <summary>
	/// Set by OnTriggerExit only while unpaused; cleared on entry and at the end of IWait.
	/// </summary>
	private bool hasExit;

	void Start()
	{
	}
	
	void Update()
	{
	}

	public void Show()
	{
		generarImagen.Apply();

		StartCoroutine(IWait());
	}

	void OnTriggerEnter(Collider other)
	{
		if (Game.Paused) return;

		if (other.tag == "Player")
		{
			Game.Paused = true;

			Game.Sound2D(Game.SndSlideIn, 1.2f, 1f);

			hasExit = false;

			generarImagen.Apply();

			StartCoroutine(IWait());
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (Game.Paused) return;
		
		if (other.tag == "Player")
		{
			hasExit = true;
		}
	}

	IEnumerator IWait()
	{
		yield return new WaitForSeconds(0.1f);

		HUDPuntaje.Hide();
		HUDTareas.Hide();
		HUDBasuras.Hide();
		HUDPanel.Hide();

		yield return new WaitForSeconds(1f);

		while (Input.touchCount > 0)
		{
			yield return null;
		}

		yield return new WaitForSeconds(1f);

		// Waits for a tap, the C key, or the player leaving the zone. Leaving skips the rewards.
		while (!Input.GetKey(KeyCode.C) && Input.touchCount == 0 && !hasExit)
		{
			yield return null;
		}

		if (!hasExit)
		{
			Game.Sound2D(Game.SndValidate, 1.5f, 1f);

			HUDPuntaje.Show();
			HUDTareas.Show(false);
			HUDBasuras.Show(false);
			HUDPanel.Show();
		}
		else
		{
			HUDPuntaje.Show();
			HUDTareas.Show(false);
			HUDBasuras.Show(false);
			HUDPanel.Show();
		}
		
		Game.Paused = true;
		
		yield return null;

		Game.Sound2D(Game.SndSlideIn, 1f, 1f);

		Transform tr = generarImagen.transform;
		
		foreach (Transform t in tr)
		{
			t.GetComponent<CanvasController>().DisableManual(t);
		}

		if (!hasExit)
		{
			Transform parent = transform.parent;
			
			CercaA cercaA = transform.parent.GetComponent<CercaA>();
			
			if (cercaA)
			{
				cercaA.Hide();
			}
			
			Felicitaciones felicitaciones = GetComponent<Felicitaciones>();
			
			if (felicitaciones)
			{
				felicitaciones.Show();
				
				// The dismissing touch or key must be released first, so it does not also close
				// the Felicitaciones display.
				while (Input.GetKey(KeyCode.C) || Input.touchCount > 0)
				{
					yield return null;
				}
				
				yield return new WaitForSeconds(0.1f);

				while (!Input.GetKey(KeyCode.C) && Input.touchCount == 0)
				{
					yield return null;
				}

				Game.Paused = false;

				Game.Sound2D(Game.SndValidate, 1.5f, 1f);

				if (felicitaciones) felicitaciones.Hide();
				
				yield return new WaitForSeconds(0.1f);
			}
			
			Game.Paused = false;
			
			Puntuacion puntuacion = GetComponent<Puntuacion>();
			
			if (puntuacion)
			{
				puntuacion.Show();
			}
			
			yield return new WaitForSeconds(0.2f);
			
			EliminarObj eliminarObj = GetComponent<EliminarObj>();
			
			if (eliminarObj)
			{
				eliminarObj.Apply();
			}
			
			if (parent.childCount == 1)
			{
				if (cercaA)
				{
					cercaA.Destroy();
				}
			}
		}

		hasExit = false;

		Game.Paused = false;
	}
}
