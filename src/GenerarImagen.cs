/*
 * Apply only arms a flag; the next Update clones the refrence object under this one, hands it the
 * sprites list and fades in its first child, while Hide fades that child out once a clone exists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GenerarImagen : MonoBehaviour {

	public GameObject refrence;
	public List<Sprite> sprites;

	bool begin;
	GameObject sequence = null;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if (begin) {
			begin = false;
			sequence = (GameObject) Instantiate (refrence);
			sequence.transform.parent = transform;
			sequence.SetActive (true);
			// CanvasController.Start, which reads sprites, runs later than this, before the
			// clone's first Update.
			sequence.GetComponent < CanvasController> ().sprites = sprites;
			Image image0 = sequence.transform.GetChild(0).GetComponent<Image>();
			image0.GetComponent<FadeImagen>().Apply();
		}
	}

	public void Apply () {
		begin = true;
	}

	public void Hide () {
		if (sequence == null)
			return;
		Image image0 = sequence.transform.GetChild(0).GetComponent<Image>();
		image0.GetComponent<FadeImagen>().Hide();
	}
}
