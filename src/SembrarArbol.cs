/*
 * Plants a tree where the player enters the trigger, then runs the click-to-continue sequence of
 * the other task events. OnTriggerEnter needs an unpaused game, the Player tag and
 * AreaRestringida.CanPlant. It spawns arbol, drops it onto the ground with a raycast and starts
 * IWait. IWait adds to EventoBombilla.Score and marks a HUD item from the object name in any
 * scene.
 */
using UnityEngine;
using System.Collections;
using EllaTia;

public class SembrarArbol : MonoBehaviour
{
	public GenerarImagen generarImagen;
	public Transform arbol;
	public Light bombillo;
	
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
		if(Game.Paused) return;
		
		// If CanPlant is false nothing happens, and the trigger stays armed for the next entry.
		if(other.tag == "Player" && AreaRestringida.CanPlant){
			Game.Paused = true;
			
			//Instanciar
			Transform go = (Transform)Instantiate(arbol, transform.position, arbol.rotation);
			
			//Busqueda del punto de contacto del objeto con el terreno
			RaycastHit hit;
			// Casts down up to 100 units from the new tree's pivot and lowers it by the hit
			// distance plus 0.15, leaving the pivot 0.15 below the hit point. For example, spawned
			// at y 5 with a hit 2 below, it ends at y 2.85. With no hit, it stays at the trigger's
			// height.
			if( Physics.Raycast( go.position, -Vector3.up, out hit, 100 ) ){
				
				float distance = hit.distance;
				go.position += new Vector3(0f, -(distance + 0.15f), 0f);
				
			}		
		    generarImagen.Apply();
			StartCoroutine(IWait());
		}
		else{						
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(Game.Paused) return;
		
		if(other.tag == "Player"){
		}
	}
	
	
	IEnumerator IWait()
	{
		yield return new WaitForSeconds(0.1f);
		
		Transform tr = generarImagen.transform.GetChild(0);
		while(!tr.GetComponent<CanvasEvent>().IsClicked()){
			yield return null;
		}
		turnOn = false;
		Game.Sound2D(Game.SndValidate, 1.5f, 1f);
		
		yield return null;
		Game.Sound2D(Game.SndSlideIn, 1f, 1f);
		// The collider is only disabled here, after the click; until then Game.Paused blocks
		// re-entry.
		collider.enabled = false;	
		yield return new WaitForSeconds(1f);
		
		Felicitaciones felicitaciones = GetComponent<Felicitaciones>();
		if(felicitaciones){
			felicitaciones.Show();
			yield return new WaitForSeconds(1f);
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
					
		Game.Paused = false;
		
		Puntuacion puntuacion = GetComponent<Puntuacion>();
		if(puntuacion){
			puntuacion.Show();
		}				
		
		
		EventoBombilla.Score ++;
		
		string s = name;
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
		else if(s.Contains("Arbol")){
			HUDGrifos.SetItem();
		}
		Destroy(gameObject, Game.DelayForDestroy);
	}
}
