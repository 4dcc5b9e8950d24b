/*
 * Offers the minigame when the player enters this trigger: it pauses, calls generarImagen.Apply,
 * and IWait waits for C, a touch or the player leaving. Accepting restores the HUD, disables this
 * collider, hides a CercaA on the parent and starts MinijuegoSetting; leaving skips those steps.
 * Either way, every child of generarImagen gets DisableManual.
 */
using UnityEngine;
using System.Collections;
using EllaTia;

public class MinijuegoCollider : MonoBehaviour {

	public GenerarImagen generarImagen;
	private bool hasExit;

	void Start () {
	
	}

	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(Game.Paused) return;
		// Outside Game.Nivel4, entries during a Nivel1 matinee are ignored.
		if((Application.loadedLevelName != Game.Nivel4) && Nivel1.IsMatinee) return;
		if(other.tag == "Player")
		{
			Game.Paused = true;
			Game.Sound2D(Game.SndSlideIn,1.2f,1); // AUDIO CONGELAR
			hasExit = false;
			generarImagen.Apply();
			StartCoroutine(IWait());
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(Game.Paused) return;
		if(Nivel1.IsMatinee) return;
		if(other.tag == "Player")
		{
			hasExit = true;
		}}

	IEnumerator IWait()
	{
		yield return new WaitForSeconds(0.1f);
		HUDPuntaje.Hide();
		HUDTareas.Hide();
		HUDBasuras.Hide();
		HUDPanel.Hide();

		while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0 && !hasExit){
			yield return null;
		}

		if(!hasExit)
		{
			Game.Sound2D(Game.SndValidate,1.5f,1);
			HUDPuntaje.Show();
			HUDTareas.Show(false);
			HUDBasuras.Show(false);
			HUDPanel.Show();
		}



		Game.Paused = true;
		yield return null; // IMPORTANTE ESTE YIELD
		Game.Sound2D(Game.SndSlideIn,1,1);
		Transform tr = generarImagen.transform;


		// Each direct child must carry a CanvasController, since the result of GetComponent is
		// used without a check.
		foreach(Transform t in tr)
		{
			t.GetComponent<CanvasController>().DisableManual(t);
		}

		// The offer's pause ends here; MinijuegoSetting pauses again for the game.
		Game.Paused = false;

		if(!hasExit)
		{

			//marcar como mision completada
			this.collider.enabled = false;
			CercaA cercaA = transform.parent.GetComponent<CercaA>();
			if(cercaA)
			{
				cercaA.Hide();
			}



			MinijuegoSetting minijuegoSetting = this.GetComponent<MinijuegoSetting>();
			if(minijuegoSetting)
			{
				minijuegoSetting.Init();
			}
		}
		hasExit = false;
	}
}
