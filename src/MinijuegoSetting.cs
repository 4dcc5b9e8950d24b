/*
 * Wraps a Concentrese run. With the game paused and music stopped, it fades out, starts the
 * minigame and polls the static Concentrese.IsDone. It then restores the HUD, fades in, plays the
 * general music and unpauses.
 */
using UnityEngine;
using System.Collections;
using EllaTia;

public class MinijuegoSetting : MonoBehaviour {
	public Concentrese concentrese;
	Transform player;
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Init()
	{
		StartCoroutine(IStart());
	}

	IEnumerator IStart()
	{

		Game.Paused = true;
		AudioGlobal.Stop();
		FadeUI.Out();
		while(!FadeUI.IsDone)
		{
			yield return null;
		}
		yield return new WaitForSeconds(0.2f);
		concentrese.Init();
		while(!Concentrese.IsDone)
		{
			yield return null;
		}
		HUDPuntaje.Show();
		HUDTareas.Show(false);
		HUDBasuras.Show(false);
		HUDPanel.Show();

		FadeUI.In();
		while(!FadeUI.IsDone)
		{
			yield return null;
		}
		AudioGlobal.Play(AudioGlobal.Clip.General);
		Game.Paused = false;
	}

}
