/*
 * Fades an Image between two colors over a given time and reports completion through IsDone. With
 * auto set, Start takes the image's own color as `to` and a fully transparent copy of it as
 * `from`. Setting init makes the image start at `from`. Show goes from `from` to `to`, and Hide
 * goes back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ImageControllerUI : MonoBehaviour
{
	public bool auto = true;

	public bool init;

	public Color from, to;

	Image image;

	bool _isDone = false;

	public bool IsDone
	{
		get{ return _isDone; }
		set{ _isDone = value; }
	}

	void Start()
	{
		image = GetComponent<Image>();

		if(auto)
		{
			to = image.color;
			from = new Color(to.r,to.g,to.b,0f);
		}

		if(init)
			image.color = from;
	}

	public void Show(float time)
	{
		IsDone = false;

		StartCoroutine (IShow(time));
	}

	public void Hide(float time)
	{
		IsDone = false;

		StartCoroutine (IHide(time));
	}

	IEnumerator IShow(float time)
	{
		float t = 0f;
		
		float dtime = Time.time;
		
		while (t < 1f) 
		{
			// With time 0.5, t reaches 1 after half a second; IsDone is set only after the frame
			// in which t reaches 1.
			t = (Time.time - dtime) / time;
			
			Color c = from;
			Color d = to;
			
			image.color = Color.Lerp (c, d, t);
			yield return null;
		}

		IsDone = true;
	}

	IEnumerator IHide(float time)
	{
		float t = 0f;
		
		float dtime = Time.time;
		
		while (t < 1f) 
		{
			t = (Time.time - dtime) / time;
			
			Color c = from;
			Color d = to;
			
			image.color = Color.Lerp (d, c, t);
			yield return null;
		}
		
		IsDone = true;
	}



}
