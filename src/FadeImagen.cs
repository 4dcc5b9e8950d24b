/*
 * Fades an Image's color toward b when shown and toward a when hidden, easing a little each frame;
 * hiding also destroys the linked CanvasController's object after 1.5 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FadeImagen : MonoBehaviour {
	public CanvasController canvasController;
	public Color a = new Color(1f, 1f, 1f, 0f);
	public Color b = new Color(1f, 1f, 1f, 1f);
	bool play = false;
	bool show = false;
	Image image = null;
	public bool visible = true;
	public float smooth = 4; 

	// Use this for initialization
	void Start () {
		image = GetComponent<Image> ();
		// Whether the image starts enabled comes from visible, apart from the fade.
		image.enabled = visible;
	}
	
	// Update is called once per frame
	void Update () {
		if (!play)
			return;

		// Fading out runs at twice the rate: with smooth 4 and a 0.02 s frame it closes 16% of the
		// remaining gap per frame, against 8% when fading in.
		if (show)
			image.color = Color.Lerp (image.color, b,  smooth * Time.deltaTime);
		else
			image.color = Color.Lerp (image.color, a, 2 * smooth * Time.deltaTime);
	}

	/// <summary>
	/// IFade sets its flags before its first yield, so Apply takes effect at once, like Show.
	/// </summary>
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
