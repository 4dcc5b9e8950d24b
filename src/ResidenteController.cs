/*
 * Shows a resident dialogue over a dimmed background. Show fades the dialogue in and pauses the
 * game and global audio. Hide fades it out and restores the HUD and audio. The static IsVisible
 * tells other scripts whether a dialogue is up; IsDone stays false from Show until three seconds
 * after the fade-out ends.
 */
using UnityEngine;
using System.Collections;

public class ResidenteController : MonoBehaviour {

	public UnityEngine.UI.Image background;
	public UnityEngine.UI.Image aviso;

	private Sprite sprite;

	float dtime;
	float stime;

	/// <summary>
	/// Fade duration in seconds; it divides elapsed time, so it must be above zero.
	/// </summary>
	public float time = 1.0f;

	private static bool _isVisible = false;
	public static bool IsVisible{get{return _isVisible;}set{_isVisible = value;}}

	private bool _isDone = true;
	public bool IsDone{get{return _isDone;}set{_isDone = value;}}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Keeps the sprite from the previous Show(Sprite) call.
	/// </summary>
	public void Show(){
		IsVisible = true;

		StartCoroutine(IShow());
	}

	public void Show(Sprite sprite){
		IsVisible = true;
		this.sprite = sprite;
		StartCoroutine(IShow());
	}

	public void Hide(){
		IsVisible = false;

		StartCoroutine(IHide());
	}

	IEnumerator IShow(){
		IsVisible = true;

		IsDone = false;

		EllaTia.Game.Paused = true;

		HUDTareas.Hide();
		HUDPuntaje.Hide();
		HUDBasuras.Hide();
		HUDPanel.Hide();

		EllaTia.Game.Sound2D("slide_in", 1.0f, 1.0f);

		// Audio pause and sprite swap wait until the current frame has finished rendering.
		yield return new WaitForEndOfFrame();

		AudioGlobal.Pause();

		aviso.sprite = sprite;

		background.enabled = true;
		aviso.enabled = true;

		float t = 0.0f;
		float dtime = Time.time;
		while(t<1.0f){

			// Fades complete after time/5 seconds, 0.2 s with the default of 1.
			float t1 = 5.0f * t;

			background.color = Color.Lerp(EllaTia.Game.ColorBlackAlphaZero, EllaTia.Game.ColorOpacity, t1);
			aviso.color = Color.Lerp(EllaTia.Game.ColorAlphaZero, Color.white, t1);
			aviso.rectTransform.localScale = Vector3.Lerp(aviso.rectTransform.localScale, Vector3.one, t1);

			t = (Time.time - dtime) / time;

			// g covers two units per time, so the wobble runs 5 sine periods per unit of g with
			// amplitude 0.05·e^(-5g).
			float g = (Time.time - dtime)/(time / 2);
			float A = 0.05f;
			float B = 5f;
			float A01 = A * Mathf.Exp(-B*g);
			float A02 = A01 * Mathf.Sin(10f*Mathf.PI*g);
			Vector3 scaleOut = A02 * Vector3.one;
			
			aviso.rectTransform.localScale = (Vector3.one) + scaleOut;

			yield return null;
		}
	}

	IEnumerator IHide(){

		IsVisible = false;

		HUDPuntaje.Show();
		HUDTareas.Show(false);
		HUDBasuras.Show(false);
		HUDPanel.Show();

		// Unpaused at the start of the fade-out, so play resumes while the dialogue fades.
		EllaTia.Game.Paused = false;

		EllaTia.Game.Sound2D("slide_out", 1.0f, 1.0f);

		yield return new WaitForEndOfFrame();

		AudioGlobal.Play(AudioGlobal.Clip.General);

		float t = 0.0f;
		float dtime = Time.time;
		while(t<1.0f){
			t = (Time.time - dtime) / time;

			background.color = Color.Lerp(EllaTia.Game.ColorOpacity, EllaTia.Game.ColorBlackAlphaZero, t);
			aviso.color = Color.Lerp(Color.white, EllaTia.Game.ColorAlphaZero, t);
			aviso.rectTransform.localScale = Vector3.Lerp(aviso.rectTransform.localScale, Vector3.zero, t);

			yield return null;
		}

		aviso.rectTransform.localScale = Vector3.zero;

		background.enabled = false;
		aviso.enabled = false;

		// Cooldown: IsDone turns true only three seconds after the dialogue is gone.
		yield return new WaitForSeconds(3.0f);

		IsDone = true;
	}

}
