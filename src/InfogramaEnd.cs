/*
 * Shows an end overlay with two buttons, pausing the game and global audio while it is up. IShow
 * enables and fades in the background, image and buttons, and makes the buttons interactable only
 * once the fade completes. OnClic, called with the repeat choice, either hides the overlay or
 * fades the screen out through FadeUI and reloads the current scene. IHide fades everything out,
 * disables it, then unpauses and resets IsDone and the static IsVisible.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using EllaTia;

public class InfogramaEnd : MonoBehaviour 
{
	public Image background;
	public Image infograma;

	public Button buttonContinuar;
	public Button buttonSalir;

	public float time = 0.25f;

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
	
	public void Show()
	{
		IsVisible = true;
		TouchController.Visible(false);
		
		IsDone = false;

		StartCoroutine(IShow());
		
		Game.Sound2D(Game.SndSlideIn, 1f, 1f);
	}
	
	public void Hide()
	{
		TouchController.Visible(true);

		StartCoroutine(IHide());
	}
	
	IEnumerator IShow()
	{
		Game.Paused = true;
		
		AudioGlobal.Pause();

		background.enabled = true;
		infograma.enabled = true;

		buttonSalir.image.enabled = true;
		buttonContinuar.image.enabled = true;

		buttonSalir.enabled = true;
		buttonContinuar.enabled = true;

		float t = 0f;
		
		float dtime = Time.time;

		while (t < 1f)
		{
			// The background and image use five times the progress and reach full colour in the
			// first fifth of time, while the buttons fade over the whole duration.
			float ta = 5 * t;

			background.color = Color.Lerp(Game.ColorBlackAlphaZero, Game.ColorOpacity, ta);
			infograma.color = Color.Lerp(Game.ColorAlphaZero, Color.white, ta);

			buttonSalir.image.color = Color.Lerp(Game.ColorAlphaZero, Color.white, t);
			buttonContinuar.image.color = Color.Lerp(Game.ColorAlphaZero, Color.white, t);
			
			infograma.rectTransform.localScale = Vector3.Lerp(infograma.rectTransform.localScale, Vector3.one, ta);

			// t is updated after drawing, so the first frame draws with t = 0 and the loop ends as
			// soon as t reaches 1, without drawing that last value.
			t = (Time.time - dtime)/time;

			yield return null;
		}

		buttonSalir.interactable = true;
		buttonContinuar.interactable = true;
	}
	
	IEnumerator IHide()
	{
		yield return null;

		AudioGlobal.Play(AudioGlobal.Clip.General);
		
		float t = 0f;
		
		float dtime = Time.time;
		
		while (t < 1f)
		{
			background.color = Color.Lerp(Game.ColorOpacity, Game.ColorBlackAlphaZero, t);
			infograma.color = Color.Lerp(Color.white, Game.ColorAlphaZero, t);

			buttonSalir.image.color = Color.Lerp(Color.white, Game.ColorAlphaZero, t);
			buttonContinuar.image.color = Color.Lerp(Color.white, Game.ColorAlphaZero, t);
			
			infograma.rectTransform.localScale = Vector3.Lerp(infograma.rectTransform.localScale, Vector3.zero, t);
			
			t = (Time.time - dtime)/time;

			yield return null;
		}
		
		infograma.rectTransform.localScale = Vector3.zero;

		background.enabled = false;

		infograma.enabled = false;
		
		buttonSalir.image.enabled = false;
		buttonContinuar.image.enabled = false;
		
		buttonSalir.enabled = false;
		buttonContinuar.enabled = false;
		
		buttonSalir.interactable = false;
		buttonContinuar.image.enabled = false;
		buttonContinuar.interactable = false;
		
		Game.Paused = false;
		
		IsDone = true;
		IsVisible = false;
	}

	public void OnClic(bool repeat)
	{
		Game.Sound2D(Game.SndSlideOut, 1f, 1f);

		if (repeat)
		{
			StartCoroutine(IEndRepeat());
		}
		else
		{
			Hide();
		}
	}

	IEnumerator IEndRepeat()
	{
		FadeUI.Out();

		// The reload waits until FadeUI reports completion, so it happens behind a fully faded
		// screen.
		while (!FadeUI.IsDone)
		{
			yield return null;
		}

		Application.LoadLevel(Application.loadedLevel);
	}
}
