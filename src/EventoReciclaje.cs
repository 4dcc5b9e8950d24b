/*
 * Runs the shared task sequence: the player enters the trigger, the game pauses, and an image is
 * shown until its first child reports a click. After the click the light fades out, optional
 * feedback components play and EventoBombilla.Score rises. A HUD item picked from the scene and
 * the object name is then marked. Nivel3 and Nivel4 also start any attached EventoVacas.
 */
using UnityEngine;
using System.Collections;
using EllaTia;

public class EventoReciclaje : MonoBehaviour
{
	public GenerarImagen generarImagen;
	public Light bombillo;
	
	/// <summary>
	/// Cleared by IWait after the click; from then on Update fades bombillo every frame.
	/// </summary>
	private bool turnOn = true;
	
	// Use this for initialization
	void Start()
	{		
		
	}
	
	// Update is called once per frame
	void Update()
	{
		if(!turnOn && bombillo){      
			bombillo.intensity = Mathf.Lerp(bombillo.intensity, 0f, 5f * Time.deltaTime);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// There is no matinee check here; only the pause flag and the Player tag gate the event.
		if(Game.Paused) return;
		
		if(other.tag == "Player"){
			Game.Paused = true;
			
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
		// Polls every frame; Game.Paused stays set until the congratulation step is done.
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
			// Waits for the clicking touch to lift, then for a new touch or the C key after one
			// more second.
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
					
		// Covers the path where no Felicitaciones component exists.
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
		
		// Uses the shared counter owned by EventoBombilla.
		EventoBombilla.Score ++;
		
		HUDPuntaje.Show();
		HUDPanel.Show();
		HUDTareas.Show(false);
		HUDBasuras.Show(false);
		
		string s = name;
		// First matching substring wins, so the order of these tests decides the item.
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
			
			if(s.Contains("Vacas")){
				HUDBombillos.SetItem();
			}
			
			Destroy(gameObject, 10f);
		}
		else if(Application.loadedLevelName == Game.Nivel4){
			if(GetComponent<EventoVacas>()){
				GetComponent<EventoVacas>().Init();
			}
			
			// Tests the Recicleje spelling, the same one the Nivel4 branch of EventoBombilla uses.
			if(s.Contains("Recicleje")){
				HUDBombillos.SetItem();
			}
		}
	}
}
