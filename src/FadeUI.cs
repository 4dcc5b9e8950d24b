/*
 * Fades a full-screen Image through static state that every FadeUI instance shares. In takes alpha
 * from 1 to 0 and then disables the image; Out takes it from 0 to 1. The overloads taking a time
 * set the duration, which resets to 1 second when a fade completes. Callers start a fade and then
 * poll IsDone.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(Image))]
[RequireComponent(typeof(CanvasRenderer))]
public class FadeUI : MonoBehaviour 
{
	public AnimationCurve fadeCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
	
	/// <summary>
	/// Static flags, so calling In or Out affects every FadeUI in the scene.
	/// </summary>
	private static bool _in, _out;
	private static float _fadeTime = 1f;
	private static float _time;
	private static bool _isDone = true;

	private Image image;
	
	public static bool IsDone {
		get { return _isDone;}
		set { _isDone = value;}
	}
	
	// Use this for initialization
	void Start () 
	{
		image = GetComponent<Image>();
	}
	
	void Update () 
	{
		if (IsDone)
			return;

		if(_in)
		{
			// s is (1/deltaTime) × deltaTime, which is 1 up to rounding. _time therefore advances
			// by deltaTime/_fadeTime: with _fadeTime 2 and deltaTime 0.02 that is 0.01 per frame,
			// or 100 frames.
			float fixedDeltaTile = 1f / Time.deltaTime;
			float s = fixedDeltaTile * Time.deltaTime;
			
			_time += (s * (Time.deltaTime / _fadeTime));
			_time = Mathf.Clamp01(_time);	
			float alpha = 1f - fadeCurve.Evaluate(_time);
			
			Color c = image.color;
			
			image.enabled = true;
			image.color = new Color(c.r, c.g, c.b, alpha);
			
			// Exact equality is reached because _time clamps at 1 and the curve evaluates to 1
			// there (the default curve's last key is (1,1)). A curve that ends elsewhere would
			// never finish.
			if(alpha == 0)
			{
				image.enabled = false;
				_in = false;

				_fadeTime = 1f;
				IsDone = true;
			}
		}
		
		if(_out)
		{
			float fixedDeltaTile = 1f / Time.deltaTime;
			float s = fixedDeltaTile * Time.deltaTime;
			
			_time += (s * (Time.deltaTime / _fadeTime));
			_time = Mathf.Clamp01(_time);	
			float alpha = 0 + fadeCurve.Evaluate(_time);
			
			Color c = image.color;
			
			image.enabled = true;
			image.color = new Color(c.r, c.g, c.b, alpha);
			
			if(alpha == 1)
			{
				_out = false;
				_fadeTime = 1f;
				IsDone = true;
			}
		}
	}
	
	public static void In() 
	{
		IsDone = false;
		_time = 0f;
		_in = true;
	}
	
	public static void Out() 
	{
		IsDone = false;
		_time = 0f;
		_out = true;
	}
	
	public static void In(float time) 
	{
		IsDone = false;
		_fadeTime = time;
		_time = 0f;
		_in = true;
	}
	
	public static void Out(float time) 
	{
		IsDone = false;
		_fadeTime = time;
		_time = 0f;
		_out = true;
	}
}
