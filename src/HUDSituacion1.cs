/*
 * Slides a panel between open (x 0), collapsed (x -200) and off-screen positions from static show
 * and visible flags, and while shown sets the static IsDone flag on the first frame that the four
 * other counters all report full.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (HUDControl))]
public class HUDSituacion1 : MonoBehaviour {

	private const float smooth = 5.0f;
	public CanvasScaler canvasScaler;
	public RectTransform hud;
	static bool show = false;
	static bool visible;
	/// <summary>
	/// Per-instance guard, so this object sets IsDone at most once; if something later writes false
	/// through IsDone, this object does not set it again.
	/// </summary>
	bool isEnd = false;
	static bool _isDone = false;
	public static bool IsDone {
		get {
			return _isDone;
		}
		set {
			_isDone = value;
		}
	}

	int flip = 1;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The situation is complete once each of its four counters is full; said once.
		if (show && !isEnd && HUDBombillos.IsFull () && HUDGrifos.IsFull () && HUDElectricidad.IsFull () && HUDReciclaje.IsFull ())
			isEnd = IsDone = true;

		if (show) {
			if(visible)
				hud.localPosition = Vector3.Lerp (hud.localPosition, Vector3.zero, smooth * Time.deltaTime);
			else
				hud.localPosition = Vector3.Lerp (hud.localPosition, new Vector3 (-200, 0, 0), smooth * Time.deltaTime);
		}
		else {
			hud.localPosition = Vector3.Lerp (hud.localPosition, new Vector3 (-canvasScaler.referenceResolution.x, 0, 0), smooth * Time.deltaTime);
		}
		
	}

	public static void Show(bool visible) {
		show = true;
		HUDSituacion1.visible = visible;
	}

	public static void Hide() {
		show = false;
	}

	public void onClic () {
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndValidate, 1f, 1f);

		// Clicking switches between open and collapsed only while the panel is shown; when hidden
		// it only plays the sound.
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
	}
	
}
