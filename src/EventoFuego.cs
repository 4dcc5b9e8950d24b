/*
 * Runs the task sequence of EventoBombilla for an event that has no light to dim and no
 * Nivel1.IsMatinee check, so it fires whenever the game is unpaused and the player enters.
 * OnTriggerEnter pauses the game and starts IWait. IWait waits for a click on the generarImagen
 * child, plays optional feedback components, adds to the shared EventoBombilla.Score and marks a
 * HUD item chosen by scene and name. Here EliminarObj runs after the score increment.
 */
using UnityEngine;
using System.Collections;
using EllaTia;

public class EventoFuego : MonoBehaviour
{
	public GenerarImagen generarImagen;
	public Transform fire;
	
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
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Every event of this group sets Game.Paused, so this check keeps two sequences from
		// overlapping.
		if(Game.Paused) return;
		
		if(other.tag == "Player"){
			Game.Paused = true;
			
			// Turned off at once so re-entering the trigger cannot start a second IWait.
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
		// Blocks until the first child of the image object reports a click; that child needs a
		// CanvasEvent.
		while(!tr.GetComponent<CanvasEvent>().IsClicked()){
			yield return null;
		}
		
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
			// Releasing the clicking touch first means only a new touch or the C key, after a
			// second's pause, ends the congratulations.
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
					
		// Also unpauses when no Felicitaciones is attached.
		Game.Paused = false;
		
		Puntuacion puntuacion = GetComponent<Puntuacion>();
		if(puntuacion){
			puntuacion.Show();
		}
		
		PonerItem item = GetComponent<PonerItem>();
		if(item){
			item.Add();
		}
		
		GeneradorAgua ga = GetComponent<GeneradorAgua>();
		if(ga){
			ga.Stop();
		}
		
		EventoBombilla.Score ++;
		
		EliminarObj eliminarObj = GetComponent<EliminarObj>();
		// Runs after GeneradorAgua.Stop and the score increment, but before the HUD is shown
		// again.
		if(eliminarObj){
			eliminarObj.Apply();
		}
		
		HUDPuntaje.Show();
		HUDPanel.Show();
		HUDTareas.Show(false);
		HUDBasuras.Show(false);
		
		string s = name;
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
			if(s.Contains("Museo")){
				HUDBombillos.SetItem();
			}
			Destroy(gameObject, Game.DelayForDestroy);
		}
		else if(Application.loadedLevelName == Game.Nivel3){
			if(GetComponent<EventoVacas>()){
				GetComponent<EventoVacas>().Init();
			}
			
			// Vacas is tested first, so a name containing both Vacas and Fuego marks only
			// HUDBombillos; Cerca and Fuego both mark HUDLatas.
			if(s.Contains("Vacas")){
				HUDBombillos.SetItem();
			}
			else if(s.Contains("Cerca")){
				HUDLatas.SetItem();
			}
			else if(s.Contains("Fuego")){
				HUDLatas.SetItem();
			}			
			Destroy(gameObject, 10f);
		}
	}
}
