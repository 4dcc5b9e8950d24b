/*
 * Drives a side panel that slides between three positions and a toggle button that rotates, with
 * state in static fields so other scripts can call Show, Hide and SetItem without an instance.
 * Each frame the panel eases toward open (x 0), collapsed (x -215) or off screen (minus the
 * reference width), and each items image is enabled once its slot is complete.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent (typeof (HUDControl))]
public class HUDBolsas : MonoBehaviour {

	private const float smooth = 5.0f;
	public CanvasScaler canvasScaler;
	public RectTransform hud;
	public Button button;
	public Image[] items;
	public Image[] images;
	static bool show;
	static bool visible;
	static int index;
	int flip = 1;
	
	static bool[] completes = null;
	
	
	// Use this for initialization
	void Start () {
		show = false;
		visible = false;
		index = 0;

		// SetItem needs this Start to have run, since completes is created here with one slot per
		// entry in items.
		completes = new bool[items.Length];
	}
	
	// Update is called once per frame
	void Update () {
		
		// flip alternates between 1 and 0, giving target angles of 0 and -180 degrees.
		button.image.rectTransform.localRotation = Quaternion.Lerp (button.image.rectTransform.localRotation, Quaternion.Euler (new Vector3(0,0,-(180-flip*180))), 4 * Time.deltaTime);
		
		if (show) {
			if(visible) {
				GetComponent<HUDControl>().Show(images);
				hud.localPosition = Vector3.Lerp (hud.localPosition, Vector3.zero, smooth * Time.deltaTime);
			}
			else {
				GetComponent<HUDControl>().Show(images);
				hud.localPosition = Vector3.Lerp (hud.localPosition, new Vector3 (-215, 0, 0), smooth * Time.deltaTime);
			}
		}
		else {
			GetComponent<HUDControl>().Hide(images);
			hud.localPosition = Vector3.Lerp (hud.localPosition, new Vector3 (-canvasScaler.referenceResolution.x, 0, 0), smooth * Time.deltaTime);
		}
		
		for(int a =0; a < items.Length; a++)
			items[a].enabled = completes[a];
		
	}
	
	public static void Show(bool visible) {
		show = true;
		HUDBolsas.visible = visible;
	}
	
	public static void Hide() {
		show = false;
	}
	
	public void onClic () {
		flip = (flip + 1) % 2;
		
		// The button stays off for the three frames IWait waits, so clicks in that span are
		// ignored.
		button.interactable = false;
		button.enabled = false;
		EllaTia.Game.Sound2D(EllaTia.Game.SndValidate, 1f, 1f);
		
		// Switches between open and collapsed only while shown; a hidden panel stays hidden.
		if (show) {
			if(!visible) {
				show = true;
				visible = true;
			}
			else {
				show = true;
				visible = false;
			}
		}
		
		StartCoroutine (IWait ());
	}
	
	IEnumerator IWait(){
		for (int i = 0; i < 3; i++) {
			yield return null;
		}
		button.interactable = true;
		button.enabled = true;
	}

	public static void SetItem () {
		if (index == (completes.Length))
			return;
		// Slots fill in order; index doubles as the count GetItems returns and stops at
		// completes.Length.
		completes [index++] = true;
	}
	
	public static int GetItems () {
		return index;
	}

}
