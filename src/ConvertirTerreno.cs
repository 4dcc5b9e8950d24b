using UnityEngine;
using EllaTia;

public class ConvertirTerreno : MonoBehaviour {

	public bool convert = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// An Inspector toggle that acts once and then resets itself.
		if (convert) {
			convert = false;
			Game.ToTerrain(gameObject);
		}
	}
}
