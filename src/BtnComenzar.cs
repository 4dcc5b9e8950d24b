/*
 * Fades panelFade from transparent to its inspector colour over time seconds on OnClic, then sets
 * IsDone and loads the next scene via Game.NextLevel.
 */
using UnityEngine;
using UnityEngine.UI;
using EllaTia;
using System.Collections;

public class BtnComenzar : MonoBehaviour
{
	public Image panelFade;
	public Color from;
	public Color to;

	bool _isDone;
	public bool IsDone {
		get {
			return _isDone;
		}
		set {
			_isDone = value;
		}
	}
	
	public float time = 1f;
	
	void Start ()
	{
		to = panelFade.color;
		from = new Color (to.r, to.g, to.b, 0);
	}
	
	public void OnClic ()
	{
		StartCoroutine (IStart ());
	}
	
	IEnumerator IStart ()
	{
		panelFade.enabled = true;
		
		float t = 0;
		float dtime = Time.time;
		while (t < 1) {
			// With time 2, after 1 second t is 0.5, giving half opacity.
			t = (Time.time - dtime) / time;
			panelFade.color = Color.Lerp (from, to, t);
			yield return null;
		}
		IsDone = true;
		
		Game.NextLevel ();
	}
}
