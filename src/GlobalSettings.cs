/*
 * At Start, maps Game.Settings.quality values 1 to 5 onto a Unity quality level, the camera's four
 * post effects and the light's shadows. Any other value leaves all of them unchanged.
 */
using UnityEngine;
using EllaTia;

public class GlobalSettings : MonoBehaviour 
{
	public Light light;
    public Camera camera;

	void Start () 
	{
		// Levels 1 to 3 differ only in QualityLevel. Level 4 adds soft shadows, and only level 5
		// turns on all four camera effects.
		switch(Game.Settings.quality)
		{
		case 1:

			QualitySettings.currentLevel = QualityLevel.Fastest;

			// Every case dereferences GetComponent directly, so each of the four effect components
			// must be present on camera.
			camera.GetComponent<BloomAndLensFlares>().enabled = false;
			camera.GetComponent<ContrastEnhance>().enabled = false;
			camera.GetComponent<AntialiasingAsPostEffect>().enabled = false;
			camera.GetComponent<SSAOEffect>().enabled = false;
			light.shadows = LightShadows.None;

			break;

		case 2:

			QualitySettings.currentLevel = QualityLevel.Simple;

			camera.GetComponent<BloomAndLensFlares>().enabled = false;
			camera.GetComponent<ContrastEnhance>().enabled = false;
			camera.GetComponent<AntialiasingAsPostEffect>().enabled = false;
			camera.GetComponent<SSAOEffect>().enabled = false;
			light.shadows = LightShadows.None;
			
			break;

		case 3:
			
			QualitySettings.currentLevel = QualityLevel.Good;

			camera.GetComponent<BloomAndLensFlares>().enabled = false;
			camera.GetComponent<ContrastEnhance>().enabled = false;
			camera.GetComponent<AntialiasingAsPostEffect>().enabled = false;
			camera.GetComponent<SSAOEffect>().enabled = false;
			light.shadows = LightShadows.None;
			
			break;

		case 4:

			QualitySettings.currentLevel = QualityLevel.Beautiful;

			camera.GetComponent<BloomAndLensFlares>().enabled = false;
			camera.GetComponent<ContrastEnhance>().enabled = false;
			camera.GetComponent<AntialiasingAsPostEffect>().enabled = false;
			camera.GetComponent<SSAOEffect>().enabled = false;
			light.shadows = LightShadows.Soft;
			
			break;

		case 5:
			
			QualitySettings.currentLevel = QualityLevel.Fantastic;

			camera.GetComponent<BloomAndLensFlares>().enabled = true;
			camera.GetComponent<ContrastEnhance>().enabled = true;
			camera.GetComponent<AntialiasingAsPostEffect>().enabled = true;
			camera.GetComponent<SSAOEffect>().enabled = true;
			light.shadows = LightShadows.Soft;
			
			break;
		}
	}

	void Update () 
	{
	}
}
