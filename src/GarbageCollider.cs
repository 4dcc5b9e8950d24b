/*
 * Shows a bouncing notice when the player enters this trigger and hides the PuntoAzulController
 * panel if it is visible. If the player accepts with C or a touch before leaving, both colliders
 * are disabled and a second coroutine runs: it pauses the game, shows an item image until the next
 * C or touch, destroys the basura object and fades the item out. The notice fades out alongside
 * either way. IsVisible is static and shared by every instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using EllaTia;


public class GarbageCollider : MonoBehaviour 
{
	public PuntoAzulController puntoAzulController;

	public Collider puntoAzulColliderParent;

	public Image aviso;
	
	public Sprite sprite;
	
	public Transform basura;

	public Image item;
	
	static bool _isVisible = false;
	
	public static bool IsVisible
	{
		get{ return _isVisible; }
		set{ _isVisible = value; }
	}


	bool isExit;

	Vector3 playerPosition;
	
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
			playerPosition = other.transform.position;
			
			Show();
			
			if(PuntoAzulController.IsVisible)
			{
				puntoAzulController.Hide();
			}
			
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(EllaTia.Game.Paused)
			return;
		
		if(other.tag == "Player")
		{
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
		
		aviso.enabled = true;
		
		EllaTia.Game.Sound2D("slide_in", 1f, 1f);

		yield return new WaitForEndOfFrame ();

		aviso.sprite = sprite;
		
		IsVisible = true;

		float t = 0f;
		
		float dtime = Time.time;
		
		while(t < 1f)
		{
			t = (Time.time - dtime)/1f;

			// Color completes at 0.2 s, and the scale wobbles by 0.05·e^(-8t)·sin(16πt) around 1
			// for one second.
			float ta = 5f * t;

			aviso.color = Color.Lerp(EllaTia.Game.ColorAlphaZero, Color.white, ta);
			aviso.rectTransform.localScale = Vector3.Lerp(aviso.rectTransform.localScale, Vector3.one, ta);

			float ts = (Time.time - dtime)/1f;
			
			float A = 0.05f;
			
			float e = Mathf.Exp(-8f * ts);
			float sin = Mathf.Sin(16f * Mathf.PI * ts);
			
			Vector3 func = A * e * sin  * Vector3.one;
			
			aviso.rectTransform.localScale = (Vector3.one + func);

			
			yield return null;
		}

		while(!Input.GetKey (KeyCode.C) && Input.touchCount == 0 && !isExit)
		{
			// Time spent paused does not end the wait; only C, a touch or leaving the trigger
			// does.
			while(EllaTia.Game.Paused)
				yield return null;
			
			yield return null;
		}

		if(!isExit)
		{
			collider.enabled = false;

			puntoAzulColliderParent.enabled = false;

			EllaTia.Game.Sound2D("h2o", 1f, 1f);

			// IBasura runs on its own, so the notice below fades out while the item is shown.
			StartCoroutine(IBasura());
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
		
		IsVisible = false;

		aviso.rectTransform.localScale = Vector3.zero;

		aviso.enabled = false;
		
		IsDone = true;
	}
	
	IEnumerator IBasura()
	{
		EllaTia.Game.Paused = true;

		item.enabled = true;

		float t = 0f;
		
		float dtime = Time.time;
		
		while (t < 1f) 
		{
			// Color is set before t is updated, so each frame uses the previous frame's t.
			item.color = Color.Lerp(EllaTia.Game.ColorAlphaZero, Color.white, t);
			t = (Time.time - dtime) / 1f;
			yield return null;
		}

		// This wait starts only after the one-second fade-in, so a key still held from accepting
		// the notice satisfies it as soon as the fade-in ends.
		while (!Input.GetKey (KeyCode.C) && Input.touchCount == 0) 
		{
			yield return null;
		}
		
		EllaTia.Game.Paused = false;

		EllaTia.Game.Sound2D(EllaTia.Game.SndValidate, 1f, 1f);
		
		yield return null;
		
		Destroy(basura.gameObject);

		t = 0f;
		
		dtime = Time.time;
		
		while (t < 1f) 
		{
			item.color = Color.Lerp(Color.white, EllaTia.Game.ColorAlphaZero, t);
			t = (Time.time - dtime) / 1f;
			yield return null;
		}

		item.enabled = false;
	}

}
