/*
 * Fades a panel's color over `time` seconds. In goes from `to` to `from` and then disables the
 * panel. Out waits half a second, re-enables the panel and goes from `from` to `to`, leaving it
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FadeUITemporal : MonoBehaviour
{
	public Image panelFade;

	public Color from, to;

	bool _isDone = false;

	public bool IsDone
	{
		get{ return _isDone; }
		set{ _isDone = value; }
	}

	public float time = 1f;

	void Start()
	{

	}
	
	void Update()
	{
		
	}

	public void In()
	{
		StartCoroutine (IStart());
	}

	public void Out()
	{
		StartCoroutine (IEnd());
	}

	IEnumerator IStart()
	{
		float t = 0f;

		float dtime = Time.time;
		
		while (t < 1f) 
		{
			// With a time of 2, t = 0.5 halfway through; t passes 1 on the last frame, and Lerp
			// clamps it.
			t = (Time.time - dtime) / time;

			Color c = from;
			Color d = to;
			
			panelFade.color = Color.Lerp (d, c, t);
			yield return null;
		}
		
		panelFade.enabled = false;
	}

	IEnumerator IEnd()
	{
		yield return new WaitForSeconds (0.5f);

		float t = 0f;

		float dtime = Time.time;
		
		panelFade.enabled = true;
		
		while (t < 1f) 
		{
			t = (Time.time - dtime) / time;
			
			Color c = from;
			Color d = to;
			
			panelFade.color = Color.Lerp (c, d, t);
			yield return null;
		}
	}
}
