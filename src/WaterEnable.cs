/*
 * Shows the waters renderers while the player is inside the trigger and hides them on exit. Every
 * callback does nothing while the game is paused.
 */
using UnityEngine;

public class WaterEnable : MonoBehaviour {
	public Transform[] waters;

	private void OnTriggerEnter(Collider other){
		if (EllaTia.Game.Paused) {return;}
		if(other.tag=="Player"){
			for(int a=0; a<waters.Length; a++){
				waters[a].renderer.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Stay turns them back on in every physics step, which covers an entry that happened while the
	/// game was paused.
	/// </summary>
	private void OnTriggerStay(Collider other){
		if (EllaTia.Game.Paused) {return;}
		if(other.tag=="Player"){
			for(int a=0; a<waters.Length; a++){
				waters[a].renderer.enabled = true;
			}
		}
	}
	
	private void OnTriggerExit(Collider other){
		if (EllaTia.Game.Paused) {return;}
		if(other.tag=="Player"){
			for(int a=0; a<waters.Length; a++){
				waters[a].renderer.enabled = false;
			}		
		}
	}
}
