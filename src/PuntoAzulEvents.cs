/*
 * Handles a pickup or event point. On entry, IShow pops in a notice and waits for a tap, the C key
 * or the player leaving. On a tap or key press, it disables this point's triggers and dispatches
 * on tipo. Agua and Comida run item coroutines that pause, show an item image and light one slot
 * in items. Minijuego and Situacion call Init on sibling components. Other tipo values only
 * disable the triggers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PuntoAzulEvents : MonoBehaviour {
	public enum Tipo {
		Agua,
		Comida,
		Mixto,
		Cajero,
		Situacion,
		Minijuego,
		SitioOculto
	};

	public Tipo tipo;

	public PuntoAzulController puntoAzulController;
	public Collider puntoAzulColliderParent;
	public Image aviso;
	public Sprite sprite;
	public Transform items;
	public Image item;

	public WarningEvents warningEvent;

	private bool isExit;

	private static bool _isVisible = false;
	private bool _isDone = true;
	public bool IsDone{ get { return _isDone; } set { _isDone = value; }}
	public static bool IsVisible{get{return _isVisible;}set{_isVisible = value;}}

	private Vector3 playerPosition;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){

		if(EllaTia.Game.Paused)	return;

		if(other.tag == "Player"){
			playerPosition = other.transform.position;
			// Also hides the blue-point banner if it is showing, so only one prompt is on screen.
			Show();
			if(PuntoAzulController.IsVisible)
				puntoAzulController.Hide();
		}
	}

	void OnTriggerExit(Collider other){

		if(EllaTia.Game.Paused)	return;

		if(other.tag == "Player"){
			// Read by IShow's wait loop; it means the player left without accepting.
			isExit = true;
		}
	}

	public void Show(){
		StartCoroutine(IShow());
	}

	IEnumerator IShow(){
		IsDone = false;
		
		aviso.enabled = true;
		EllaTia.Game.Sound2D(EllaTia.Game.SndSlideOut, 1.0f, 1.0f);
		
		// Defers the sprite swap until the current frame has finished rendering.
		yield return new WaitForEndOfFrame();
		
		aviso.sprite = sprite;
		IsVisible = true;
		
		float t = 0;
		float dtime = Time.time;
		while(t < 1.0f){
			
			t = (Time.time - dtime) / 1.0f;
			// Fade-in uses five times the clock, so it completes in 0.2 s; the wobble runs the
			// full second.
			float t1 = 5.0f * t;
			
			aviso.color = Color.Lerp(EllaTia.Game.ColorAlphaZero, Color.white, t1);
			aviso.rectTransform.localScale = Vector3.Lerp(aviso.rectTransform.localScale, Vector3.one, t1);
			
			float g = (Time.time - dtime)/1.0f;
			float A = 0.05f;
			float B = 8f;
			float A01 = A * Mathf.Exp(-B*g);
			float A02 = A01 * Mathf.Sin(16f*Mathf.PI*g);
			Vector3 scaleOut = A02 * Vector3.one;
			
			aviso.rectTransform.localScale = (Vector3.one) + scaleOut;
			
			yield return null;
		}

		while(true){
			if(Input.GetKey(KeyCode.C) || Input.touchCount > 0 || isExit)
				break;

			// Holds the prompt while something else has paused the game, so input made there does
			// not accept it.
			while(EllaTia.Game.Paused){
				yield return null;
			}

			yield return null;
		}

		// Accept path. This disables both this point's trigger and the parent trigger, so the
		// point fires only once.
		if(!isExit){
			//Detener el collider
			collider.enabled = false;
			puntoAzulColliderParent.enabled = false;

			EllaTia.Game.Sound2D("h2o", 1.0f, 1.0f);
			// The item coroutines are started, not awaited, so the notice fades out while they
			// run.
			switch(tipo){
			case Tipo.Agua:
				StartCoroutine(IAgua());
				break;
			case Tipo.Comida:
				StartCoroutine(IComida());
				break;
			case Tipo.Minijuego:
				GoMinijuego();
				break;
			case Tipo.Situacion:
				GoSituacion();
				break;
			}
		}

		isExit = false;
		
		t = 0.0f;
		dtime = Time.time;
		while(t<1.0f){
			t = (Time.time - dtime) / 1.0f;
			aviso.color = Color.Lerp(Color.white, EllaTia.Game.ColorAlphaZero, t);
			aviso.rectTransform.localScale = Vector3.Lerp(aviso.rectTransform.localScale, Vector3.zero, t);
			yield return null;
		}
		IsVisible = false;
		aviso.rectTransform.localScale = Vector3.zero;
		aviso.enabled = false;
		
		IsDone = true;
	}

	IEnumerator IAgua(){
		EllaTia.Game.Paused = true;

		item.enabled = true;

		float t = 0.0f;
		float dtime = Time.time;
		while(t<1.0f){
			// Color is set before t updates, so the first frame is fully transparent.
			item.color = Color.Lerp(EllaTia.Game.ColorAlphaZero, Color.white, t);	
			t = (Time.time - dtime) / 1.0f;
			yield return null;
		}
		while(true){
			if(Input.GetKey(KeyCode.C) || Input.touchCount > 0)
				break;
			yield return null;
		}

		EllaTia.Game.Paused = false;

		EllaTia.Game.Sound2D(EllaTia.Game.SndValidate, 1.0f, 1.0f);

		t = 0.0f;
		dtime = Time.time;
		while(t<1.0f){
			item.color = Color.Lerp(Color.white, EllaTia.Game.ColorAlphaZero, t);	
			t = (Time.time - dtime) / 1.0f;
			yield return null;
		}

		item.enabled = false;

		// Marks the first disabled child whose name contains agua and counts it. If every such
		// slot is already lit, nothing is counted.
		foreach(Transform tr in items){
			Image img = tr.GetComponent<Image>();
			if( img == null )	continue;

			if(img.gameObject.name.Contains("agua") && !img.enabled){

				//Contador
				GameController.AddItem(tipo);

				img.enabled = true;
				break;
			}
		}
	}

	IEnumerator IComida(){
		EllaTia.Game.Paused = true;
		
		item.enabled = true;
		
		float t = 0.0f;
		float dtime = Time.time;
		while(t<1.0f){
			item.color = Color.Lerp(EllaTia.Game.ColorAlphaZero, Color.white, t);	
			t = (Time.time - dtime) / 1.0f;
			yield return null;
		}
		while(true){
			if(Input.GetKey(KeyCode.C) || Input.touchCount > 0)
				break;
			yield return null;
		}
		
		EllaTia.Game.Paused = false;
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndValidate, 1.0f, 1.0f);
		
		t = 0.0f;
		dtime = Time.time;
		while(t<1.0f){
			item.color = Color.Lerp(Color.white, EllaTia.Game.ColorAlphaZero, t);	
			t = (Time.time - dtime) / 1.0f;
			yield return null;
		}
		
		item.enabled = false;
		
		foreach(Transform tr in items){
			Image img = tr.GetComponent<Image>();
			if( img == null )	continue;

			// Same slot search as IAgua, but for names containing comida.
			if(img.gameObject.name.Contains("comida") && !img.enabled){

				//Contador
				GameController.AddItem(tipo);

				img.enabled = true;

				break;
			}
		}
	}

	void GoMinijuego(){
		collider.enabled = false;
		GetComponent<MinijuegoSelection>().Init();
	}

	void GoSituacion(){
		collider.enabled = false;

		if(PuntoAzulController.IsVisible){
			puntoAzulController.Hide();
		}
		GetComponent<SituacionSelection>().Init();
	}
}
