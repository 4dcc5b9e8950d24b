/*
 * Checks the main menu's buttons, its settings panel and quit flow, and the quality preset that
 * GlobalSettings applies when a level starts. Menu builds a BtnConfigurar with its images, light
 * and effects camera, plus a loading screen kept in a static field. Level builds a level holding
 * GlobalSettings with hard shadows, every effect on and quality Fast, so each test sees what
 * GlobalSettings changes from the saved setting. Game.Settings keeps its values between scenes and
 * tests, so Dispose, which xUnit calls after each test, puts the volume and quality back to 1 and
 * 3.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using EllaTia;
using Xunit;

// The main menu: start a game, settings, quit, confirmation; the quality preset at a level's start.
public class MenuTests : IDisposable
{
	/// <summary>
	/// Set by Menu inside the scene's build callback and read after it returns.
	/// </summary>
	static Loading loading;

	// The settings persist across scenes: put them back for the next test.
	public void Dispose ()
	{
		Game.Settings.volumen = 1;
		Game.Settings.quality = 3;
	}

	// The menu's BtnConfigurar with its panel, the other items, the light and the camera; and Loading.
	static BtnConfigurar Menu ()
	{
		BtnConfigurar menu = null;
		Build.Level (Game.MenuPrincipal, () => {
			menu = new GameObject ("BtnConfigurar").AddComponent<BtnConfigurar> ();
			menu.configurar = Build.Image ("Configurar");
			menu.btnComenzar = Build.Image ("Comenzar");
			menu.btnSalir = Build.Image ("Salir");
			menu.texto = Build.Image ("Texto");
			menu.light = new GameObject ("Light").AddComponent<Light> ();
			menu.camera = Camera ();
			loading = Build.Loading ();
		});
		// One frame lets the menu's components start before the test clicks.
		Engine.Frame ();
		return menu;
	}

	// A camera with the four effects, all on.
	static Transform Camera ()
	{
		var camera = new GameObject ("Main Camera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<BloomAndLensFlares> ();
		camera.AddComponent<ContrastEnhance> ();
		camera.AddComponent<AntialiasingAsPostEffect> ();
		camera.AddComponent<SSAOEffect> ();
		return camera.transform;
	}

	/// <summary>
	/// All four effects must be on or off together; one left on its own fails the test.
	/// </summary>
	static void Effects (Transform camera, bool on)
	{
		foreach (MonoBehaviour effect in new MonoBehaviour[] { camera.GetComponent<BloomAndLensFlares> (),
			camera.GetComponent<ContrastEnhance> (), camera.GetComponent<AntialiasingAsPostEffect> (), camera.GetComponent<SSAOEffect> () })
			Assert.Equal (on, effect.enabled);
	}

	static Button[] Buttons (int count)
	{
		return Array.ConvertAll (Build.Images ("Button", count), i => i.gameObject.AddComponent<Button> ());
	}

	[Fact]
	public void ComenzarFadesThePanelInThenLoadsTheNextScene ()
	{
		Engine.Reset (Scenes.BuildList);
		// Uses the registered scenes, not a hand-built menu, so the menu's own Comenzar is tested.
		Scenes.Register ();
		Engine.Load (Game.MenuPrincipal);
		Image panel = Scenes.Comenzar.panelFade;
		Engine.Frame ();
		Scenes.Comenzar.OnClic ();
		// Halfway through the fade the panel is at about half alpha and the menu is still loaded;
		// within another second Nivel0 loads with the panel opaque.
		Engine.Run (0.5f);
		Assert.True (panel.enabled);
		Assert.InRange (panel.color.a, 0.4f, 0.6f);
		Assert.Equal (Game.MenuPrincipal, Application.loadedLevelName);
		Assert.True (Engine.RunUntil (() => Application.loadedLevelName != Game.MenuPrincipal, 1));
		Assert.Equal (Game.Nivel0, Application.loadedLevelName);
		Assert.Equal (1, panel.color.a);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void ConfigurarComenzarStopsTheMusicShowsLoadingAndActivatesTheNextSceneAfterTheFade ()
	{
		BtnConfigurar menu = Menu ();
		AudioSource music = Scenes.Music;
		Image fade = Scenes.Fade;
		AudioGlobal.Play (AudioGlobal.Clip.General);
		Assert.True (Engine.RunUntil (() => AudioGlobal.IsDone, 2));
		Assert.True (music.isPlaying);
		menu.OnClicComenzar ();
		Assert.True (Engine.RunUntil (() => loading.background.enabled && loading.image.enabled, 3));
		Assert.False (music.isPlaying);
		// Records the fade's alpha on every frame before Nivel0 loads, so the last value shows
		// what the screen looked like just before the switch; it must be 1.
		float alpha = 0;
		Assert.True (Engine.RunUntil (() => {
			if (Application.loadedLevelName == Game.Nivel0)
				return true;
			alpha = fade.enabled ? fade.color.a : 0;
			return false;
		}, 5));
		Assert.Equal (1, alpha);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void ConfigSlidesThePanelAndSetsVolumeAndVsync ()
	{
		BtnConfigurar menu = Menu ();
		Button button = Buttons (1) [0];
		// Opening the settings hides the other menu items at once; after 2 s the panel rests at x
		// 390.
		menu.OnClicConfig (button);
		Assert.False (menu.btnComenzar.enabled || menu.btnSalir.enabled || menu.texto.enabled);
		Engine.Run (2);
		Assert.Equal (390, menu.configurar.rectTransform.localPosition.x, 0);
		// A sound started after the change plays at its volume times the setting.
		Slider slider = Buttons (1) [0].gameObject.AddComponent<Slider> ();
		slider.value = 0.5f;
		// The slider's 0.5 is applied here; closing the panel plays a validation sound, and its
		// volume of 0.5 shows the setting is used.
		menu.OnChange (slider);
		menu.OnClicConfig (button);
		Assert.Equal (0.5f, Engine.Named ("Audio " + Game.SndValidate + " (Clone)") [0].audio.volume);
		Assert.True (menu.btnComenzar.enabled && menu.btnSalir.enabled && menu.texto.enabled);
		Engine.Run (2);
		// Closing slides the panel back to 580 and turns the clicked button 180 degrees.
		Assert.Equal (580, menu.configurar.rectTransform.localPosition.x, 0);
		Assert.Equal (180, button.image.rectTransform.localEulerAngles.z, 0);
		Toggle vsync = new GameObject ("Vsync").AddComponent<Toggle> ();
		menu.OnVsync (vsync);
		// A toggle that is off gives vSyncCount 0; once on, 1.
		Assert.Equal (0, QualitySettings.vSyncCount);
		vsync.isOn = true;
		menu.OnVsync (vsync);
		Assert.Equal (1, QualitySettings.vSyncCount);
		Assert.Empty (Engine.Errors);
	}

	// From the menu's toggle "x.N", then at a level's start from the saved setting.
	[Theory]
	[InlineData (1, QualityLevel.Fastest, LightShadows.None)]
	[InlineData (2, QualityLevel.Simple, LightShadows.None)]
	[InlineData (3, QualityLevel.Good, LightShadows.None)]
	[InlineData (4, QualityLevel.Beautiful, LightShadows.Soft)]
	[InlineData (5, QualityLevel.Fantastic, LightShadows.Soft)]
	public void QualitySetsTheLevelTheEffectsAndTheShadows (int quality, QualityLevel level, LightShadows shadows)
	{
		// Both the shadows and the quality are first set to values no case expects, so each
		// assertion below proves the toggle changed them.
		BtnConfigurar menu = Menu ();
		menu.light.shadows = LightShadows.Hard;
		QualitySettings.currentLevel = QualityLevel.Fast;
		// The quality number is taken from the toggle's name after the dot.
		menu.OnQuality (new GameObject ("Calidad." + quality).AddComponent<Toggle> ());
		Assert.Equal (quality, Game.Settings.quality);
		Assert.Equal (level, QualitySettings.currentLevel);
		// Effects stay on only at quality 5; shadows are none up to 3 and soft at 4 and 5.
		Effects (menu.camera, quality == 5);
		Assert.Equal (shadows, menu.light.shadows);
		// The level's GlobalSettings must reapply the same preset from the saved setting on its
		// own camera and light.
		GlobalSettings settings = Level ();
		Assert.Equal (level, QualitySettings.currentLevel);
		Effects (settings.camera.transform, quality == 5);
		Assert.Equal (shadows, settings.light.shadows);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void GlobalSettingsLeavesAQualityOutsideOneToFiveAlone ()
	{
		// Quality 6 is out of range: the level must keep Fast, every effect and hard shadows.
		// Dispose puts 3 back after the test.
		Game.Settings.quality = 6;
		GlobalSettings settings = Level ();
		Assert.Equal (QualityLevel.Fast, QualitySettings.currentLevel);
		Effects (settings.camera.transform, true);
		Assert.Equal (LightShadows.Hard, settings.light.shadows);
		Assert.Empty (Engine.Errors);
	}

	// A level with GlobalSettings, started with hard shadows, every effect on and quality Fast.
	static GlobalSettings Level ()
	{
		GlobalSettings settings = null;
		Build.Level (Game.Nivel0, () => {
			settings = new GameObject ("GlobalSettings").AddComponent<GlobalSettings> ();
			settings.camera = Camera ().GetComponent<Camera> ();
			settings.light = new GameObject ("Light").AddComponent<Light> ();
			settings.light.shadows = LightShadows.Hard;
		});
		// Fast is set after the build but before the frame in which GlobalSettings starts, so the
		// level starts from Fast.
		QualitySettings.currentLevel = QualityLevel.Fast;
		Engine.Frame ();
		return settings;
	}

	[Fact]
	public void ExitFadesOutThenQuits ()
	{
		BtnConfigurar menu = Menu ();
		menu.OnClicExit ();
		// At 0.9 s the program has not quit; it must quit within the next second, with the fade
		// opaque.
		Engine.Run (0.9f);
		Assert.False (Engine.HasQuit);
		Assert.True (Engine.RunUntil (() => Engine.HasQuit, 1));
		Assert.Equal (1, Scenes.Fade.color.a);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void ContinuarSetsTheButtonsAndShowsOrHidesTheConfirmation ()
	{
		Build.Level (Game.MenuPrincipal);
		var confirmacion = new GameObject ("Confirmacion");
		GameObject yes = Build.Image ("Si", confirmacion.transform).gameObject;
		yes.SetActive (false);
		confirmacion.SetActive (false);
		Button[] b = Buttons (3);
		// b [1] is in both lists and b [2] starts off, so the result shows the enabled list is
		// applied after the disabled one.
		b [2].interactable = false;
		BtnContinuar continuar = new GameObject ("BtnContinuar").AddComponent<BtnContinuar> ();
		continuar.confirmacion = confirmacion;
		continuar.disabledButtons = new[] { b [0], b [1] };
		continuar.enabledButtons = new[] { b [1], b [2] };
		continuar.OnClic (true);
		// The child is inactive itself, yet OnClic (true) makes it active in the hierarchy; OnClic
		// (false) leaves both inactive.
		Assert.True (confirmacion.activeSelf && yes.activeInHierarchy);
		Assert.Equal (new[] { false, true, true }, Array.ConvertAll (b, x => x.interactable));
		continuar.OnClic (false);
		Assert.False (confirmacion.activeSelf || yes.activeSelf);
	}

	[Fact]
	public void EventButtonLocksItselfAndTheListsAndSoundsOnlyWhenInteractable ()
	{
		Build.Level (Game.MenuPrincipal);
		Button[] b = Buttons (4);
		EventButtonUI own = b [0].gameObject.AddComponent<EventButtonUI> ();
		own.disabledButtons = new[] { b [1], b [2] };
		own.enabledButtons = new[] { b [2], b [3] };
		b [3].interactable = false;
		// The frame lets the component start before its own button is made non-interactable.
		Engine.Frame ();
		b [0].interactable = false;
		own.Hover ();
		own.OnClic ();
		// While its own button is not interactable, Hover plays no sound and OnClic changes no
		// button.
		Assert.Empty (Engine.Named ("Audio mouse_over (Clone)"));
		Assert.Equal (new[] { false, true, true, false }, Array.ConvertAll (b, x => x.interactable));
		b [0].interactable = true;
		own.Hover ();
		Assert.NotEmpty (Engine.Named ("Audio mouse_over (Clone)"));
		own.OnClic ();
		// Once interactable, Hover plays the sound and OnClic switches off the button itself and b
		// [1], while b [2], in both lists, ends on and b [3] comes on.
		Assert.Equal (new[] { false, false, true, true }, Array.ConvertAll (b, x => x.interactable));
		Assert.Empty (Engine.Errors);
	}
}
