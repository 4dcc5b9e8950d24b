/*
 * Pause menu animated by coroutines. Show marks it visible and starts IShow, which pauses the
 * game, hides touch controls, pauses AudioController and fades the elements in over `time` seconds
 * before making the buttons clickable. Hide starts IHide, which resumes audio, fades out, disables
 * everything, restores touch controls, and only then unpauses and clears IsVisible. IsDone is
 * false from Show until IHide completes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using EllaTia;

public class GameEscape : MonoBehaviour 
{
	public Image background;
	public Image infograma;
	public Button buttonContinuar;
	public Button buttonSalir;
	public float time = 0.25f;

	/// <summary>
	/// Static, so it is shared by all GameEscape instances.
	/// </summary>
	private static bool _isVisible = false;
	private bool _isDone = true;

	public bool IsDone {
		get { return _isDone; }
		set { _isDone = value; }
	}

	public static bool IsVisible {
		get { return _isVisible; }
		set { _isVisible = value; }
	}

    void Start()
	{
	}
	
    void Update()
	{
	}
	
	public void Show()
	{
		IsVisible = true;

		IsDone = false;

		StartCoroutine(IShow());

		Game.Sound2D(Game.SndSlideOut, 1.0f);
	}
	
	/// <summary>
	/// IsVisible stays true and the game stays paused until IHide finishes.
	/// </summary>
	public void Hide()
	{
		StartCoroutine(IHide());

		Game.Sound2D(Game.SndSlideOut, 1.0f);
	}

    private IEnumerator IShow()
    {
        Game.Paused = true;
        
        TouchController.Visible(false);

        AudioController.Pause();
        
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
            // ta reaches 1 at t = 0.2. With time 0.25, the background and infograma are fully
            // shown after about 0.05 s, and the buttons after 0.25 s.
            float ta = 5 * t;
            background.color = Color.Lerp(Game.ColorBlackAlphaZero, Game.ColorOpacity, ta);
            infograma.color = Color.Lerp(Game.ColorAlphaZero, Color.white, ta);
            buttonSalir.image.color = Color.Lerp(Game.ColorAlphaZero, Color.white, t);
            buttonContinuar.image.color = Color.Lerp(Game.ColorAlphaZero, Color.white, t);
            // Lerps from the current scale, so the growth eases out instead of being linear.
            infograma.rectTransform.localScale = Vector3.Lerp(infograma.rectTransform.localScale, Vector3.one, ta);
            
            t = (Time.time - dtime) / time;
            yield return null;
        }
        
        buttonSalir.interactable = true;
        buttonContinuar.interactable = true;
    }
    
    private IEnumerator IHide()
    {
        // Waits one frame before resuming audio and starting the fade.
        yield return null;

        AudioController.Resume();
        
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
        
        TouchController.Visible(true);
        
		// Game.Paused clears only here, so GameController still treats the game as paused for the
		// whole fade-out.
		Game.Paused = false;
        IsDone = true;
		IsVisible = false;
    }
}
