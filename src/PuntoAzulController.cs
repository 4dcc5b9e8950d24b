/*
 * Slides a banner from transform a to b and back. Update runs a small state machine driven by the
 * static _show and _hide flags and the time stamp dtime set by Show and Hide. Hidden clears the
 * banner without sound and without resetting the timer.
 */
using UnityEngine;

public class PuntoAzulController : MonoBehaviour {

	public GUITexture aviso;
	
	public Transform a;
	public Transform b;
	
	private static bool _hide;

	static float dtime;
	static float stime;
	
	private static bool _show = false;
	private static bool _isVisible;

	public static bool IsVisible{get{return _isVisible;}set{_isVisible = value;}}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(_show){
			// Slide takes 0.5 s. stime is refreshed on every sliding frame, so the bounce clock
			// starts when the slide ends.
			float dt = (Time.time - dtime)/0.5f;
			
			if(dt < 1.0f){
				aviso.transform.localPosition = Vector3.Lerp(a.localPosition, b.localPosition, dt);
				stime = Time.time;
			}else{
				float t = Time.time - stime;
				float A = 0.08f;
				float B = 5f;
				float A01 = A * Mathf.Exp(-B*t);
				// Vertical bob of amplitude 0.08·e^(-5t), with two sine periods per second; only
				// half of it is applied.
				float A02 = A01 * Mathf.Sin(4f*Mathf.PI*t);
				Vector3 scaleOut = A02*(new Vector3(0f,1f,0f));
				
				aviso.transform.localPosition = b.localPosition+(new Vector3(0f,scaleOut.y/2f,0f)); 				
			}
		}
		
		if(_hide){
			float dt = (Time.time - dtime)/0.5f;
			aviso.transform.localPosition = Vector3.Lerp(b.localPosition, a.localPosition, dt);
			
			// dt above 2 is one second after Hide: the slide took 0.5 s, and Lerp holds at a after
			// that.
			if(dt > 2.0f){
				aviso.enabled = false;
				aviso.texture = null;
				_hide = false;
				_show = false;
			}
		}
	}
	
	public void Show(){

		IsVisible = true;

		aviso.enabled = true;
		_hide = false;
		_show = true;
		EllaTia.Game.Sound2D("slide_out", 1.0f, 1.0f);
		dtime = Time.time;
	}
	public void Hide(){

		IsVisible = false;

		_show = false;
		_hide = true;
		EllaTia.Game.Sound2D("slide_out", 1.0f, 1.0f);
		dtime = Time.time;
	}
	/// <summary>
	/// Reuses the last dtime. If more than a second has passed since the last Show or Hide, the
	/// next Update snaps to a and disables at once.
	/// </summary>
	public static void Hidden(){
		IsVisible = false;
		_show = false;
		_hide = true;
	}

}
