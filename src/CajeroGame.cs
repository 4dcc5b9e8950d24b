/*
 * Runs a timed multiple-choice quiz on UI images. Init loads random question and answer sprites
 * for the loaded level, then the IStart coroutine walks through the questions one at a time: it
 * waits for a key or touch, then for an answer click or the CountDown timer. Update only fades the
 * question, answer and button images toward white or transparent, following flags the coroutine
 * sets, so every visibility change is gradual. OnClic records the chosen answer in ansI, and
 * didAction blocks clicks and hover sounds outside the answer window. The static IsDone lets other
 * scripts such as CajeroSetting poll for the end, and Finish and Finish2 end the quiz at once or
 * after a fade.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using EllaTia;

public class CajeroGame : MonoBehaviour {
	public Image background;
	public Image q;
	public Button[] btns;
	public Image[] ans;
	public Question[] questions;
	/// <summary>
	/// Order in which questions are shown; IStart rebuilds it as 0..n-1 and hands it to
	/// Game.Randomize.
	/// </summary>
	public int[] indexesQ;
	/// <summary>
	/// Original local positions of the answer images, captured once and reordered before each
	/// question so the answers appear in different slots.
	/// </summary>
	public Vector3[] positionImgA;
	public int maximoNumeroPreguntas = 5;

	/// <summary>
	/// Answer number parsed from the clicked button's name; 0 means no answer yet and only 1
	/// scores.
	/// </summary>
	private int ansI;
	/// <summary>
	/// Incremented for each correct answer; Init does not reset it.
	/// </summary>
	private int respuestasBuenas;
	
	[HideInInspector] public bool play;
	/// <summary>
	/// Static, so it is shared by every CajeroGame and can be read by CajeroSetting without an
	/// instance.
	/// </summary>
	private static bool _isDone = false;
	public static bool IsDone { get { return _isDone; } set { _isDone = value; } }
	private bool showQuestion;
	private bool showAnswers;
	private bool showButtons;
	private bool hideQuestion;
	private bool hideAnswers;
	private bool hideButtons;
	private float dtime;
	/// <summary>
	/// Starts true so clicks and hover sounds are ignored until IStart opens the answer window.
	/// </summary>
	private bool didAction = true;
	/// <summary>
	/// Set from outside to abort; IStart checks it in its waits and breaks out of the question
	/// loop, going straight to the fade-out.
	/// </summary>
	public bool exit;

	[System.Serializable]
	public class Question {
		public Sprite spriteQuestion;
		public Sprite[] spritesAnswer;
	}

	void Start ()
	{
	}

	void Update ()
	{
		if (play == false) return;
		// Frame-rate scaled lerp factor: at 60 fps s is about 0.083, so each frame closes roughly
		// 8% of the remaining gap to the target colour.
		float s = 5f * Time.deltaTime;

		// question
		if (showQuestion){
			q.color = Color.Lerp (q.color, Color.white, s);
		}else{
			q.color = Color.Lerp (q.color, Game.ColorAlphaZero, s);
		}

		// answers
		if (showAnswers){
			for (int i = 0; i < ans.Length; i++){
				ans[i].color = Color.Lerp (ans[i].color, Color.white, s);
			}
		}else{
			for (int i = 0; i < ans.Length; i++){
				ans[i].color = Color.Lerp (ans[i].color, Game.ColorAlphaZero, s);
			}
		}

		// buttons
		if (showButtons){
			for (int i = 0; i < btns.Length; i++){
				btns[i].image.color = Color.Lerp (btns[i].image.color, Color.white, s);
			}
		}else{
			for (int i = 0; i < btns.Length; i++){
				btns[i].image.color = Color.Lerp (btns[i].image.color, Game.ColorAlphaZero, s);
			}
		}

		// hide
		if (hideQuestion) q.color = Color.Lerp (q.color, Game.ColorAlphaZero, s);
		if (hideAnswers) for (int i = 0; i < ans.Length; i++) ans[i].color = Color.Lerp (ans[i].color, Game.ColorAlphaZero, s);
		if (hideButtons) for (int i = 0; i < btns.Length; i++) btns[i].image.color = Color.Lerp (btns[i].image.color, Game.ColorAlphaZero, s);
	}

	public void Init ()
	{
		IsDone = false;
		// Defaults for a scene that matches no level: numbers 1 to 9 and an empty path, giving
		// names like "Sprites/3".
		int count = 10;
		string path = string.Empty;

		if ( Application.loadedLevelName == Game.Nivel1 ){
			count = 96;
			path = "preguntas_n1/n1q";
		}
		else if ( Application.loadedLevelName == Game.Nivel2 ){
			count = 98;
			path = "preguntas_n2/n2q";
		}
		else if ( Application.loadedLevelName == Game.Nivel3 ){
			count = 125;
			path = "preguntas_n3/n3q";
		}
		else if ( Application.loadedLevelName == Game.Nivel4 ){
			count = 99;
			path = "preguntas_n4/n4q";
		}
		else if ( Application.loadedLevelName == Game.Nivel5 ){
			count = 100;
			path = "preguntas_n5/n5q";
		}

		for (int q = 0; q < questions.Length; q++){
			string number = (q+1).ToString();
			// Integer Random.Range excludes its upper bound, so on Nivel1 numbers run 1 to 95; for
			// example 7 loads "Sprites/preguntas_n1/n1q7" and answers "n1q7a1" to "n1q7a3".
			number = Random.Range (1, count).ToString ();
			string file = "Sprites/" + path + number;
			Debug.Log (file);
			questions[q].spriteQuestion = Resources.Load<Sprite>(file);

			// Exactly three answers are loaded, so each spritesAnswer array needs at least three
			// slots.
			for (int a = 0; a < 3; a++){
				string indexA = (a+1).ToString();
				file = "Sprites/" + path + number + "a" + indexA;
				questions[q].spritesAnswer[a] = Resources.Load<Sprite>(file);
			}
		}

		// play must be true before the coroutine starts, since Update and the first wait loop in
		// IStart both check it.
		play = true;
		StartCoroutine (IStart ());
	}

	public void OnClic (Button button){
		if (didAction) return;
		Game.Sound2D (Game.SndValidate, 1f, 1f);

		// Button names need a dot followed by an integer, e.g. "Respuesta.2" gives ansI = 2.
		string[] splitting = button.name.Split ('.');
		string indexA = splitting[1];
		
		ansI = int.Parse(indexA);
	}

	public void Hover (){
		if (didAction) return;
		Game.Sound2D (Game.SndMouseOver, 1f, 1f);
	}

	IEnumerator IStart ()
	{
		float t = 0;
		float dtime = Time.time;
		
		// activate background
		background.enabled = true;

		// randomize
		indexesQ = new int[questions.Length];
		for (int i = 0; i < indexesQ.Length; i++) indexesQ[i] = i;
		Game.Randomize (indexesQ);
		
		// save positions
		positionImgA = new Vector3[ans.Length];
		for (int i = 0; i < ans.Length; i++){
			positionImgA[i] = ans[i].rectTransform.localPosition;
		}
		
		// countdown
		CountDown cof = GetComponent<CountDown> ();
		// CountDown must sit on this same GameObject.
		cof.Reset ();

		HUDBotellas.Hide ();
		HUDBolsas.Hide ();
		HUDBasuras.Hide ();
		HUDDesperdicios.Hide ();
		HUDLatas.Hide ();

		AudioGlobal.Play (AudioGlobal.Clip.Cajero1);
		// Polling FadeUI.IsDone after FadeUI.In means the first question appears only once the
		// fade has finished.
		FadeUI.In ();
		while (FadeUI.IsDone == false) yield return null;
		
		HUDPuntaje.Show ();
		for (int i = 0; i < questions.Length; i++){
			// reset
			cof.Reset ();
			ansI = 0;
			exit = false;
			
			// repositions
			Game.Randomize (positionImgA);
			for (int j = 0; j < ans.Length; j++){
				ans[j].rectTransform.localPosition = positionImgA[j];
			}
			
			// start
			q.enabled = true;
			q.sprite = questions[indexesQ[i]].spriteQuestion;
			// spritesAnswer[j] goes to ans[j]; only the positions were reordered, so ans needs at
			// least as many entries as spritesAnswer.
			for (int j = 0; j < questions[indexesQ[i]].spritesAnswer.Length; j++) ans[j].sprite = questions[indexesQ[i]].spritesAnswer[j];
			for (int j = 0; j < ans.Length; j++) ans[j].enabled = true;
			for (int j = 0; j < btns.Length; j++) btns[j].image.enabled = true;
			showQuestion = true;
			
			// Single-frame yields stagger the fade-ins: question first, buttons a frame later,
			// then the press-C prompt (option 1).
			yield return null;
			showButtons = true;

			yield return null;
			GetComponent<CajeroRespuestas>().Show (1);
			yield return null;
			didAction = false;
			
			// wait little time or key
			t = 0;
			dtime = Time.time;
			// Ends when C is held, a touch is present at the check, exit is set, or t reaches
			// 1.05; since t is elapsed seconds / 120, that is about 126 seconds.
			while (Input.GetKey (KeyCode.C) == false && Input.touchCount == 0 && t < 1.05f && exit == false){
				t = ((Time.time - dtime) / 120);

				// Holds here while any finger stays down.
				while (Input.touchCount > 0){
					yield return null;
				}
				yield return null;

				// Clearing play ends the coroutine here, skipping the fade-out and IsDone.
				if (play == false) yield break;
			}
			
			showAnswers = true;
			
			yield return null;
			for (int j = 0; j < btns.Length; j++) btns[j].enabled = true;
			GetComponent<CajeroRespuestas>().Hide (1);
			cof.Init ();
			didAction = false;
			
			// Answer window: ends on a click (ansI non-zero), when the countdown reports done, or
			// on exit.
			while (ansI == 0 && cof.IsDone == false && exit == false){
				yield return null;
			}
			if (exit == true) break;
			// Locks input again so clicks during feedback cannot change ansI.
			didAction = true;
			
			// A timeout scores nothing and shows no feedback panel.
			if (cof.IsDone == true){
				cof.Finish ();
				Debug.Log ("Timeup");
			}else{
				cof.Finish ();
				// Only answer 1 adds 100 points; any other number shows the wrong-answer panel
				// (option 3).
				if (ansI == 1){
					respuestasBuenas++;
					Debug.Log ("BUENO");
					GetComponent<CajeroRespuestas>().Show (2);
					// The half-second pause keeps a key or touch still held from the earlier wait
					// from dismissing the feedback at once.
					yield return new WaitForSeconds (0.5f);
					while (Input.GetKey (KeyCode.C) == false && Input.touchCount == 0) yield return null;
					GetComponent<CajeroRespuestas>().Hide (2);
					HUDPuntaje.Add (100);
				}else{
					Debug.Log ("MALO");
					GetComponent<CajeroRespuestas>().Show (3);
					yield return new WaitForSeconds (0.5f);
					while (Input.GetKey (KeyCode.C) == false && Input.touchCount == 0) yield return null;
					GetComponent<CajeroRespuestas>().Hide (3);
				}
			}
			yield return new WaitForSeconds (1f);
			
			// question
			showQuestion = false;

			yield return null;
			showAnswers = false;

			yield return null;
			showButtons = false;

			yield return null;
			// Disabling the Button components after the fade flags clear stops further clicks on
			// invisible buttons.
			for (int j = 0; j < btns.Length; j++) btns[j].enabled = false;

			t = 0;
			dtime = Time.time;
			// Pause between questions: t = elapsed / 1.5 reaches 1 after 1.5 seconds, or exit cuts
			// it short.
			while (exit == false && t < 1f){
				t = ((Time.time - dtime) / 1.5f);
				yield return null;
			}
			if (exit == true) break;

			// next
			yield return null;
		}
		HUDPuntaje.Hide ();

		AudioGlobal.Stop ();
		FadeUI.Out ();
		while (FadeUI.IsDone == false) yield return null;

		// all (again)
		cof.Finish ();
		cof.End ();
		showQuestion = false;
		yield return null;
		showAnswers = false;
		yield return null;
		showButtons = false;
		yield return null;
		
		// wait for fx buttons
		yield return new WaitForSeconds (1f);
		
		// all off
		q.enabled = false;
		
		// answers
		for (int j = 0; j < ans.Length; j++) ans[j].enabled = false;
		for (int j = 0; j < btns.Length; j++) btns[j].image.enabled = false;
		for (int j = 0; j < btns.Length; j++) btns[j].enabled = false;
		background.enabled = false;
		
		// IsDone turns true one second before play turns false, so a poller such as CajeroSetting
		// resumes while Update still runs for that second.
		IsDone = true;
		
		yield return new WaitForSeconds (1f);
		play = false;
	}

	/// <summary>
	/// Immediate end with no fade: disables the images and buttons, sets their colours to
	/// transparent so a later re-enable starts invisible, and raises IsDone.
	/// </summary>
	public void Finish (){
		q.enabled = false;
		for (int i = 0; i < ans.Length; i++) ans[i].enabled = false;
		for (int i = 0; i < btns.Length; i++) btns[i].enabled = false;
		
		q.color = Game.ColorAlphaZero;
		for (int i = 0; i < ans.Length; i++) ans[i].color = Game.ColorAlphaZero;
		for (int i = 0; i < btns.Length; i++) btns[i].image.color = Game.ColorAlphaZero;

		background.enabled = false;
		IsDone = true;
	}

	/// <summary>
	/// Same end state as Finish, but reached after FadeUI.Out and the staggered fade flags; play is
	/// cleared a second later.
	/// </summary>
	public void Finish2 (){
		StartCoroutine (IFinish2 ());
	}

	IEnumerator IFinish2 ()
	{
		AudioGlobal.Stop ();
		FadeUI.Out ();
		while (FadeUI.IsDone == false) yield return null;

		showQuestion = false;
		yield return null;
		showAnswers = false;
		yield return null;
		showButtons = false;
		yield return null;
		
		// all off
		q.enabled = false;
		
		// answers
		for (int j = 0; j < ans.Length; j++) ans[j].enabled = false;
		// Unity's overloaded bool test skips buttons that are unassigned or destroyed.
		for (int j = 0; j < btns.Length; j++) if (btns[j]) btns[j].enabled = false;
		
		q.color = Game.ColorAlphaZero;
		for (int i = 0; i < ans.Length; i++) ans[i].color = Game.ColorAlphaZero;
		for (int i = 0; i < btns.Length; i++) if (btns[i]) btns[i].image.color = Game.ColorAlphaZero;
		
		background.enabled = false;
		
		for (int j = 0; j < btns.Length; j++) if (btns[j].image) btns[j].image.enabled = false;
		
		Debug.Log ("APAGADOS");
		q.enabled = false;
		for (int j = 0; j < btns.Length; j++) if (btns[j].image) btns[j].image.enabled = false;
		background.enabled = false;
		
		IsDone = true;
		
		yield return new WaitForSeconds (1f);
		play = false;
	}
}
