/*
 * Drives the main menu. OnClicConfig toggles a settings panel, and Update animates the panel's
 * slide and the button's spin each frame. The slider and toggle handlers write volume, vsync and
 * quality choices into Game.Settings and QualitySettings. The start and exit handlers run
 * coroutines that chain FadeUI fades; starting loads the next build scene asynchronously and holds
 * activation until a final fade-out finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using EllaTia;
using System.Collections;

public class BtnConfigurar : MonoBehaviour
{	
	/// <summary>
	/// new hides the inherited Component.light and Component.camera properties, so these inspector
	/// fields are used instead.
	/// </summary>
	public new Light light;
	
	public new Transform camera;
	
	// Paneles
	public Image configurar;
	bool _show = false;
	bool _hide = false;
	float dtime;
	
	// Otros botones
	public Image btnComenzar;
	public Image btnSalir;
	public Image texto;
	
	// Button
	Button btn;
	
	// Lobby
	AsyncOperation async;
	
	float volumen = 1;
	
	void Start ()
	{
	}
	
	void Update ()
	{		
		// OnClicConfig sets btn before either flag turns on, so btn is never read here while null.
		// The flags stay set after the panel arrives, so easing continues every frame; with 5 ×
		// deltaTime at 60 fps, each frame covers about 8% of the remaining gap toward x 390 or
		// 580.
		if (_show) {
			configurar.rectTransform.localPosition	= Vector3.Lerp (configurar.rectTransform.localPosition,
			                                                       new Vector3 (195 * 2, 0, 0), 5f * Time.deltaTime);
			btn.image.rectTransform.localRotation	= Quaternion.Slerp (btn.image.rectTransform.localRotation,
			                                                            Quaternion.Euler (new Vector3 (0, 0, 0)),
                                                                        5f * Time.deltaTime);
		}
		
		if (_hide) {
			configurar.rectTransform.localPosition	= Vector3.Lerp (configurar.rectTransform.localPosition,
			                                                       new Vector3 (290 * 2, 0, 0), 5f * Time.deltaTime);
			btn.image.rectTransform.localRotation	= Quaternion.Slerp (btn.image.rectTransform.localRotation,
			                                                            Quaternion.Euler (new Vector3 (0, 0, 180)),
			                                                            5f * Time.deltaTime);
		}
	}
	
	public void OnChange (Slider slider)
	{
		// Only sounds started later pick this up, because the Game sound helpers read
		// Settings.volumen when they create each source.
		Game.Settings.volumen = slider.value;
	}
	
	public void OnVsync (Toggle toggle)
	{
		// 1 waits for one vertical blank per frame; 0 turns syncing off.
		if (toggle.isOn) {
			QualitySettings.vSyncCount = 1;
		} else {
			QualitySettings.vSyncCount = 0;
		}
	}
	
	public void OnQuality (Toggle toggle)
	{
		// Params
		string nunberString = toggle.gameObject.name;
		// The number comes from the toggle's object name after its first dot, e.g. "Quality.4"
		// gives 4; a name without a dot, or with non-numeric text there, throws.
		nunberString = nunberString.Split ('.') [1];
		var number = int.Parse (nunberString);
		Game.Settings.quality = number;
		
		// Choose Params
		switch (number) {
		// Levels 1 to 3 differ only in QualityLevel, 4 adds soft shadows, and only 5 turns on the
		// four camera effects, each of which must exist on the camera or GetComponent yields null.
		// Numbers outside 1–5 are stored but change nothing.
		case 1:
			QualitySettings.currentLevel = QualityLevel.Fastest;
			camera.GetComponent<BloomAndLensFlares> ().enabled = false;
			camera.GetComponent<ContrastEnhance> ().enabled = false;
			camera.GetComponent<AntialiasingAsPostEffect> ().enabled = false;
			camera.GetComponent<SSAOEffect> ().enabled = false;
			light.shadows = LightShadows.None;
			break;
		case 2:
			QualitySettings.currentLevel = QualityLevel.Simple;
			camera.GetComponent<BloomAndLensFlares> ().enabled = false;
			camera.GetComponent<ContrastEnhance> ().enabled = false;
			camera.GetComponent<AntialiasingAsPostEffect> ().enabled = false;
			camera.GetComponent<SSAOEffect> ().enabled = false;
			light.shadows = LightShadows.None;
			break;
		case 3:
			QualitySettings.currentLevel = QualityLevel.Good;
			camera.GetComponent<BloomAndLensFlares> ().enabled = false;
			camera.GetComponent<ContrastEnhance> ().enabled = false;
			camera.GetComponent<AntialiasingAsPostEffect> ().enabled = false;
			camera.GetComponent<SSAOEffect> ().enabled = false;
			light.shadows = LightShadows.None;
			break;
		case 4:
			QualitySettings.currentLevel = QualityLevel.Beautiful;
			camera.GetComponent<BloomAndLensFlares> ().enabled = false;
			camera.GetComponent<ContrastEnhance> ().enabled = false;
			camera.GetComponent<AntialiasingAsPostEffect> ().enabled = false;
			camera.GetComponent<SSAOEffect> ().enabled = false;
			light.shadows = LightShadows.Soft;
			break;
		case 5:
			QualitySettings.currentLevel = QualityLevel.Fantastic;
			camera.GetComponent<BloomAndLensFlares> ().enabled = true;
			camera.GetComponent<ContrastEnhance> ().enabled = true;
			camera.GetComponent<AntialiasingAsPostEffect> ().enabled = true;
			camera.GetComponent<SSAOEffect> ().enabled = true;
			light.shadows = LightShadows.Soft;
			break;
		}
	}
	
	public void OnClicConfig (Button button)
	{
		this.btn = button;
		
		Game.Sound2D (Game.SndValidate, 1, 1);
		Game.Sound2D (Game.SndSlideOut, 1, 1);
		
		// Each click flips the state and clears the opposite flag, so Update never eases both ways
		// at once.
		if (!_show) {
			// Desactives
			btnComenzar.enabled = false;
			btnSalir.enabled = false;
			texto.enabled = false;
			
			// Time control
			dtime = Time.time;
			_hide = false;
			_show = true;
		} else {
			// Actives
			btnComenzar.enabled = true;
			btnSalir.enabled = true;
			texto.enabled = true;
			
			
			// Time control
			dtime = Time.time;
			_show = false;
			_hide = true;
		}
	}
	
	public void OnClicComenzar ()
	{
		Game.Sound2D (Game.SndValidate, 1, 1);
		StartCoroutine (IStart ());
	}
	
	public void OnClicExit ()
	{
		Game.Sound2D (Game.SndValidate, 1, 1);
		StartCoroutine (IEnd ());
	}
	
	IEnumerator IStart ()
	{
		// Stop music
		AudioGlobal.Stop ();
		
		// FadeOut
		FadeUI.Out ();
		while (!FadeUI.IsDone)
			yield return null;
		
		// Show Loading
		Loading.Enable ();
		
		FadeUI.In ();
		while (!FadeUI.IsDone)
			yield return null;
		
		// Wait
		yield return new WaitForSeconds (0.5f);
		
		// Next Level
		async = Application.LoadLevelAsync (Application.loadedLevel + 1);
		// Holding activation lets the fade-out below finish before the loaded scene replaces this
		// one.
		async.allowSceneActivation = false;
		while (async == null)
			yield return null;
		
		// FadeOut
		FadeUI.Out ();
		while (!FadeUI.IsDone)
			yield return null;
		
		// Wait
		yield return new WaitForSeconds (0.5f);
		
		// Al canto!
		async.allowSceneActivation = true;
	}
	
	IEnumerator IEnd ()
	{
		// Stop music
		AudioGlobal.Stop ();
		
		// FadeOut
		FadeUI.Out ();
		while (!FadeUI.IsDone)
			yield return null;
		
		// Exit
		Application.Quit ();
	}
}
