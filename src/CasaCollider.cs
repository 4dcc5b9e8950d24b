/*
 * Shows a bouncing notice when the player enters this trigger, then waits for the player to accept
 * or leave. On acceptance it disables this collider and the parent collider and hides the
 * situation controller. Either way the notice then fades and shrinks out over one second.
 * IsVisible is static and shared by every instance, while IsDone is false for as long as the
 * coroutine runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using EllaTia;


public class CasaCollider : MonoBehaviour 
{
	public SituacionController situacionController;

	public Collider situacionColliderParent;

	public Image aviso;
	
	public Sprite sprite;

	static bool _isVisible = false;
	
	public static bool IsVisible
	{
		get{ return _isVisible; }
		set{ _isVisible = value; }
	}


	bool isExit;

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

	void OnTriggerEnter(Collider other)
	{
		if(EllaTia.Game.Paused)
			return;
		
		if(other.tag == "Player")
		{
			Show();

			situacionController.Hide();

			Nivel1.IsMatinee = true;
			Nivel1.Matinee = 1;
			
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(EllaTia.Game.Paused)
			return;
		
		if(other.tag == "Player")
		{
			// This only sets the flag; IShow reads it to end its wait and resets it afterward.
			isExit = true;
		}
	}

	public void Show()
	{
		StartCoroutine(IShow ());
	}

	IEnumerator IShow()
	{
		IsDone = false;
		
		aviso.sprite = sprite;

		aviso.enabled = true;
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndSlideOut, 1f, 1f);
		
		IsVisible = true;

		float t = 0f;
		
		float dtime = Time.time;
		
		while(t < 1f)
		{
			t = (Time.time - dtime)/1f;
			
			// Color runs five times faster than t, so the notice is fully opaque after 0.2 s while
			// the bounce continues to 1 s.
			float ta = 5f * t;
			
			aviso.color = Color.Lerp(EllaTia.Game.ColorAlphaZero, Color.white, ta);
			aviso.rectTransform.localScale = Vector3.Lerp(aviso.rectTransform.localScale, Vector3.one, ta);

			float ts = (Time.time - dtime)/1f;
			
			float A = 0.05f;
			
			// Scale is 1 + 0.05·e^(-8t)·sin(16πt): at t = 1/32 s that is about 1 + 0.05·0.78 ≈
			// 1.039, and by t = 1 the wobble has decayed to almost nothing.
			float e = Mathf.Exp(-8f * ts);
			float sin = Mathf.Sin(16f * Mathf.PI * ts);
			
			Vector3 func = A * e * sin  * Vector3.one;
			
			aviso.rectTransform.localScale = (Vector3.one + func);

			
			yield return null;
		}

		// Accepting with C or a touch turns off the triggers. Leaving first dismisses the notice.
		// Time spent paused does not end the wait.
		while(!Input.GetKey (KeyCode.C) && Input.touchCount == 0 && !isExit)
		{
			while(EllaTia.Game.Paused)
				yield return null;

			yield return null;
		}

		if(!isExit)
		{
			collider.enabled = false;

			situacionColliderParent.enabled = false;

			situacionController.Hide();

			EllaTia.Game.Sound2D("h2o", 1f, 1f);
		}

		isExit = false;
		
		t = 0f;
		
		dtime = Time.time;
		
		while(t < 1f)
		{
			t = (Time.time - dtime)/1f;

			aviso.color = Color.Lerp(Color.white, EllaTia.Game.ColorAlphaZero, t);
			aviso.rectTransform.localScale = Vector3.Lerp(aviso.rectTransform.localScale, Vector3.zero, t);

			yield return null;
		}

		aviso.rectTransform.localScale = Vector3.zero;

		aviso.enabled = false;
		
		IsVisible = false;
		
		IsDone = true;
	}

}
