/*
 * Switches a river's refraction color between two values when the player enters or leaves this
 * trigger, and shows the river only while the player is inside.
 */
using UnityEngine;
using EllaTia;

public class Rio : MonoBehaviour {
	public Transform river;
	private static bool _change;
	private static bool _contaminado = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Change just records a request in static flags; the next Update of any instance writes
		// the matching color to its own river.
		if (_change) {
			_change = false;
			if (_contaminado) {
				river.renderer.material.SetColor("_RefrColor",new Color(0.16f,0.168f,0.13f,1.0f));
			}else{
				river.renderer.material.SetColor("_RefrColor",new Color(0.451f,0.502f,0.51f,1.0f));
			}
		}
	}

	public static void Change(bool contaminado) {
		_contaminado = contaminado;
		_change = true;
	}

	void OnTriggerEnter(Collider other) {
		if (Game.Paused) return;

		if(other.tag == "Player") {
			Change(true);
			river.renderer.enabled = true;
		}
	}
	
	void OnTriggerExit(Collider other) {
		if (Game.Paused) return;

		if(other.tag == "Player") {
			river.renderer.enabled = false;
			Change(false);
		}
	}
}
