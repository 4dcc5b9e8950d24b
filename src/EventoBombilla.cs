/*
 * Runs a one-shot task event when the player enters this trigger. It pauses the game, shows an
 * image through generarImagen, waits for a click on that image, plays whichever optional feedback
 * components are attached, raises the shared score and marks a HUD item picked from the scene and
 * the object name. OnTriggerEnter does the gating and starts IWait, which does the rest across
 * frames; Update only dims the light once IWait clears turnOn. Game.Paused works as the shared
 * lock: it is set on entry and cleared after the congratulation step, and every trigger in this
 * group checks it first.
 */
using UnityEngine;
using System.Collections;
using EllaTia;

public class EventoBombilla : MonoBehaviour
{
	public GenerarImagen generarImagen;
	public Light bombillo;
	
	private bool turnOn = true;
	
	/// <summary>
	/// Static counter shared by the task events: EventoCerca, EventoFuego, EventoReciclaje and
	/// SembrarArbol also increment it through EventoBombilla.Score, and being static it keeps its
	/// value across scene loads.
	/// </summary>
	private static int _score = 0;
	public static int Score{
		get { return _score; }
		set { _score = value; }
	}
	
	// Use this for initialization
	void Start()
	{		
		
	}
	
	// Update is called once per frame
	void Update()
	{
		if(!turnOn && bombillo){      
			// Exponential fade: each frame keeps 1 - 5*dt of the intensity, which is about 0.917
			// at 60 fps, so after one second only about 0.5% of the starting intensity is left.
			bombillo.intensity = Mathf.Lerp(bombillo.intensity, 0f, 5f * Time.deltaTime);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(Game.Paused) return;
		
		if(!Nivel1.IsMatinee) return;
		
		if(other.tag == "Player"){
			Game.Paused = true;
			
			// Disabling the collider at once keeps this trigger from firing again while the
			// sequence runs.
			collider.enabled = false;
			Game.Sound2D(Game.SndSlideIn, 1.2f, 1f);
			
			generarImagen.Apply();
			StartCoroutine(IWait());
		}
	}
	
	
	
	IEnumerator IWait()
	{
		yield return new WaitForSeconds(0.1f);
		
		
		HUDPuntaje.Hide();
		HUDPanel.Hide();
		HUDTareas.Hide();
		HUDBasuras.Hide();
		
		Transform tr = generarImagen.transform.GetChild(0);
		// Polls once per frame until the first child of the image object reports a click; that
		// child must carry a CanvasEvent.
		while(!tr.GetComponent<CanvasEvent>().IsClicked()){
			yield return null;
		}
		turnOn = false;
		
		FadeBlack fb = GetComponent<FadeBlack>();
		if(fb){
			fb.Play();
		}
		Game.Sound2D(Game.SndValidate, 1.5f, 1f);
		
		yield return null;
		Game.Sound2D(Game.SndSlideIn, 1f, 1f);
		collider.enabled = false;	
		yield return new WaitForSeconds(1f);
		
		Felicitaciones felicitaciones = GetComponent<Felicitaciones>();
		if(felicitaciones){
			felicitaciones.Show();
			yield return new WaitForSeconds(1f);
			// First waits for any finger still down from the click to lift, then, after another
			// second, for a new touch or the C key, so the tap that closed the image does not also
			// close the congratulations.
			while(Input.touchCount > 0){
				yield return null;
			}
			
			yield return new WaitForSeconds(1f);
			while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0){
				yield return null;
			}
			Game.Paused = false;
			Game.Sound2D(Game.SndValidate, 1.5f, 1f);
			
			if(felicitaciones){
				felicitaciones.Hide();
			}
			yield return new WaitForSeconds(0.1f);
		}
					
		// Clears the pause on the path without Felicitaciones too, which never reaches the reset
		// inside the block above.
		Game.Paused = false;
		
		Puntuacion puntuacion = GetComponent<Puntuacion>();
		if(puntuacion){
			puntuacion.Show();
		}			
			
		PonerItem item = GetComponent<PonerItem>();
		if(item){
			item.Add();
		}
		
		EliminarObj eliminarObj = GetComponent<EliminarObj>();
		if(eliminarObj){
			eliminarObj.Apply();
		}
		
		GeneradorAgua ga = GetComponent<GeneradorAgua>();
		if(ga){
			ga.Stop();
		}
		
		Score ++;
		
		HUDPuntaje.Show();
		HUDPanel.Show();
		HUDTareas.Show(false);
		HUDBasuras.Show(false);
		
		string s = name;
		// Each chain is first-match-wins, so a name holding both Bombilla and Grifo marks only
		// HUDBombillos.
		if(Application.loadedLevelName == Game.Nivel1){
			if(s.Contains("Bombilla")){
				HUDBombillos.SetItem();
			}
			else if(s.Contains("Electro")){
				HUDElectricidad.SetItem();
			}
			else if(s.Contains("Grifo")){
				HUDGrifos.SetItem();
			}
			else if(s.Contains("Reciclaje")){
				HUDReciclaje.SetItem();
			}
			else if(s.Contains("Bolsas")){
				HUDBolsas.SetItem();
			}
			else if(s.Contains("Botellas")){
				HUDBotellas.SetItem();
			}
			else if(s.Contains("Desperdicios")){
				HUDDesperdicios.SetItem();
			}
			else if(s.Contains("Latas")){
				HUDLatas.SetItem();
			}
			Destroy(gameObject, Game.DelayForDestroy);
		}
		else if(Application.loadedLevelName == Game.Nivel2){
			if(s.Contains("Oso")){
				HUDBombillos.SetItem();
			}
			else if(s.Contains("Danta")){
				HUDGrifos.SetItem();
			}
			else if(s.Contains("Perezoso")){
				HUDElectricidad.SetItem();
			}
			else if(s.Contains("Venado")){
				HUDReciclaje.SetItem();
			}
			Destroy(gameObject, Game.DelayForDestroy);
		}
		else if(Application.loadedLevelName == Game.Nivel3){
			// In Nivel3 and later levels the object is destroyed after a fixed 10 seconds instead
			// of Game.DelayForDestroy.
			if(GetComponent<EventoVacas>()){
				GetComponent<EventoVacas>().Init();
			}
			
			if(s.Contains("Venenos1")){
				HUDBombillos.SetItem();
			}
			else if(s.Contains("Venenos2")){
				HUDGrifos.SetItem();
			}
			else if(s.Contains("Cerca1")){
				HUDElectricidad.SetItem();
			}
			else if(s.Contains("Cerca2")){
				HUDReciclaje.SetItem();
			}
			else if(s.Contains("Basurario")){
				HUDBolsas.SetItem();
			}
			else if(s.Contains("Aceite")){
				HUDBotellas.SetItem();
			}
			else if(s.Contains("Bombilla")){
				HUDDesperdicios.SetItem();
			}
			Destroy(gameObject, 10f);
		}
		else if(Application.loadedLevelName == Game.Nivel4){
			if(s.Contains("ReciclejeP1")){
				HUDBombillos.SetItem();
			}
			else if(s.Contains("ReciclejeP2")){
				HUDElectricidad.SetItem();
			}
			else if(s.Contains("ReciclejeP3")){
				HUDGrifos.SetItem();
			}
			else if(s.Contains("ReciclejeP4")){
				HUDReciclaje.SetItem();
			}
			
			// This second chain is independent of the first, so a name such as ReciclejeP1Grifo
			// marks two HUD items.
			if(s.Contains("Bombilla")){
				HUDBolsas.SetItem();
			}
			else if(s.Contains("Grifo")){
				HUDBotellas.SetItem();
			}
			else if(s.Contains("Electro")){
				HUDDesperdicios.SetItem();
			}
			Destroy(gameObject, 10f);
		}
		else if(Application.loadedLevelName == Game.Nivel5){
			if(s.Contains("Energia")){
				HUDBombillos.SetItem();
			}
			else if(s.Contains("Contaminado")){
				HUDElectricidad.SetItem();
			}
			else if(s.Contains("Arbol")){
				HUDGrifos.SetItem();
			}
			Destroy(gameObject, 10f);
		}
	}
}
