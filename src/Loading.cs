/*
 * Static Enable and Disable calls leave request flags that the next Update applies, turning the
 * background and the image on or off together.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour {
	public Image background;
	public Image image;

	private static bool show = false;
	private static bool hide = false;

	private void Start () {
	}
	
	private void Update () {
		if (show) {
			show=false;
			background.enabled=true; 
			image.enabled=true;
		}

		if (hide) {
			hide=false;
			image.enabled=false;
			background.enabled=false;
		}
	}

	public static void Enable(){
		hide = false;
		show = true;
	}

	public static void Disable(){
		show = false;
		hide = true;
	}
}
