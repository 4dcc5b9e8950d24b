/*
 * Runs a modal popup. Show pauses the game and the global audio, hides the level's HUD panels and
 * fades the panel images in while fondo bounces in scale. IShow then waits for canContinue and
 * calls Hide. IHide shows imageOK, unpauses, resumes general audio, fades the images out and
 * brings the HUD back. IsDone is false from Show until IHide finishes, and the static IsVisible
 * tracks the popup across all instances.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using EllaTia;

public class SituacionCasaController : MonoBehaviour
{
		public Image background;
		public Image fondo;
		public Image elemento;
		public Button button;
		public Image imageOK;
		/// <summary>
		/// IShow checks this every frame once the button is enabled. IHide resets it to false so
		/// the next Show waits again.
		/// </summary>
		[HideInInspector]
		public bool
				canContinue;
		/// <summary>
		/// Length in seconds of both fade loops. In IShow the colours reach full after a fifth of
		/// it, because ta is 5t.
		/// </summary>
		public
				float time = 1f;
		private bool
				_isDone = true;
		/// <summary>
		/// Static, so one value is shared by every instance and by other code that reads
		/// SituacionCasaController.IsVisible.
		/// </summary>
		private static bool
				_isVisible = false;

		public bool IsDone {
				get{ return _isDone;}
				set{ _isDone = value;}
		}

		public static bool IsVisible {
				get{ return _isVisible;}
				set{ _isVisible = value;}
		}

		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
		
		}

		public void Show ()
		{
				IsVisible = true;
				IsDone = false;
				StartCoroutine (IShow ());
				Game.Sound2D ("slide_in");
		}

		public void Hide ()
		{
				StartCoroutine (IHide ());
		}

		IEnumerator IShow ()
		{
				Game.Paused = true;
				AudioGlobal.Pause ();
		
				// In Nivel0 the HUD is hidden only after the intro infographic is done. IHide
				// shows it again under the same check.
				if (Application.loadedLevelName == Game.Nivel0) {
						if (InfogramaIntroCollider.IsDone) {
								HUDTareas.Hide ();
								HUDPuntaje.Hide ();
								HUDBasuras.Hide ();
								HUDPanel.Hide ();
						}
				} else if (Application.loadedLevelName == Game.Nivel1) {
						HUDTareas.Hide ();
						HUDPuntaje.Hide ();
						HUDBasuras.Hide ();
						HUDPanel.Hide ();
						HUDBombillos.Hide ();
						HUDGrifos.Hide ();
						HUDElectricidad.Hide ();
						HUDReciclaje.Hide ();
				}

				Game.Sound2D ("slide_in");
				yield return new WaitForEndOfFrame ();
		
				button.image.enabled = true;
				elemento.enabled = true;
				background.enabled = true;
				fondo.enabled = true;
				float t = 0.0f, dtime = Time.time;
				while (t < 1.0f) {
						t = (Time.time - dtime) / time;
						// With time = 1, ta reaches 1 after 0.2 s. Color.Lerp clamps ta, so the
						// colours then stay at their targets for the rest of the loop.
						float ta = 5f * t;
						background.color = Color.Lerp (Game.ColorBlackAlphaZero, Game.ColorOpacity, ta);
						fondo.color = Color.Lerp (Game.ColorAlphaZero, Color.white, ta);
						elemento.color = Color.Lerp (Game.ColorAlphaZero, Color.white, ta);
						button.image.color = Color.Lerp (Game.ColorAlphaZero, Color.white, ta);
						fondo.rectTransform.localScale = Vector3.Lerp (fondo.rectTransform.localScale, Vector3.one, ta);
			
						// This gives a damped wobble: scale = 1 + 0.05·e^(−5·st)·sin(10π·st),
						// where st counts half-durations. At st = 0.05 the offset is about
						// 0.05·0.78·1 ≈ 0.039, so the scale is about 1.039. At st = 0.1 the sine
						// is 0, so the scale is back to 1. This value overwrites the Lerp above.
						float st = (Time.time - dtime) / (time / 2);
						float A = 0.05f;
						float e = Mathf.Exp (-5 * st);
						float sin = Mathf.Sin (10 * Mathf.PI * st);
						Vector3 func = A * e * sin * Vector3.one;
						fondo.rectTransform.localScale = Vector3.one + func;
			
						yield return null;
				}
		
				// The button becomes clickable only one second after the fade-in ends.
				yield return new WaitForSeconds (1f);
				button.enabled = true;
				while (!canContinue) {
						yield return null;
				}

				Hide ();
		}

		IEnumerator IHide ()
		{
				canContinue = false;
				button.enabled = false;
				button.image.enabled = false;
				imageOK.enabled = true;
				// imageOK stays visible for one second while the game is still paused.
				yield return new WaitForSeconds (1f);
				Game.Paused = false;
				Game.Sound2D ("slide_out");
				yield return new WaitForEndOfFrame ();
				AudioGlobal.Play (AudioGlobal.Clip.General);
				float t = 0.0f, dtime = Time.time;
				while (t < 1.0f) {
						t = (Time.time - dtime) / time;
						background.color = Color.Lerp (Game.ColorOpacity, Game.ColorBlackAlphaZero, t);
						fondo.color = Color.Lerp (Color.white, Game.ColorAlphaZero, t);
						elemento.color = Color.Lerp (Color.white, Game.ColorAlphaZero, t);
						button.image.color = Color.Lerp (Color.white, Game.ColorAlphaZero, t);
						fondo.rectTransform.localScale = Vector3.Lerp (fondo.rectTransform.localScale, Vector3.zero, t);
						yield return null;
				}

				// Snaps to the final state so the panel ends fully collapsed and hidden, whatever
				// t the last loop step used.
				fondo.rectTransform.localScale = Vector3.zero;
				background.enabled = false;
				fondo.enabled = false;
				elemento.enabled = false;
				button.image.enabled = false;
				button.enabled = false;
				imageOK.enabled = false;
				IsDone = true;
				IsVisible = false;
				// Brings back the HUD that IShow hid, using the same level checks.
				if (Application.loadedLevelName == Game.Nivel0) {
						if (InfogramaIntroCollider.IsDone) {
								HUDPuntaje.Show ();
								HUDTareas.Show (false);
								HUDBasuras.Show (false);
								HUDPanel.Show ();
						}
				} else if (Application.loadedLevelName == Game.Nivel1) {
						HUDPuntaje.Show ();
						HUDBombillos.Show (false);
						HUDGrifos.Show (false);
						HUDElectricidad.Show (false);
						HUDReciclaje.Show (false);
				}
		}
}
