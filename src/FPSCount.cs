/*
 * Draws fps as a whole number in a 20×20 pixel box at the bottom-right corner of the screen, only
 * while show is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSCount : MonoBehaviour 
{
	public Light directionalLight;

	private const float MAX_SAMPLES = 10f;

	private int samples;
	private float acum, fps;
	private bool show;

	void Update () {}
	void OnGUI () 
	{
		if (!show)
			return;

		GUI.Label(new Rect(Screen.width - 20, Screen.height - 20, 20, 20), fps.ToString("0"));
	}
}
