/*
 * Shows a full-screen message. Show pauses the game and runs IShow, which fades in a dark
 * background and the infogram with a decaying wobble, then waits for C or a touch before calling
 * Hide. IHide unpauses, fades both out while shrinking the image, then disables them and sets
 * IsDone and IsVisible.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using EllaTia;

public class ConcentreseMensajes : MonoBehaviour {

	// la imagen de fondo se pone negra y se pone en el lugar donde estaba el cubo
	public Image background;

	// la imagen ya lleva las letras y los bordes
	public Image infograma;
	
	// el tiempon en que tarda en hacer la transicion
	public float time = 1;

	private static bool _isVisible = false;
	public static bool IsVisible {
		get
		{
			return _isVisible;
		}
		set
		{
			_isVisible = value;
		}
	}

	private bool _isDone = true;
	public bool IsDone
	{
		get
		{
			return _isDone;
		}
		set
		{
			_isDone = value;
		}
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
		Game.Sound2D(Game.SndSlideIn,1,1);
	}


	public void Hide()
	{
		StartCoroutine(IHide());
	}



	IEnumerator IShow()
	{
		Game.Paused = true;
		Game.Sound2D(Game.SndSlideIn,1,1);
		yield return new WaitForEndOfFrame();
		AudioGlobal.Pause();
		background.enabled = true;
		infograma.enabled = true;
		float t = 0;
		float dtime = Time.time;
		while(t<1)
		{
			t = (Time.time - dtime) / this.time;
			// ta runs five times faster than t, so the colour fades finish in the first fifth of
			// time; Color.Lerp clamps values past 1.
			float ta = t*5.0f;
			background.color = Color.Lerp(Game.ColorBlackAlphaZero, Game.ColorOpacity, ta);
			infograma.color = Color.Lerp(Game.ColorAlphaZero, Color.white, ta);
			infograma.rectTransform.localScale = Vector3.Lerp(infograma.rectTransform.localScale, Vector3.one, ta);

			// Damped wobble: scale is 1 + 0.05·e^(-5st)·sin(10π·st), with st as elapsed time over
			// half of time. With time 1, the swing starts within ±5% and crosses 1 every 0.05 s.
			float st = (Time.time - dtime) / (this.time/2);
			float A = 0.05f;
			float e = Mathf.Exp(-5 * st);
			float sin = Mathf.Sin(10 * Mathf.PI * st);
			Vector3 func = A * e * sin * Vector3.one;
			infograma.rectTransform.localScale = Vector3.one + func;

			yield return null;
		}

		yield return new WaitForSeconds(1);

		// Waits for every touch to lift and then another second, so a touch still held from
		// earlier cannot count as the dismiss press.
		while(Input.touchCount > 0){
			yield return null;
		}

		yield return new WaitForSeconds(1);

		while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0){
			
			yield return null;
		}

		Game.Sound2D(Game.SndValidate,1,1);
		Hide();
	}

	IEnumerator IHide()
	{	
		Game.Paused = false;
		Game.Sound2D(Game.SndSlideOut,1,1);
		yield return new WaitForEndOfFrame();
		AudioGlobal.Play(AudioGlobal.Clip.General);
		float t = 0;
		float dtime = Time.time;
		while(t<1)
		{
			t = (Time.time - dtime) / this.time;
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
	}
}
