/*
 * Shows a notice image when the player bumps this collider and waits for a tap or the C key to
 * dismiss it. While the notice is up, the game is paused and touch controls are hidden. It stops
 * reacting once Collider1 sets the static go flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Collision1 : MonoBehaviour {

	public Image aviso;
	public Sprite sprite;

	private bool isExit;

	private bool _isDone = true;
	public bool IsDone{get{return _isDone;}set{_isDone = value;}}
	
	/// <summary>
	/// Static, so one value is shared by every instance; Collider1 sets it at the end of its
	/// sequence.
	/// </summary>
	public static bool go = false;

	private static bool _isVisible = false;
	public static bool IsVisible{get{return _isVisible;}set{_isVisible = value;}}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}

	IEnumerator IShow(){
		EllaTia.Game.Paused = true;

		TouchController.Visible(false);

		IsDone = false;

		aviso.enabled = true;
		EllaTia.Game.Sound2D(EllaTia.Game.SndSlideOut, 1.0f, 1.0f);
		
		yield return new WaitForEndOfFrame();

		aviso.sprite = sprite;
		IsVisible = true;

		float t = 0;
		float dtime = Time.time;
		while(t < 1.0f){

			t = (Time.time - dtime) / 1.0f;
			// Five times faster, so the fade-in finishes after 0.2 s.
			float t1 = 5.0f * t;

			aviso.color = Color.Lerp(EllaTia.Game.ColorAlphaZero, Color.white, t1);
			aviso.rectTransform.localScale = Vector3.Lerp(aviso.rectTransform.localScale, Vector3.one, t1);
			
			float g = (Time.time - dtime)/1.0f;
			float A = 0.05f;
			float B = 8f;
			// Decaying wobble with 8 sine periods per second. At g = 1/32 s, sin is 1 and
			// exp(-0.25) ≈ 0.78, so the scale is about 1.039.
			float A01 = A * Mathf.Exp(-B*g);
			float A02 = A01 * Mathf.Sin(16f*Mathf.PI*g);
			Vector3 scaleOut = A02 * Vector3.one;
						
			aviso.rectTransform.localScale = (Vector3.one) + scaleOut;
						
			yield return null;
		}
		// Waits for every finger to lift so the touch that moved the player does not dismiss it.
		while(Input.touchCount > 0){
			yield return null;
		}
		while(true){
			if(Input.GetKey(KeyCode.C) || Input.touchCount > 0)
				break;
			yield return null;
		}

		EllaTia.Game.Sound2D(EllaTia.Game.SndSlideOut, 1.0f, 1.0f);
		
		// The game is unpaused before the fade-out, so play resumes while the notice shrinks.
		EllaTia.Game.Paused = false;


		t = 0.0f;
		dtime = Time.time;
		while(t<1.0f){
			t = (Time.time - dtime) / 1.0f;
			aviso.color = Color.Lerp(Color.white, EllaTia.Game.ColorAlphaZero, t);
			aviso.rectTransform.localScale = Vector3.Lerp(aviso.rectTransform.localScale, Vector3.zero, t);
			yield return null;
		}
		IsVisible = false;
		aviso.rectTransform.localScale = Vector3.zero;
		aviso.enabled = false;



		IsDone = true;

		TouchController.Visible(true);
	}

	void OnCollisionEnter(Collision other){

		if(EllaTia.Game.Paused)	return;

		// Skipped while a notice is already running (IsDone false) or after go is set.
		if(other.transform.tag =="Player" && !go && IsDone){
			isExit = false;
			StartCoroutine(IShow());
		}
	}

}
