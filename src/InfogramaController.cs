/*
 * Shows a given sprite as a full-screen overlay and removes it again, pausing the game and global
 * audio meanwhile. Show starts IShow, which hides the HUD depending on the scene, fades and
 * wobbles the image in, waits for a fresh tap or the C key and then calls Hide. IHide fades out,
 * unpauses, restarts the general audio clip, shows the HUD again (adding 10 points in Game.Nivel0
 * once the intro is done) and resets IsDone and the static IsVisible for callers to poll.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using EllaTia;

public class InfogramaController : MonoBehaviour
{
	public Image background;
	public Image infograma;

	public float time = 1f;

	private bool _isDone = true;
	public bool IsDone { get { return _isDone; } set { _isDone = value; } }

	private static bool _isVisible = false;
	public static bool IsVisible { get { return _isVisible; } set { _isVisible = value; } }
	
	void Start()
	{
	}
	
	void Update()
	{
	}
	
	public void Show(Sprite sprite)
	{
		IsVisible = true;
		TouchController.Visible(false);

		IsDone = false;

		infograma.sprite = sprite;

		StartCoroutine(IShow());

		Game.Sound2D(Game.SndSlideOut, 1f, 1f);
	}
	
	public void Hide()
	{
		StartCoroutine(IHide());
	}
	
	IEnumerator IShow()
	{
		Game.Paused = true;

		if (Application.loadedLevelName == Game.Nivel0)
		{
			if (InfogramaIntroCollider.IsDone)
			{
				HUDTareas.Hide();
				HUDPuntaje.Hide();
				HUDBasuras.Hide();
				HUDPanel.Hide();
			}
		}
		else if (Application.loadedLevelName == Game.Nivel1)
		{
			HUDTareas.Hide();
			HUDPuntaje.Hide();
			HUDBasuras.Hide();
			HUDPanel.Hide();
		}

		Game.Sound2D(Game.SndSlideIn, 1f, 1f);
		
		yield return new WaitForEndOfFrame();
		
		AudioGlobal.Pause();
		
		background.enabled = true;
		infograma.enabled = true;
		
		float t = 0f;
		
		float dtime = Time.time;
		
		while (t < 1f)
		{
			t = (Time.time - dtime)/time;

			// ta runs five times faster than t, so the fades finish in the first fifth of the
			// duration; with time = 1, t = 0.2 already gives full opacity because Lerp clamps ta
			// above 1.
			float ta = 5f * t;

			background.color = Color.Lerp(Game.ColorBlackAlphaZero, Game.ColorOpacity, ta);
			infograma.color = Color.Lerp(Game.ColorAlphaZero, Color.white, ta);
			
			infograma.rectTransform.localScale = Vector3.Lerp(infograma.rectTransform.localScale, Vector3.one, ta);
			
			// Damped sine on the scale, timed over half the duration: amplitude 0.05, envelope
			// exp(-5*st), five cycles per unit of st; at st = 1 the envelope is about 0.0067, so
			// the scale settles near one.
			float st = (Time.time - dtime)/(time/2f);

			float A = 0.05f;
			float e = Mathf.Exp(-5*st);
			float sin = Mathf.Sin(10*Mathf.PI*st);
			Vector3 func = A*e*sin*Vector3.one;

			infograma.rectTransform.localScale = Vector3.one + func;
			
			yield return null;
		}

		yield return new WaitForSeconds(1f);

		// One second, then every finger lifted, then another second, so the touch that opened the
		// overlay is not read as the dismissal.
		while (Input.touchCount > 0)
		{
			yield return null;
		}

		yield return new WaitForSeconds(1f);

		while (!Input.GetKey(KeyCode.C) && Input.touchCount == 0)
		{
			yield return null;
		}

		Game.Sound2D(Game.SndValidate, 1f, 1f);

		Hide();
	}
	
	IEnumerator IHide()
	{
		Game.Paused = false;

		Game.Sound2D(Game.SndSlideIn, 1f, 1f);

		yield return new WaitForEndOfFrame();
		
		AudioGlobal.Play(AudioGlobal.Clip.General);
		
		float t = 0f;
		
		float dtime = Time.time;
		
		while (t < 1f)
		{
			t = (Time.time - dtime)/time;
			
			background.color = Color.Lerp(Game.ColorOpacity, Game.ColorBlackAlphaZero, t);
			infograma.color = Color.Lerp(Color.white, Game.ColorAlphaZero, t);
			
			infograma.rectTransform.localScale = Vector3.Lerp(infograma.rectTransform.localScale, Vector3.zero, t);
			
			yield return null;
		}
		
		infograma.rectTransform.localScale = Vector3.zero;

		background.enabled = false;
		infograma.enabled = false;

		IsDone = true;
		IsVisible = false;

		TouchController.Visible(true);

		if (Application.loadedLevelName == Game.Nivel0)
		{
			if (InfogramaIntroCollider.IsDone)
			{
				HUDPuntaje.Show();
				HUDTareas.Show(false);
				HUDBasuras.Show(false);
				HUDPanel.Show();

				HUDPuntaje.Add(10);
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
