/*
 * Shows a full-screen infographic over a darkened background while the game and global audio are
 * paused. Show starts the entrance coroutine, which fades and bounces the image in and then only
 * waits. Hide starts a separate coroutine that fades the image out, disables both images, resumes
 * general audio and unpauses. IsDone stays false from Show until Hide finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CasaInfograma : MonoBehaviour
{
	public Image background;

	public Image infograma;

	public Sprite sprite;

	static bool _isVisible = false;

	public static bool IsVisible
	{
		get{ return _isVisible; }
		set{ _isVisible = value; }
	}

	bool _show;

	bool _hide;

	bool _isDone = true;

	public bool IsDone
	{
		get{ return _isDone; }
		set{ _isDone = value; }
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

		_hide = false;
		_show = true;

		IsDone = false;

		infograma.sprite = sprite;

		StartCoroutine (IShow());

		EllaTia.Game.Sound2D(EllaTia.Game.SndSlideOut, 1f, 1f);
	}

	public void Hide()
	{
		_show = false;
		_hide = true;
		
		StartCoroutine (IHide());
		
		EllaTia.Game.Sound2D("slide_out", 1f, 1f);
	}

	IEnumerator IShow()
	{
		EllaTia.Game.Paused = true;

		AudioGlobal.Pause();

		background.enabled = true;
		infograma.enabled = true;

		Color op = EllaTia.Game.ColorOpacity;
		Color az = EllaTia.Game.ColorAlphaZero;
		Color bk = EllaTia.Game.ColorBlackAlphaZero;

		float t = 0f;

		float dtime = Time.time;

		while(t < 1f)
		{
			// Colors use ta = 5t with t measured over 3 s, so they are complete after 0.6 s, while
			// the loop itself lasts 3 s.
			t = (Time.time - dtime)/3f;

			float ta = 5f * t;

			background.color = Color.Lerp(bk, op, ta);
			infograma.color = Color.Lerp(az, Color.white, ta);
			infograma.rectTransform.localScale = Vector3.Lerp(infograma.rectTransform.localScale, Vector3.one, ta);

			// The bounce runs on half-speed time: at 0.1 s elapsed ts = 0.05, giving a scale of 1
			// + 0.05·e^(-0.25)·sin(π/2) ≈ 1.039.
			float ts = (Time.time - dtime)/2f;

			float A = 0.05f;

			float e = Mathf.Exp(-5f * ts);
			float sin = Mathf.Sin(10f * Mathf.PI * ts);
			
			Vector3 func = A * e * sin  * Vector3.one;
			
			infograma.rectTransform.localScale = (Vector3.one + func);

			yield return null;
		}

		// After the entrance the coroutine only idles for about 6.5 s before clearing _show;
		// nothing here hides the infographic.
		yield return new WaitForSeconds(5f);

		t = 0f;

		dtime = Time.time;

		while(t < 1f)
		{
			t = (Time.time - dtime)/0.5f;

			yield return null;
		}

		yield return new WaitForSeconds(1f);
		
		_show = false;
	}

	IEnumerator IHide()
	{
		AudioGlobal.Play(AudioGlobal.Clip.General);

		Color az = EllaTia.Game.ColorAlphaZero;

		float t = 0f;

		float dtime = Time.time;
		
		while (t < 1f) 
		{
			t = (Time.time - dtime) / 1f;

			infograma.color = Color.Lerp(Color.white, az, t);
			infograma.rectTransform.localScale = Vector3.Lerp(infograma.rectTransform.localScale, Vector3.zero, t);

			yield return null;
		}

		infograma.rectTransform.localScale = Vector3.zero;

		background.enabled = false;
		infograma.enabled = false;

		EllaTia.Game.Paused = false;

		IsDone = true;

		IsVisible = false;

		yield return new WaitForSeconds(2f);

		_hide = false;
	}
}
