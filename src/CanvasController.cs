/*
 * Assigns sprites from the sprites list to nested UI images and starts their fade and slide
 * components, either all at once (auto) or on request, walking the hierarchy depth first. Sprites
 * are handed out in visit order, so the list needs at least as many entries as images reached.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CanvasController : MonoBehaviour {

	public bool auto;
	public List<Sprite> sprites;
	/// <summary>
	/// Position of the next sprite to hand out; each image visited by EnableManual or EnableAuto
	/// advances it by one.
	/// </summary>
	int index;

	// Use this for initialization
	void Start () {

		if(auto)
			EnableAuto(transform);
		else
			EnableManual(transform);

		// Set back to zero after the walk, so a later Enable call starts again from sprites[0].
		index = 0;
	}

	// Update is called once per frame
	void Update () {

	}

	public void EnableManual(Transform tr) {

		foreach (Transform t in tr) {

			Image image = t.GetComponent<Image>();
			if (image) {
				image.sprite = sprites[index++];
				FadeImagen fade = image.GetComponent<FadeImagen>();
				TranslateImage tras = image.GetComponent<TranslateImage>();

				if(fade)
					image.GetComponent<FadeImagen>().Show();
				if(tras)
					image.GetComponent<TranslateImage>().Show();

				// Descends only below children that carry an Image, so a branch without one is
				// skipped; a child with two image children uses three consecutive sprites.
				EnableManual(t);
			}
		}
	}

	public void DisableManual(Transform tr) {
		
		foreach (Transform t in tr) {
			
			Image image = t.GetComponent<Image>();
			if (image) {
				FadeImagen fade = image.GetComponent<FadeImagen>();
				TranslateImage tras = image.GetComponent<TranslateImage>();
				
				if(fade)
					image.GetComponent<FadeImagen>().Hide();
				if(tras)
					image.GetComponent<TranslateImage>().Hide();
				
				DisableManual(t);
			}
		}
	}
	
	public void EnableAuto(Transform tr) {
		
		foreach (Transform t in tr) {
			
			Image image = t.GetComponent<Image>();
			if (image) {
				image.sprite = sprites[index++];
				image.GetComponent<FadeImagen>().Apply();
				if(image.GetComponent<TranslateImage>())
					image.GetComponent<TranslateImage>().Apply();
				EnableAuto(t);
			}
		}
	}

	public void Delete () {
		Destroy(gameObject);
	}

}
