/*
 * Plays an intro slideshow while the game is paused, then moves to the next level. After one
 * second, each sprite is revealed by fading panelFade to transparent, held until C or a touch,
 * then covered again. After the last sprite it sets IsDone and calls Game.NextLevel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Infograma_0_0_Initialize : MonoBehaviour
{
	public Image panelFade;
	
	public Image panelInfo;

	public Sprite[] sprites;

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
		panelFade.enabled = true;

		// The panel's color as set in the scene becomes the covered state `to`, and `from` is the
		// same color with zero alpha.
		to = panelFade.color;
		
		from = new Color(to.r,to.g,to.b,0f);
		
		StartCoroutine (IStart());
	}
	
	void Update()
	{
		
	}
	
	IEnumerator IStart()
	{
		EllaTia.Game.Paused = true;

		yield return new WaitForSeconds (1f);

		for(int i = 0; i < sprites.Length; i ++)
		{
			panelInfo.sprite = sprites[i];

			float t = 0f;
			
			float dtime = Time.time;
			
			while (t < 1f) 
			{
				t = (Time.time - dtime) / time;
				
				Color c = from;
				Color d = to;
				
				panelFade.color = Color.Lerp (d, c, t);
				yield return null;
			}
			
			// The key is checked only after the fade and the one-second wait, so with time = 1
			// each slide stays up for at least 3 s.
			yield return new WaitForSeconds (1f);

			while (!Input.GetKey (KeyCode.C) && Input.touchCount == 0) 
			{
				yield return null;
			}
			
			t = 0f;
			
			dtime = Time.time;
			
			while (t < 1f) 
			{
				t = (Time.time - dtime) / time;
				
				Color c = from;
				Color d = to;
				
				panelFade.color = Color.Lerp (c, d, t);
				yield return null;
			}
		}

		IsDone = true;

		EllaTia.Game.NextLevel ();

		yield return null;
	}
}
