/*
 * Drives a pause overlay made of a dimmed background, an infograma image and two buttons. Show
 * pauses the game and global audio, enables every element and sets the shared _show flag. From
 * then on, Update eases colours and scale toward their visible targets each frame. Hide clears the
 * flag so Update eases everything back to transparent and zero scale, resumes the general audio
 * clip, and starts IWait to disable the elements a second later. IsDone is false from Show until
 * IWait finishes. IShow and IHide instead do fixed-length fades driven by elapsed time over `time`
 * seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using EllaTia;

public class Escape : MonoBehaviour 
{
	public Image background;
	public Image infograma;
	public Button buttonContinuar;
	public Button buttonSalir;
    public float time = 0.25f;

	/// <summary>
	/// Static, so the value is shared by every Escape instance and read through IsVisible.
	/// </summary>
	private static bool _isVisible;
	/// <summary>
	/// Static, so every Escape instance eases toward the same target; Show sets it true and Hide
	/// sets it back to false.
	/// </summary>
	private static bool _show;
	/// <summary>
	/// Multiplied by Time.deltaTime to get each frame's easing fraction; at 60 fps that is 5 ×
	/// 0.0167 ≈ 0.083.
	/// </summary>
	private static float smooth = 5;
	private bool _isDone = true;

	public bool IsDone {
		get { return _isDone; }
		set { _isDone = value; }
	}

	public static bool IsVisible {
		get { return _isVisible; }
		set { _isVisible = value; }
	}

	void Start () {}

	/// <summary>
	/// Exponential easing: each frame closes a fixed fraction of the remaining gap, so values
	/// approach their targets without landing exactly on them. This runs every frame even while
	/// hidden, which keeps pulling toward transparency.
	/// </summary>
	void Update () {
        if (_show)
		{
			float delta = smooth * Time.deltaTime;
			// Background, infograma and scale ease five times faster than the buttons: about 0.417
			// per frame at 60 fps. Color.Lerp clamps t to 1, so below 25 fps (deltaTime ≥ 0.04)
			// these jump straight to their targets.
			float lerp = 5 * delta;

			background.color = Color.Lerp(background.color, Game.ColorOpacity, lerp);
			infograma.color = Color.Lerp(infograma.color, Color.white, lerp);
			buttonSalir.image.color = Color.Lerp(buttonSalir.image.color, Color.white, delta);
			buttonContinuar.image.color = Color.Lerp(buttonContinuar.image.color, Color.white, delta);
			infograma.rectTransform.localScale = Vector3.Lerp(infograma.rectTransform.localScale, Vector3.one, lerp);
		}
		else
		{
			float delta = smooth * Time.deltaTime;
			
			background.color = Color.Lerp(background.color, Game.ColorBlackAlphaZero, delta);
			infograma.color = Color.Lerp(infograma.color, Game.ColorAlphaZero, delta);
			buttonSalir.image.color = Color.Lerp(buttonSalir.image.color, Game.ColorAlphaZero, delta);
			buttonContinuar.image.color = Color.Lerp(buttonContinuar.image.color, Game.ColorAlphaZero, delta);
			infograma.rectTransform.localScale = Vector3.Lerp(infograma.rectTransform.localScale, Vector3.zero, delta);
		}
	}

	/// <summary>
	/// Elements are enabled before _show is set, so the fade-in starts from whatever colours the
	/// last fade-out left them at.
	/// </summary>
	public void Show()
	{
		Game.Paused = true;

		IsVisible = true;
        AudioGlobal.Pause();

		IsDone = false;

		background.enabled = true;
		infograma.enabled = true;
		buttonSalir.image.enabled = true;
		buttonContinuar.image.enabled = true;
		buttonSalir.enabled = true;
		buttonContinuar.enabled = true;
		buttonSalir.interactable = true;
		buttonContinuar.interactable = true;

		_show = true;

		Game.Sound2D(Game.SndSlideIn, 1.2f);
	}

	public void Hide()
	{
		IsVisible = false;
		_show = false;

		Game.Paused = false;

		AudioGlobal.Play(AudioGlobal.Clip.General);

		Game.Sound2D(Game.SndSlideIn, 1.2f);

        // The one-second wait disables the elements once Update has faded them out.
        StartCoroutine(IWait());
	}

    private IEnumerator IShow()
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
			float ta = 5 * t;
			background.color = Color.Lerp(Game.ColorBlackAlphaZero, Game.ColorOpacity, ta);
			infograma.color = Color.Lerp(Game.ColorAlphaZero, Color.white, ta);
			buttonSalir.image.color = Color.Lerp(Game.ColorAlphaZero, Color.white, t);
			buttonContinuar.image.color = Color.Lerp(Game.ColorAlphaZero, Color.white, t);
			infograma.rectTransform.localScale = Vector3.Lerp(infograma.rectTransform.localScale, Vector3.one, ta);

            t = (Time.time - dtime) / time;
            yield return null;
        }

		buttonSalir.interactable = true;
		buttonContinuar.interactable = true;
    }

    /// <summary>
    /// Visibility and pause are cleared at once, and the extra frame passes before audio restarts.
    /// The fade then runs linearly from the fixed visible colours, and the elements are only
    /// disabled after t reaches 1.
    /// </summary>
    private IEnumerator IHide()
    {
        IsVisible = false;

        Game.Paused = false;
        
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

            t = (Time.time - dtime) / time;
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

        IsDone = true;
    }

	private IEnumerator IWait()
	{
		// At 60 fps the fade-out has applied about 0.083 per frame for 60 frames, leaving roughly
		// (1 − 0.083)^60 ≈ 0.005 of the starting value before the elements are switched off.
		yield return new WaitForSeconds(1f);
		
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
		
		IsDone = true;
	}
}
