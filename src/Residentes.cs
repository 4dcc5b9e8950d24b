/*
 * On player contact while the game is unpaused, turns off its trigger, pauses the game, and starts
 * this object's Matinees with situacion if one is attached.
 */
using UnityEngine;

public class Residentes :MonoBehaviour{

	public int situacion=0;

	private void Start () {
	}
	
	private void Update () {
	}

	private void OnTriggerEnter(Collider other){
		if (EllaTia.Game.Paused) {return;}
		if(other.tag=="Player"){
			collider.enabled=false;
			EllaTia.Game.Paused=true;
			if(GetComponent<Matinees>()){GetComponent<Matinees>().Init(situacion);}
		}
	}
}
