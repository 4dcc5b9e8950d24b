/*
 * Runs a card-matching minigame on UI images. Start captures each card's face sprite and sets
 * MAX_PARES. Init restores the faces and starts IStart, which fades in, shows the faces for four
 * seconds and then flips every card face down. Each accepted click runs ITurn, which reveals a
 * card and, once two are picked, asks EsPar. A match goes to IGood and, at the last pair, to IEnd;
 * a miss goes to IBad, which spends a move and ends through IEndBad at zero. IsReady gates clicks
 * during every animation, and MinijuegoSetting polls the static IsDone.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using EllaTia;

/// <summary>
/// asigar a la camara
/// </summary>

public class Concentrese : MonoBehaviour {
	// esto asignar al personaje
	public Transform player;

	// backheight las imagenes
	public Sprite backface;
	public Image background;
	/// <summary>
	/// MAX_PARES is half this count, so 12 cards give 6 pairs. Each card's object name must contain
	/// an integer after its first dot.
	/// </summary>
	public Image[] buttons;
	/// <summary>
	/// Seconds for each half of a flip; every flip loop divides elapsed time by it to get t from 0
	/// to 1.
	/// </summary>
	public float time = 0.5f;

	//la imagen del boton de exit
	public Image buttonExit;
	/// <summary>
	/// Face sprites that Start captures in array order before calling Game.Randomize. Init restores
	/// them by position, and ITurn picks from them by the number in a card's name.
	/// </summary>
	Sprite[] tempImages;

	// reservadas
	Image imageA;
	Image imageB;

	private bool _isReady = true;
	public bool IsReady
	{
		get
		{
			return _isReady;
		}
		set
		{
			_isReady = value;
		}
	}

	/// <summary>
	/// Static so MinijuegoSetting can poll it through the class. Init clears it, and IEnd, IEndBad
	/// and IExit each set it as their last step.
	/// </summary>
	private static bool _isDone = false;
	public static bool IsDone {
		get
		{
			 return _isDone;
		}
		set
		{
			_isDone = value;
		}
	}

	Vector3 backupPlayerPosition;
	Vector3[] LclPosition;

	public void Init()
	{
		IsDone = false;
		// Clicks wait for the faces to turn down; an earlier run's pairs, picks, spent cards and
		// turned faces start over.
		IsReady = false;
		pares = 0;
		imageA = null;
		imageB = null;
		for(int i=0; i<buttons.Length; i++)
		{
			buttons[i].sprite = tempImages[i];
			buttons[i].GetComponent<Button>().interactable = true;
		}
		this.GetComponent<ConcentreseMovimientos>().Init();
		Visible(true);
		StartCoroutine(IStart());
	}

	void Start()
	{
		MAX_PARES = buttons.Length/2;
		LclPosition = new Vector3[buttons.Length];
		tempImages = new Sprite[buttons.Length];
		for(int i=0; i<buttons.Length; i++)
		{
			LclPosition[i] = buttons[i].rectTransform.localPosition;
			tempImages[i] = buttons[i].sprite;
		}
		Game.Randomize(buttons);

	}

	void Update()
	{

	}

	/// <summary>
	/// Toggles both the Image and the Button on every card and on the exit control, so hidden cards
	/// cannot be clicked.
	/// </summary>
	void Visible(bool visible)
	{
		background.enabled = visible;
		for(int i=0; i<buttons.Length; i++)
		{
			buttons[i].enabled = visible;
			buttons[i].GetComponent<Button>().enabled = visible;
		}
		buttonExit.enabled = visible;
		buttonExit.GetComponent<Button>().enabled = visible;
	}
	public void Onclic(Image image)
	{
		if(!IsReady) return;
		if(Input.GetKey(KeyCode.Backspace)) return;

		StartCoroutine(ITurn(image));
	}


	public void OnCliExit()
	{
		Game.Sound2D(Game.SndValidate,1,1);
		IsReady = false;
		StartCoroutine(IExit());
	}

	//######################################################################
	// Funciones privadas
	//######################################################################
	IEnumerator IStart()
	{
		// Hides four HUD panels, fades in and brings back only the score. After four seconds of
		// showing faces, it turns all cards in two halves.
		backupPlayerPosition = player.position;
		AudioGlobal.Play(AudioGlobal.Clip.Minijuego1);

		HUDPuntaje.Hide();
		HUDPanel.Hide();
		HUDTareas.Hide();
		HUDBasuras.Hide();
		FadeUI.In();
		while(!FadeUI.IsDone)
		{
			yield return null;
		}
		HUDPuntaje.Show();

		yield return new WaitForSeconds(4);
		float t = 0, dtime = Time.time;
		while(t<1)
		{
			for(int i=0; i<buttons.Length; i++)
			{
				// Slerp starts from the current rotation each frame, so the turn eases out. t is
				// elapsed time over time; for example, 0.25 s into a 0.5 s half gives 0.5.
				buttons[i].rectTransform.localRotation = Quaternion.Slerp(
					buttons[i].rectTransform.localRotation,
					Quaternion.Euler(90*Vector3.up),t);
			}
			
			t = (Time.time - dtime)/this.time;
			yield return null;
		}
		for(int i=0; i<buttons.Length; i++)
		{
			buttons[i].sprite = backface;
		}
		
		t = 0;
		dtime = Time.time;
		while(t<1)
		{
			for(int i=0; i<buttons.Length; i++)
			{
				buttons[i].rectTransform.localRotation = Quaternion.Slerp(
					buttons[i].rectTransform.localRotation,
					Quaternion.Euler(0*Vector3.up),t);
			}
			
			t = (Time.time - dtime)/this.time;
			yield return null;
		}

		IsReady = true;
	}

	IEnumerator ITurn(Image image)
	{
		IsReady = false;
		// A picked card stops being interactable, so it cannot fill both slots.
		image.GetComponent<Button>().interactable = false;
		if(imageA == null)
		{
			imageA = image;
		}
		else if(imageB == null)
		{
			imageB = image;
		}

		// hacer un cubito
		float t = 0, dtime = Time.time;
		while(t<1)
		{

			image.rectTransform.localRotation =
				Quaternion.Slerp(
					image.rectTransform.localRotation,
					Quaternion.Euler(90*Vector3.up),t);
			
			t = (Time.time - dtime)/this.time;
			yield return null;
		}

		// The segment after the first dot, for example 7 for a name like x.7, selects the face
		// from tempImages.
		string[] aname = image.gameObject.name.Split('.');
		int index = int.Parse(aname[1]);
		image.sprite = tempImages[index];

		// hacer un cubito
		t = 0;
		dtime = Time.time;
		while(t<1)
		{
			
			image.rectTransform.localRotation =
				Quaternion.Slerp(
					image.rectTransform.localRotation,
					Quaternion.Euler(0*Vector3.up),t);
			
			t = (Time.time - dtime)/this.time;
			yield return null;
		}
		

		if(imageA != null && imageB != null)
		{
			if(EsPar())
			{
				Debug.Log("GOOD");
				StartCoroutine(IGood());
			}
			else
			{
				Debug.Log("BAD");
				StartCoroutine(IBad());
			}
		}
		else IsReady = true;
	}

	// **************************************************
	// si lleva dos imagenes entra acomparar
	// **************************************************
	bool EsPar()
	{
		// filtramos los nombres de los archivo
		string [] file1 = imageA.gameObject.name.Split('.');
		int d1 = int.Parse(file1[1]);

		string [] file2 = imageB.gameObject.name.Split('.');
		int d2 = int.Parse(file2[1]);

		// Cards 2k and 2k+1 pair in either order: 4 with 5 matches, but 5 with 6 does not. Only
		// indices 0 to 11 can match.
		if(d1 == 0 && d2 == 1 || d1 == 1 && d2 == 0) return true;
		else if(d1 == 2 && d2 == 3 || d1 == 3 && d2 == 2) return true;
		else if(d1 == 4 && d2 == 5 || d1 == 5 && d2 == 4) return true;
		else if(d1 == 6 && d2 == 7 || d1 == 7 && d2 == 6) return true;
		else if(d1 == 8 && d2 == 9 || d1 == 9 && d2 == 8) return true;
		else if(d1 == 10 && d2 == 11 || d1 == 11 && d2 == 10) return true;

		return false;
	}

	int pares = 0;
	int MAX_PARES = 0;

	/// <summary>
	/// Waits three frames and frees both slots, then either opens the gate or, on the final pair,
	/// keeps it shut and starts IEnd. Matched cards stay non-interactable.
	/// </summary>
	IEnumerator IGood()
	{
		Game.Sound2D(Game.SndValidate,1,1);
		yield return null;
		yield return null;
		yield return null;
		imageA = null;
		imageB = null;

		if(++pares == MAX_PARES)
		{
			IsReady = false;
			StartCoroutine(IEnd());
		}
		else IsReady = true;


	}


	/// <summary>
	/// Turns both picks back to the backface with the same two halves, makes them clickable again
	/// and spends one move.
	/// </summary>
	IEnumerator IBad()
	{
		Game.Sound2D(Game.SndSlideIn,1,1);
		yield return null;

		float t = 0, dtime = Time.time;
		while(t<1)
		{
			
			imageA.rectTransform.localRotation =
				Quaternion.Slerp(
					imageA.rectTransform.localRotation,
					Quaternion.Euler(90*Vector3.up),t);
			imageB.rectTransform.localRotation =
				Quaternion.Slerp(
					imageB.rectTransform.localRotation,
					Quaternion.Euler(90*Vector3.up),t);
			
			t = (Time.time - dtime)/this.time;
			yield return null;
		}

		imageA.sprite = backface;
		imageB.sprite = backface;

		// hacer un cubito
		t = 0;
		dtime = Time.time;
		while(t<1)
		{
			
			imageA.rectTransform.localRotation =
				Quaternion.Slerp(
					imageA.rectTransform.localRotation,
					Quaternion.Euler(0*Vector3.up),t);
			imageB.rectTransform.localRotation =
				Quaternion.Slerp(
					imageB.rectTransform.localRotation,
					Quaternion.Euler(0*Vector3.up),t);
			
			t = (Time.time - dtime)/this.time;
			yield return null;
		}

		imageA.GetComponent<Button>().interactable = true;
		imageB.GetComponent<Button>().interactable = true;

		// The count is 40 after Init. When it hits zero, IEndBad starts and the gate stays closed.
		this.GetComponent<ConcentreseMovimientos>().Restar();
		if(this.GetComponent<ConcentreseMovimientos>().ObtenerMovimientos()==0)
		{
			IsReady = false;
			StartCoroutine(IEndBad());
		}


		yield return null;
		imageA = null;
		imageB = null;
		// Input stays blocked once the lose sequence has started.
		IsReady = this.GetComponent<ConcentreseMovimientos>().ObtenerMovimientos()>0;
	}

	/// <summary>
	/// Shows the win message and waits at least 1.5 s for C or a touch. It then adds 100 points,
	/// fades out and hides the counter, message and cards before setting IsDone.
	/// </summary>
	IEnumerator IEnd()
	{

		ConcentreseMensajes cm = this.GetComponent<ConcentreseMensajes>();
		cm.Show();

		yield return new WaitForSeconds(1.5f);

		while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0){

			yield return null;
		}


		Game.Sound2D(Game.SndValidate,1,1);
		yield return null;
		HUDPuntaje.Add(100);

		yield return new WaitForSeconds(1);

		HUDPuntaje.Hide();
		HUDPanel.Hide();
		HUDTareas.Hide();
		HUDBasuras.Hide();

		AudioGlobal.Stop();
		FadeUI.Out();
		
		while(!FadeUI.IsDone)
		{
			yield return null;
		}
		this.GetComponent<ConcentreseMovimientos>().End();
		cm.Hide();
		Visible(false);

		yield return null;
		IsDone = true;

	}

	IEnumerator IEndBad()
	{
		Game.Sound2D(Game.SndValidate,1,1);
		yield return null;
		AudioGlobal.Stop();
		FadeUI.Out();
		
		while(!FadeUI.IsDone)
		{
			yield return null;
		}
		this.GetComponent<ConcentreseMovimientos>().End();
		Visible(false);
		
		yield return null;
		IsDone = true;
		
	}

	/// <summary>
	/// Quit ending: the loss teardown plus hiding the message, with one second before the cards
	/// disappear.
	/// </summary>
	IEnumerator IExit()
	{
		ConcentreseMensajes cm = this.GetComponent<ConcentreseMensajes>();

		Game.Sound2D(Game.SndValidate,1,1);
		yield return null;
		AudioGlobal.Stop();
		FadeUI.Out();
		
		while(!FadeUI.IsDone)
		{
			yield return null;
		}
		this.GetComponent<ConcentreseMovimientos>().End();
		cm.Hide();
		
		yield return new WaitForSeconds(1);

		Visible(false);
		
		yield return null;
		IsDone = true;
	}

}
