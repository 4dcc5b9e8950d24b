/*
 * Runs an intro sequence of sprites in a pausing overlay, started by a Player-tagged collider
 * entering the trigger or by a direct call to Show. With useKey off, each page fades in and the
 * player pages with the Go and Back buttons; with it on, IStart loops through every sprite itself,
 * changing which HUD parts are shown per page and waiting for a fresh tap or C between pages. Both
 * paths end in IEnd, which fades out, unpauses and sets the static IsDone that other overlays
 * check before touching the HUD.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using EllaTia;

public class InfogramaIntroCollider : MonoBehaviour 
{
	public Image background;
	public Image infograma;

	public Button buttonGo;
	public Button buttonBack;

	public float time = 1f;

	public Sprite[] sprites;

	/// <summary>
	/// Page currently shown; stays -1 until Show sets it to 0.
	/// </summary>
	private int index = -1;

	public bool useKey;
	/// <summary>
	/// Set once the first page has faded in and never cleared, so the background fades in only the
	/// first time page 0 appears and stays opaque when paging back to it.
	/// </summary>
	private bool firstTime;

	private static bool _isDone = false;
	public static bool IsDone { get { return _isDone; } set { _isDone = value; } }

	private static bool _isVisible;
	public static bool IsVisible { get { return _isVisible; } set { _isVisible = value; } }

	void Update()
	{
	}

	void OnTriggerEnter(Collider other)
	{
		if (Game.Paused) return;

		if (other.tag == "Player")
		{
			Game.Paused = true;
			// Disabling the trigger keeps it from starting the sequence again once the game
			// unpauses.
			collider.enabled = false;

			other.GetComponent<MagoloSpline>().Stop();
			
			collider.enabled = false;

			Show();
		}
	}

	public void Show()
	{
		IsVisible = true;
		IsDone = false;

		TouchController.Visible(false);

		index = 0;

		Game.Paused = true;
		
		AudioGlobal.Pause();
		
		background.enabled = true;
		infograma.enabled = true;

		StartCoroutine(IStart());
	}

	IEnumerator IStart()
	{
		Game.Sound2D(Game.SndSlideIn, 1f, 1f);

		yield return new WaitForEndOfFrame();

		if (!useKey)
		{
			infograma.sprite = sprites[index];

			// On later pages both buttons appear before the fade; on page 0 only Go appears, after
			// the fade completes.
			if (index > 0)
			{
				buttonGo.enabled = true;
				buttonGo.image.enabled = true;
				buttonGo.interactable = true;
				buttonGo.image.color = Color.white;

				buttonBack.enabled = true;
				buttonBack.image.enabled = true;
				buttonBack.interactable = true;
				buttonBack.image.color = Color.white;
			}

			float t = 0f;
			
			float dtime = Time.time;
			
			while (t < 1f)
			{
				t = (Time.time - dtime)/time;
				
				float ta = 5f * t;

				// Lerp clamps ta, so the background and image are fully opaque at a fifth of time.
				if (index == 0 && !firstTime) background.color = Color.Lerp(Game.ColorBlackAlphaZero, Game.ColorOpacity, ta);
				infograma.color = Color.Lerp(Game.ColorAlphaZero, Color.white, ta);
				
				infograma.rectTransform.localScale = Vector3.Lerp(infograma.rectTransform.localScale, Vector3.one, ta);
				
				yield return null;
			}

			firstTime = true;

			if (index == 0)
			{
				buttonGo.enabled = true;
				buttonGo.image.enabled = true;
				buttonGo.interactable = true;
				buttonGo.image.color = Color.white;
			}
		}
		else
		{
			while (true)
			{
				infograma.sprite = sprites[index];

				if (index == 0)
				{
					HUDPuntaje.Show();
					HUDTareas.Hide();
					HUDBasuras.Hide();
				}
				else if (index == 1)
				{
					HUDTareas.Show(true);
					HUDPanel.Show();
					HUDBasuras.Hide();
				}
				else if (index == 2)
				{
					HUDTareas.Show(false);
					HUDTareas.Show(false);
					HUDBasuras.Show(true);
				}

				float t = 0f;
				
				float dtime = Time.time;
				
				while (t < 1f)
				{
					t = (Time.time - dtime)/time;
					
					float ta = 5f * t;
					
					if (index == 0 && !firstTime) background.color = Color.Lerp(Game.ColorBlackAlphaZero, Game.ColorOpacity, ta);
					infograma.color = Color.Lerp(Game.ColorAlphaZero, Color.white, ta);
					
					infograma.rectTransform.localScale = Vector3.Lerp(infograma.rectTransform.localScale, Vector3.one, ta);
					
					yield return null;
				}
				
				firstTime = true;

				yield return new WaitForSeconds(1f);

				while (Input.touchCount > 0)
				{
					yield return null;
				}

				yield return new WaitForSeconds(1f);

				while (!Input.GetKey(KeyCode.C) && Input.touchCount == 0)
				{
					yield return null;
				}

				Game.Sound2D(Game.SndValidate, 1f, 1f);

				// Advances after each confirmation; with three sprites the pages go 0, 1, 2 and
				// the third confirmation makes index 3, which ends the loop and starts IEnd.
				if (++index == sprites.Length)
				{
					HUDBasuras.Show(false);
					
					StartCoroutine(IEnd());
					break;
				}
			}
		}
	}

	IEnumerator IEnd()
	{
		Game.Paused = false;
		
		yield return new WaitForEndOfFrame();
		
		AudioGlobal.Play(AudioGlobal.Clip.General);

		buttonGo.enabled = false;
		buttonGo.image.enabled = false;

		buttonBack.enabled = false;
		buttonBack.image.enabled = false;

		float t = 0f;
		
		float dtime = Time.time;

		while (t < 1f)
		{
			t = (Time.time - dtime)/time;

			background.color = Color.Lerp(Game.ColorOpacity, Game.ColorBlackAlphaZero, t);
			infograma.color = Color.Lerp(Color.white, Game.ColorAlphaZero, t);
			
			infograma.rectTransform.localScale = Vector3.Lerp(infograma.rectTransform.localScale, Vector3.zero, t);
			
			yield return null;
		}
		
		infograma.rectTransform.localScale = Vector3.zero;

		background.enabled = false;

		infograma.enabled = false;

		IsVisible = false;

		TouchController.Visible(true);
		
		IsDone = true;
	}

	public void OnClicGo()
	{
		buttonGo.enabled = false;
		buttonGo.image.enabled = false;
		buttonGo.interactable = false;

		buttonBack.enabled = false;
		buttonBack.image.enabled = false;
		buttonBack.interactable = false;

		Game.Sound2D(Game.SndValidate, 1f, 1f);
		
		// On the last page Go finishes the sequence instead of advancing; with three sprites,
		// index 2 leads to IEnd.
		if (index < sprites.Length-1)
		{
			index++;

			StartCoroutine(IStart());
		}
		else
		{
			buttonGo.interactable = false;
			buttonBack.interactable = false;

			StartCoroutine(IEnd());
		}
	}
	
	public void OnClicBack()
	{
		buttonGo.enabled = false;
		buttonGo.image.enabled = false;
		buttonGo.interactable = false;

		buttonBack.enabled = false;
		buttonBack.image.enabled = false;
		buttonBack.interactable = false;

		Game.Sound2D(Game.SndValidate, 1f, 1f);
		
		// Back only steps when a previous page exists.
		if (index > 0)
		{
			buttonBack.enabled = false;
			buttonBack.image.enabled = false;
			buttonBack.interactable = false;

			index--;
			
			StartCoroutine(IStart());
		}
	}
}
