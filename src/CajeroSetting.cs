/*
 * Wraps one CajeroGame session: Init pauses the game, fades out, starts the quiz on the same
 * GameObject and polls the static CajeroGame.IsDone. It then ends the CountDown, frees the player,
 * fades back in and restores music, HUD panels and unpaused play. The player is found by tag in
 * Start, so Init must run after Start.
 */
using UnityEngine;
using System.Collections;
using EllaTia;

public class CajeroSetting : MonoBehaviour {
	private Transform player;

	void Start ()
	{
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}

	void Update ()
	{
	}

	public void Init () { StartCoroutine (IStart ()); }
	IEnumerator IStart ()
	{
		Game.Paused = true;

		AudioGlobal.Stop ();
		FadeUI.Out ();
		while (FadeUI.IsDone == false) yield return null;
		yield return new WaitForSeconds (0.2f);

		CajeroGame.IsDone = false;
		GetComponent<CajeroGame> ().enabled = true;
		GetComponent<CajeroGame> ().Init ();
		while (CajeroGame.IsDone == false) yield return null;
		CountDown cof = GetComponent<CountDown> ();
		cof.End ();

		yield return null;
		Game.FreePlayer (player);
		FadeUI.In ();
		while (FadeUI.IsDone == false) yield return null;

		AudioGlobal.Play (AudioGlobal.Clip.General);
		HUDPuntaje.Show ();
		HUDTareas.Show (false);
		HUDBasuras.Show (false);
		HUDPanel.Show();

		Game.Paused = false;
	}
}
