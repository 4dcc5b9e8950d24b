/*
 * Slides an image's local position toward b when shown and toward a when hidden, easing a little
 * each frame at the smooth rate; hiding also destroys the linked CanvasController's object after
 * 1.5 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TranslateImage : MonoBehaviour {
	public CanvasController canvasController;
	public Vector3 a, b;
	bool play = false;
	bool show = false;
	Image image = null;
	public bool visible = true;
	public float smooth = 6; 
	
	// Use this for initialization
	void Start () {
		image = GetComponent<Image> ();
		image.enabled = visible;
	}
	
	// Update is called once per frame
	void Update () {
		if (!play)
			return;
		
		// With smooth 6 and a 0.02 s frame each step covers 12% of the remaining distance, so the
		// image closes in on the target without landing exactly on it.
		if (show)
			image.rectTransform.localPosition = Vector3.Lerp (image.rectTransform.localPosition, b,  smooth * Time.deltaTime);
		else
			image.rectTransform.localPosition = Vector3.Lerp (image.rectTransform.localPosition, a, smooth * Time.deltaTime);
	}

	public void Apply () {
		StartCoroutine (IFade());
	}
	
	public void Show () {
		show = true;
		play = true;
	}
	
	public void Hide () {
		show = false;
		play = true;
		StartCoroutine (IHide());
	}
	
	IEnumerator IFade() {
		show = true;
		play = true;
		yield return null;
	}
	
	IEnumerator IHide() {
		yield return new WaitForSeconds (1.5f);
		if (canvasController.gameObject)
			DestroyImmediate (canvasController.gameObject);
	}
}
