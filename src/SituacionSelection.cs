/*
 * Starts a situation sequence. Init pauses the game, disables this object's collider and starts a
 * fade-out. The coroutine stops audio, waits 2 s, hides both HUD objects, backs up the player and
 * camera, and enables situacionSetting.
 */
using UnityEngine;
using System.Collections;
using EllaTia;

public class SituacionSelection : MonoBehaviour
{
		public SituacionSetting situacionSetting;
		public FadeUITemporal fade;
		public Transform hud, hud2, player, camera;

		public void Init ()
		{
				Game.Paused = true;
				collider.enabled = false;
				fade.Out ();
				StartCoroutine (ISituacionStart ());
		}

		IEnumerator ISituacionStart ()
		{
				yield return null;
				AudioController.Stop ();
				yield return new WaitForSeconds (2f);
				hud.gameObject.SetActive (false);
				hud2.gameObject.SetActive (false);
				hud2.GetComponent<BarraDeTareas> ().Hide ();
				Game.SetBackupPlayer (player, camera);
				// Enabling it triggers SituacionSetting.OnEnable, which runs the situation setup.
				situacionSetting.enabled = true;
		}
}
