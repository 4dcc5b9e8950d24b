/*
 * Runs an on-screen interaction when the player enters this trigger. It pauses the game and
 * applies generarImagen, then a coroutine hides the HUD panels, waits for all touches to lift, and
 * waits for the C key, a new touch or the player leaving. If the player stayed, the trigger is
 * disabled, the parent's CercaA is hidden, and CajeroSetting is enabled and initialised.
 */
using UnityEngine;
using System.Collections;
using EllaTia;

public class CajeroCollider : MonoBehaviour {

	public GenerarImagen generarImagen;
	bool hasExit = false;



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{	
		if(Game.Paused) return;

		// During a matinee, only level Nivel4 lets the trigger fire.
		if(Application.loadedLevelName != Game.Nivel4 && Nivel1.IsMatinee) return;
		
		if(other.tag == "Player")
		{
			Game.Paused = true;
			Game.Sound2D(Game.SndSlideIn,1.2f,1);
			hasExit = false;
			generarImagen.Apply();
			StartCoroutine(IWait());
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(Game.Paused) return;

		if(Nivel1.IsMatinee)return;
		
		if(other.tag == "Player")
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
		HUDBombillos.Hide();
		HUDElectricidad.Hide();
		HUDGrifos.Hide();
		HUDReciclaje.Hide();
		HUDBasuras.Hide();
		HUDBolsas.Hide();
		HUDBotellas.Hide();
		HUDDesperdicios.Hide();
		HUDLatas.Hide();

		yield return new WaitForSeconds(1);

		while(Input.touchCount > 0) yield return null;

		yield return new WaitForSeconds(1);

		while (!Input.GetKey(KeyCode.C) && (Input.touchCount == 0 && !hasExit)) yield return null;
		
		if(!hasExit)Game.Sound2D(Game.SndValidate,1.5f,1);

		Game.Paused = true;
	
		yield return null;
		
		Game.Sound2D(Game.SndSlideIn,1,1);
		
		Transform tr = generarImagen.transform;
		
		foreach(Transform t in tr)
		{
			t.GetComponent<CanvasController>().DisableManual(t);
		}

		if(!hasExit)
		{
			collider.enabled = false;

			CercaA cercaA = transform.parent.GetComponent<CercaA>();
			if(cercaA)cercaA.Hide();

			CajeroSetting cajeroSetting = GetComponent<CajeroSetting>();
			cajeroSetting.enabled = true;

			if(cajeroSetting)cajeroSetting.Init();
		}

		hasExit = false;
	}
}
