/*
 * Drives level scenes frame by frame through the Engine harness and checks the level start, the
 * global music player, the pause menus, scene changes and a temporary fade panel. Most tests go
 * through Level, which resets the engine, builds the shared fade and music objects, and clears
 * static flags left by earlier tests. It then waits for any leftover fades and builds the scene
 * with the music curve made linear, so volumes at a given time can be predicted. PauseMenu stores
 * the built controller and its menu in static fields that later asserts read. Each test advances
 * time with Engine.Run, Frame or RunUntil and ends by requiring Engine.Errors to be empty.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using EllaTia;
using Xunit;

// Level start, music, the pause menu, scene changes and the temporary fade.
public class LevelTests
{
	/// <summary>
	/// Set only by PauseMenu, inside a scene's build callback; every test that reads them builds a
	/// fresh pause menu first, so values from an earlier test are always overwritten before use.
	/// </summary>
	static GameController controller;
	static GameEscape menu;

	// The music's curve a straight line.
	static void Straight ()
	{
		// Keys at (0,0) and (1,1) with tangents of 1 make the curve return its input, so a fade
		// halfway through its time sits halfway between its limits; the linear volume checks in
		// these tests rely on it.
		Scenes.Music.GetComponent<AudioGlobal> ().fadeCurve = new AnimationCurve (new Keyframe (0, 0, 1, 1), new Keyframe (1, 1, 1, 1));
	}

	// The fade and the music player as a level holds them, the music's curve straight.
	static void Common ()
	{
		Scenes.Common ();
		Straight ();
	}

	// As Build.Level, with the music stopped and the HUD's and overlays' flags down first.
	static void Level (string scene, Action more)
	{
		// The reset must come before Build so the common objects belong to the fresh engine state
		// that the Stop and Hide calls below then act on.
		Engine.Reset (Scenes.BuildList);
		Engine.Build (Common);
		AudioGlobal.Stop ();
		HUDTareas.Hide ();
		HUDBasuras.Hide ();
		TouchController.Visible (false);
		InfogramaController.IsVisible = PuntoAzulController.IsVisible = false;
		SituacionController.IsVisible = ResidenteController.IsVisible = false;
		// Stop and the hides may start fades of their own; waiting up to 5 s for both the screen
		// fade and the music to settle keeps those fades from running into the level under test.
		Engine.RunUntil (() => FadeUI.IsDone && AudioGlobal.IsDone, 5);
		// Straight runs again in the level's callback, before the test's own objects, so the music
		// the level holds fades linearly from its first frame.
		Build.Level (scene, () => {
			Straight ();
			more ();
		});
	}

	// A level 1 with its HUD, the level start, the pause menu and the controller that opens it.
	static void PauseMenu ()
	{
		Build.Hud ();
		new GameObject ("Levelnitialize").AddComponent<Levelnitialize> ();
		controller = Build.PauseMenu ();
		menu = controller.gameEscape;
	}

	/// <summary>
	/// Passes when actual lies within 1 of expected, ends included: Near (200, 199.4) passes, Near
	/// (200, 201.2) fails, which leaves room for panels that stop a fraction short of their target.
	/// </summary>
	static void Near (float expected, float actual)
	{
		Assert.InRange (actual, expected - 1, expected + 1);
	}

	// Shown: score at 0, tasks and rubbish folded at -200 and 200, panel and touch controls in.
	static void HudShown (bool shown)
	{
		// Hidden, the score and litter panels sit at 1280 and the tasks panel at -1280; the touch
		// controls' alpha is 0.9 when shown and 0 when hidden, compared to two decimals.
		Near (shown ? 0 : 1280, Build.HudScore.hud.localPosition.x);
		Near (shown ? -200 : -1280, Build.HudTasks.hud.localPosition.x);
		Near (shown ? 200 : 1280, Build.HudLitter.hud.localPosition.x);
		Assert.Equal (shown, Build.HudWater.images [0].enabled);
		Assert.Equal (shown ? 0.9f : 0, Build.HudTouch.color.a, 2);
	}

	/// <summary>
	/// The first scene must end with the HUD still hidden and the second with it shown; both check
	/// the same music, fade and pause sequence.
	/// </summary>
	[Theory]
	[InlineData ("[3] nivel 0", false)]
	[InlineData ("[6] nivel 3", true)]
	public void LevelStartPlaysTheMusicFadesInUnpausesAndShowsTheHud (string scene, bool hud)
	{
		Level (scene, () => {
			Build.Hud ();
			new GameObject ("Levelnitialize").AddComponent<Levelnitialize> ();
		});
		// Timing traced: after four frames no music plays; the fifth starts "General" while the
		// game stays paused; the fade must finish within 1.1 s, leaving the fade image disabled
		// and the volume at 1; one more frame unpauses.
		Engine.Frames (4);
		Assert.False (Scenes.Music.isPlaying);
		Engine.Frame ();
		Assert.Equal ("General", Scenes.Music.clip.name);
		Assert.True (Scenes.Music.isPlaying);
		Assert.True (Game.Paused);
		Assert.True (Engine.RunUntil (() => FadeUI.IsDone, 1.1f));
		Assert.False (Scenes.Fade.enabled);
		Assert.Equal (1, Scenes.Music.volume);
		Engine.Frame ();
		Assert.False (Game.Paused);
		// Two seconds let the HUD panels slide to their resting places before positions are read.
		Engine.Run (2);
		HudShown (hud);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void AudioGlobalPlaysTheChosenClipAndFadesBetweenItsLimits ()
	{
		Level (Game.Nivel1, () => {});
		AudioSource music = Scenes.Music;
		AudioGlobal.Play (AudioGlobal.Clip.Matinee2);
		Engine.Frame ();
		Assert.Equal ("Matinee2", music.clip.name);
		// One frame after Play the volume is already in 0.19 to 0.3, near the paused level of 0.2,
		// and must reach 1 within a second.
		Assert.InRange (music.volume, 0.19f, 0.3f);
		Assert.True (Engine.RunUntil (() => AudioGlobal.IsDone, 1));
		Assert.Equal (1, music.volume);
		// Pause lowers the volume to 0.2 but keeps the clip playing; only Stop turns the source
		// off.
		AudioGlobal.Pause ();
		Assert.True (Engine.RunUntil (() => AudioGlobal.IsDone, 1));
		Assert.Equal (0.2f, music.volume, 4);
		Assert.True (music.isPlaying);
		// Another clip takes the place of the paused one.
		AudioGlobal.Play (AudioGlobal.Clip.Situacion1);
		Engine.Frame ();
		Assert.Equal ("Situacion1", music.clip.name);
		// Stop must within a second leave the source and listener disabled and the clip cleared,
		// so a following Play has to switch both back on.
		AudioGlobal.Stop ();
		Assert.True (Engine.RunUntil (() => AudioGlobal.IsDone, 1));
		Assert.False (music.isPlaying || music.enabled || Scenes.Listener.enabled);
		Assert.Null (music.clip);
		// Play turns them back on.
		AudioGlobal.Play (AudioGlobal.Clip.Cajero2);
		Engine.Frame ();
		Assert.True (music.isPlaying && music.enabled && Scenes.Listener.enabled);
		Assert.Equal ("Cajero2", music.clip.name);
		Assert.Empty (Engine.Errors);
	}

	// The scene's eased curve: the fades end, and the music takes the settings volume once.
	[Fact]
	public void AudioGlobalFadesEndOnTheEasedCurveAtTheSettingsVolume ()
	{
		// Built without Level, so the scene keeps its own eased curve rather than the straight
		// one.
		Build.Level (Game.Nivel1);
		// Game.Settings outlives the test, so the finally block puts the volume back to 1 even
		// when an assertion fails.
		Game.Settings.volumen = 0.7f;
		try {
			AudioGlobal.Play (AudioGlobal.Clip.General);
			Assert.True (Engine.RunUntil (() => AudioGlobal.IsDone, 2));
			Assert.Equal (0.7f, Scenes.Music.volume, 4);
			AudioGlobal.Pause ();
			Assert.True (Engine.RunUntil (() => AudioGlobal.IsDone, 2));
		} finally {
			Game.Settings.volumen = 1;
		}
	}

	[Fact]
	public void AudioControllerPausesResumesAndStopsWithFades ()
	{
		// Built on a bare scene without Common, so AudioController is tested on its own source and
		// listener.
		AudioSource music = null;
		AudioListener listener = null;
		Engine.Reset (Scenes.BuildList);
		Engine.Build (() => {
			music = new GameObject ("Music").AddComponent<AudioSource> ();
			music.clip = new AudioClip ("Music", 60);
			listener = music.gameObject.AddComponent<AudioListener> ();
			music.gameObject.AddComponent<AudioController> ();
		});
		AudioController.Play ();
		// 2.1 s is just over the 2 s fade up to full volume.
		Engine.Run (2.1f);
		Assert.Equal (1, music.volume);
		Assert.True (music.isPlaying);
		// Pause and Resume take time (2 s) between the minimum (0.5) and the maximum.
		AudioController.Pause ();
		Engine.Run (1);
		// Linear fade traced: one second into a 2 s fade from 1 to 0.5 gives 1 − 0.5 × 1/2 = 0.75,
		// inside 0.7 to 0.8.
		Assert.InRange (music.volume, 0.7f, 0.8f);
		Engine.Run (1.1f);
		Assert.Equal (0.5f, music.volume);
		AudioController.Resume ();
		Engine.Run (2.1f);
		Assert.Equal (1, music.volume);
		// Stop fades from the minimum to silence in 4 s, then turns the source and listener off.
		AudioController.Stop ();
		Engine.Run (2);
		// At two of four seconds, 0.5 × (1 − 2/4) = 0.25, inside 0.24 to 0.26.
		Assert.InRange (music.volume, 0.24f, 0.26f);
		Engine.Run (2.1f);
		Assert.Equal (0, music.volume);
		Assert.False (music.enabled || listener.enabled);
		// Play during a stop's fade ends that fade, so the music stays on.
		AudioController.Play ();
		// Stop is interrupted halfway through its 4 s fade; if that fade ran on, it would switch
		// the source off after Play had started.
		Engine.Run (1.1f);
		AudioController.Stop ();
		Engine.Run (2);
		AudioController.Play ();
		Engine.Run (3);
		Assert.True (music.enabled && music.isPlaying);
		Assert.Equal (1, music.volume);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void EscapeOpensThePauseMenuAndContinuarRestoresTheLevel ()
	{
		// Waits for the level start to unpause, then 2 s for the HUD to settle before Escape.
		Level (Game.Nivel1, PauseMenu);
		Engine.RunUntil (() => !Game.Paused);
		Engine.Run (2);
		Engine.Press (KeyCode.Escape);
		Assert.True (Game.Paused && GameEscape.IsVisible);
		Assert.True (menu.background.enabled && menu.buttonSalir.image.enabled);
		// Right after Escape the buttons are visible but Salir is not yet clickable; after 2 s
		// both buttons take clicks, the background has reached alpha 0.7 and the HUD has slid
		// away.
		Assert.False (menu.buttonSalir.interactable);
		Engine.Run (2);
		Assert.True (menu.buttonSalir.interactable && menu.buttonContinuar.interactable);
		Assert.Equal (0.7f, menu.background.color.a, 4);
		Assert.InRange (menu.buttonContinuar.image.color.a, 0.9f, 1);
		HudShown (false);
		// OnClic (false) acts as Continuar: after 2 s the game is unpaused, the menu is switched
		// off and the HUD is back in place.
		controller.OnClic (false);
		Engine.Run (2);
		Assert.False (Game.Paused || GameEscape.IsVisible);
		Assert.False (menu.background.enabled || menu.buttonContinuar.interactable);
		HudShown (true);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void SalirStopsTheMusicFadesOutAndLoadsTheMainMenu ()
	{
		Level (Game.Nivel1, PauseMenu);
		Engine.RunUntil (() => !Game.Paused);
		Engine.Press (KeyCode.Escape);
		Engine.Run (1);
		// OnClic (true) acts as Salir: within 1.1 s the fade is opaque and the music off, the game
		// is still paused in Nivel1, and one more frame loads the main menu.
		controller.OnClic (true);
		Assert.True (Engine.RunUntil (() => FadeUI.IsDone, 1.1f));
		Assert.Equal (Game.Nivel1, Application.loadedLevelName);
		Assert.True (Game.Paused && Scenes.Fade.enabled);
		Assert.Equal (1, Scenes.Fade.color.a);
		Assert.False (Scenes.Music.isPlaying || Scenes.Music.enabled);
		Engine.Frame ();
		Assert.Equal (Game.MenuPrincipal, Application.loadedLevelName);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void EscapeIsIgnoredWhileANoticeOrADialogueIsVisible ()
	{
		Level (Game.Nivel1, PauseMenu);
		Engine.RunUntil (() => !Game.Paused);
		// Each flag blocks Escape alone; it is lowered before the assert, so a pause left behind
		// by a blocked press would still be caught.
		foreach (Action<bool> visible in new Action<bool>[] {
			v => InfogramaController.IsVisible = v, v => PuntoAzulController.IsVisible = v,
			v => SituacionController.IsVisible = v, v => ResidenteController.IsVisible = v }) {
			visible (true);
			Engine.Press (KeyCode.Escape);
			Engine.Frame ();
			visible (false);
			Assert.False (Game.Paused || menu.background.enabled);
		}
		// With no flag up, the same press pauses and shows the background at once, without an
		// extra frame.
		Engine.Press (KeyCode.Escape);
		Assert.True (Game.Paused && menu.background.enabled);
	}

	[Fact]
	public void OlderEscapeOverlayPausesDucksTheMusicAndFadesItsImages ()
	{
		Escape overlay = null;
		Level (Game.Nivel1, () => overlay = Build.Overlay<Escape> ());
		AudioGlobal.Play (AudioGlobal.Clip.General);
		Engine.RunUntil (() => AudioGlobal.IsDone);
		overlay.Show ();
		// Show pauses and enables the background and Salir at once; after 1.5 s the music has
		// ducked to 0.2, the background reached 0.7 and Salir full alpha.
		Assert.True (Game.Paused && Escape.IsVisible && overlay.background.enabled && overlay.buttonSalir.interactable);
		Engine.Run (1.5f);
		Assert.Equal (0.2f, Scenes.Music.volume, 4);
		Assert.Equal (0.7f, overlay.background.color.a, 2);
		Assert.Equal (1, overlay.buttonSalir.image.color.a, 2);
		// Hide unpauses at once, while the images need about a second to fade out and disable and
		// the music to return to 1.
		overlay.Hide ();
		Assert.False (Game.Paused || Escape.IsVisible);
		Engine.Run (1.1f);
		Assert.True (overlay.IsDone);
		Assert.False (overlay.background.enabled || overlay.buttonSalir.interactable);
		Assert.Equal (0, overlay.background.color.a, 2);
		Assert.Equal (1, Scenes.Music.volume);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void SceneControllerStartsTheLevelAndChangesScenesAfterTheClosingFade ()
	{
		Image loading = null;
		// The same builder serves both levels, so each gets the fade, music, a SceneController and
		// a loading screen; loading ends up pointing at the last scene built.
		Action scene = () => {
			Common ();
			new GameObject ("SceneController").AddComponent<SceneController> ();
			loading = Build.Loading ().background;
		};
		Level (Game.Nivel1, () => {});
		Engine.Load (Game.Nivel1, scene);
		Engine.Scene (Game.Nivel2, scene);
		// Start: half a second, then the fade in and the music.
		Engine.Run (0.5f);
		Assert.False (Scenes.Music.isPlaying);
		Engine.Frames (2);
		Assert.Equal ("General", Scenes.Music.clip.name);
		Assert.True (Engine.RunUntil (() => FadeUI.IsDone && AudioGlobal.IsDone, 1.1f));
		Assert.False (Scenes.Fade.enabled);
		// NextLevel pauses on the next frame; the loading screen shows within 1.1 s over an opaque
		// fade, and the level index must move off 3 within 4 s.
		SceneController.NextLevel ();
		Engine.Frame ();
		Assert.True (Game.Paused);
		Assert.True (Engine.RunUntil (() => loading.enabled, 1.1f));
		Assert.Equal (1, Scenes.Fade.color.a);
		// The fade image is kept from before the switch, so the check after loading reads the
		// closing fade's final alpha, which stays at 1.
		Image closing = Scenes.Fade;
		Assert.True (Engine.RunUntil (() => Application.loadedLevel != 3, 4));
		Assert.Equal (Game.Nivel2, Application.loadedLevelName);
		Assert.Equal (1, closing.color.a);
		Assert.True (Engine.RunUntil (() => FadeUI.IsDone && AudioGlobal.IsDone, 2));
		// LoadLevel takes a build index; the wait ends when index 1 is loaded.
		SceneController.LoadLevel (1);
		Assert.True (Engine.RunUntil (() => Application.loadedLevel == 1, 4));
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void FadeUITemporalOutWaitsThenFadesItsPanelAndInFadesBackAndHidesIt ()
	{
		FadeUITemporal temporal = null;
		Engine.Reset (Scenes.BuildList);
		Engine.Build (() => {
			temporal = new GameObject ("FadeUITemporal").AddComponent<FadeUITemporal> ();
			temporal.panelFade = Build.Hidden ("Panel");
			temporal.from = Game.ColorBlackAlphaZero;
			temporal.to = Color.black;
		});
		// Out waits about half a second with the panel still disabled: at 0.48 s it is off, at
		// 1.02 s it is on at about half alpha, and at 1.54 s it is fully black.
		temporal.Out ();
		Engine.Run (0.48f);
		Assert.False (temporal.panelFade.enabled);
		Engine.Run (0.54f);
		Assert.True (temporal.panelFade.enabled);
		Assert.InRange (temporal.panelFade.color.a, 0.4f, 0.6f);
		Engine.Run (0.52f);
		Assert.True (temporal.panelFade.color == Color.black);
		// In runs the fade back over about a second: half alpha at 0.5 s, and by 1.1 s the panel
		// is disabled with alpha 0.
		temporal.In ();
		Engine.Run (0.5f);
		Assert.InRange (temporal.panelFade.color.a, 0.4f, 0.6f);
		Engine.Run (0.6f);
		Assert.False (temporal.panelFade.enabled);
		Assert.Equal (0, temporal.panelFade.color.a);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void ItemsCountOnLevel1AndNeverGoBelowZero ()
	{
		// The counts are static, so they are cleared first; without this, counts from earlier
		// tests would add up.
		Nivel1.Reset ();
		Game.Level = 1;
		GameController.AddItem (PuntoAzulEvents.Tipo.Agua);
		GameController.AddItem (PuntoAzulEvents.Tipo.Agua);
		GameController.AddItem (PuntoAzulEvents.Tipo.Comida);
		Assert.Equal (2, Nivel1.H2O);
		Assert.Equal (1, Nivel1.Food);
		// Three removals each against two water and one food: the counts stop at 0 rather than
		// going negative.
		for (int i = 0; i < 3; i++) {
			GameController.RemoveItem (PuntoAzulEvents.Tipo.Agua);
			GameController.RemoveItem (PuntoAzulEvents.Tipo.Comida);
		}
		Assert.Equal (0, Nivel1.H2O);
		Assert.Equal (0, Nivel1.Food);
		// Level 0 keeps no counts.
		Game.Level = 0;
		GameController.AddItem (PuntoAzulEvents.Tipo.Agua);
		Assert.Equal (0, Nivel1.H2O);
	}
}
