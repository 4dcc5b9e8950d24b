/*
 * Checks the screens that stop play to show a picture: the level-0 intro stepped with C or with
 * buttons, the slideshow scene, trigger-driven infographics, the house infographic and the
 * end-of-level panel. Level builds the shared scene and runs it until the level has unpaused and
 * the global audio has finished, so a test starts in normal play. Walk teleports the player and
 * runs one frame so triggers see the enter or exit, and C holds the key until a condition holds,
 * then releases it. Static flags such as InfogramaIntroCollider.IsDone decide whether the intro
 * runs and whether closing a screen gives points, so tests set them after the build and before
 * walking.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using EllaTia;
using Xunit;

// The level-0 intro, the slideshow scene, the infographic pop-ups and the end-of-level panel.
public class InfogramaTests
{
	static GameObject player;

	// A level with Levelnitialize, the HUD, the touch controls and the player at the origin, run
	// until it unpauses.
	static void Level (string scene, Action more)
	{
		Build.Level (scene, () => {
			new GameObject ("Levelnitialize").AddComponent<Levelnitialize> ();
			Build.Hud ();
			player = Build.Player (Vector3.zero);
			more ();
		});
		// Touch controls are made visible and the tasks and litter panels hidden, so later checks
		// see them change.
		TouchController.Visible (true);
		HUDTareas.Hide ();
		HUDBasuras.Hide ();
		Assert.True (Engine.RunUntil (() => !Game.Paused && AudioGlobal.IsDone));
	}

	static bool Shown (MonoBehaviour hud)
	{
		// Asks the panel's HUDControl whether it counts as shown, instead of checking positions.
		return hud.GetComponent<HUDControl> ().IsShowned ();
	}

	static void Walk (float x)
	{
		// The frame after the teleport lets the trigger report the player entering or leaving.
		player.transform.position = new Vector3 (x, 0, 0);
		Engine.Frame ();
	}

	// C held until done, as the player presses it.
	static void C (Func<bool> done)
	{
		Engine.Hold (KeyCode.C);
		Assert.True (Engine.RunUntil (done));
		// Releasing makes the next C a fresh press rather than a held one.
		Engine.Release (KeyCode.C);
	}

	// The auto-running player of level 0 on a spline from x 0 to 10, and the intro trigger at x 6.
	static InfogramaIntroCollider Intro (bool useKey, Action more = null)
	{
		InfogramaIntroCollider intro = null;
		Level (Game.Nivel0, () => {
			player.AddComponent<Animator> ();
			player.AddComponent<AudioSource> ();
			player.AddComponent<MagoloSounds> ();
			player.AddComponent<MagoloController> ();
			MagoloSpline run = player.AddComponent<MagoloSpline> ();
			run.speed = 0.5f;
			run.spline = Build.Spline (new Vector3 (-5, 0, 0), Vector3.zero, new Vector3 (10, 0, 0), new Vector3 (15, 0, 0));
			intro = Build.Trigger<InfogramaIntroCollider> ("Intro", 6);
			intro.background = Build.Hidden ("Background");
			intro.infograma = Build.Hidden ("Infograma");
			intro.buttonGo = Build.HiddenButton ("Go");
			intro.buttonBack = Build.HiddenButton ("Back");
			intro.sprites = Build.Sprites ("Intro", 3);
			intro.useKey = useKey;
			if (more != null)
				more ();
		});
		// Cleared after the build so the intro runs whatever an earlier test left in the flag.
		InfogramaIntroCollider.IsDone = false;
		Assert.True (Engine.RunUntil (() => intro.infograma.sprite == intro.sprites [0]));
		Assert.True (Game.Paused && InfogramaIntroCollider.IsVisible);
		// Reaching the trigger stops the spline run, sets the controller's go, pauses and shows
		// the first sprite.
		Assert.False (player.GetComponent<MagoloSpline> ().enabled);
		Assert.True (player.GetComponent<MagoloController> ().go);
		return intro;
	}

	[Fact]
	public void IntroInKeyModeWaitsForCAtEachSpriteAndRevealsTheHudPartItTells ()
	{
		InfogramaIntroCollider intro = Intro (true);
		// In key mode, five seconds without C leave the first sprite in place.
		Engine.Run (5);
		Assert.Equal (intro.sprites [0], intro.infograma.sprite);
		Assert.True (Shown (Build.HudScore));
		Assert.False (Shown (Build.HudTasks) || Shown (Build.HudLitter));
		C (() => intro.infograma.sprite == intro.sprites [1]);
		Engine.Frame ();
		// The second sprite brings the tasks and water panels in; the third brings litter in and
		// takes tasks away.
		Assert.True (Shown (Build.HudTasks) && Shown (Build.HudWater));
		C (() => intro.infograma.sprite == intro.sprites [2]);
		Engine.Frame ();
		Assert.True (Shown (Build.HudLitter));
		Assert.False (Shown (Build.HudTasks));
		C (() => InfogramaIntroCollider.IsDone);
		Assert.False (Game.Paused || InfogramaIntroCollider.IsVisible || intro.infograma.enabled);
		// Once the intro ends, the music plays the General clip at full volume.
		Assert.Equal (1f, Scenes.Music.volume, 3);
		Assert.Equal (AudioGlobal.Clip.General.ToString (), Scenes.Music.clip.name);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void IntroInButtonModeStepsWithGoAndBackAndGoOnTheLastSpriteEndsIt ()
	{
		InfogramaController popup = null;
		InfogramaIntroCollider intro = Intro (false, () => {
			popup = Build.Overlay<InfogramaController> ();
			InfogramaCollider trigger = Build.Trigger<InfogramaCollider> ("Infograma", 9);
			trigger.infogramaController = popup;
			trigger.sprite = new Sprite { name = "Agua" };
		});
		Button go = intro.buttonGo, back = intro.buttonBack;
		// Go becomes interactable only once a step has settled; Back is not interactable on the
		// first sprite.
		Assert.True (Engine.RunUntil (() => go.interactable));
		Assert.False (back.interactable);
		// Go, Back, Go, Go: the sprite index runs 1, 0, 1, 2, and the game stays paused after each
		// step.
		foreach (int i in new[] { 1, 0, 1, 2 }) {
			if (i > 0)
				intro.OnClicGo ();
			else
				intro.OnClicBack ();
			Assert.True (Engine.RunUntil (() => go.interactable));
			Assert.Equal (intro.sprites [i], intro.infograma.sprite);
			Assert.True (Game.Paused);
		}
		intro.OnClicGo ();
		Assert.True (Engine.RunUntil (() => !InfogramaIntroCollider.IsVisible));
		Assert.False (Game.Paused || intro.infograma.enabled || go.image.enabled);
		// Once the intro is done, closing an infographic scores 10 and brings the HUD back.
		Walk (9);
		Assert.True (InfogramaController.IsVisible);
		C (() => popup.IsDone);
		Assert.True (Engine.RunUntil (() => Game.Score == 10));
		Assert.True (Shown (Build.HudScore));
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void SlideshowShowsEachSpriteUntilATouchOrCThenLoadsTheNextScene ()
	{
		Infograma_0_0_Initialize show = null;
		Build.Level (Game.Nivel0, () => {
			show = new GameObject ("Infograma").AddComponent<Infograma_0_0_Initialize> ();
			show.panelFade = Build.Image ("Fade");
			// Starts black; after five seconds the fade is at alpha 0 and the first slide is still
			// shown.
			show.panelFade.color = Color.black;
			show.panelInfo = Build.Image ("Info");
			show.sprites = Build.Sprites ("Slide", 2);
		});
		Assert.True (Engine.RunUntil (() => show.panelInfo.sprite == show.sprites [0]));
		Engine.Run (5);
		Assert.Equal (show.sprites [0], show.panelInfo.sprite);
		Assert.Equal (0f, show.panelFade.color.a, 3);
		// A touch that has just begun moves on one slide; Touches() then clears it so it is not
		// held.
		Engine.Touches (new Touch (Vector2.zero, TouchPhase.Began));
		Assert.True (Engine.RunUntil (() => show.panelInfo.sprite == show.sprites [1]));
		Engine.Touches ();
		Engine.Run (5);
		// With no input for five seconds the last slide stays and the scene does not change; C
		// then loads Nivel1, which starts paused.
		Assert.Equal (Game.Nivel0, Application.loadedLevelName);
		C (() => Application.loadedLevelName == Game.Nivel1);
		Assert.True (Game.Paused);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void InfographicPausesAndDucksUntilCThenRestoresTheLevelScoresAndFiresOnce ()
	{
		InfogramaController popup = null;
		InfogramaCollider trigger = null;
		Level (Game.Nivel0, () => {
			popup = Build.Overlay<InfogramaController> ();
			trigger = Build.Trigger<InfogramaCollider> ("Infograma", 10);
			trigger.infogramaController = popup;
			trigger.sprite = new Sprite { name = "Agua" };
		});
		// Set so that closing the infographic gives points.
		InfogramaIntroCollider.IsDone = true;
		HUDPuntaje.Show ();
		Walk (10);
		Assert.True (Game.Paused && InfogramaController.IsVisible);
		Assert.Equal (trigger.sprite, popup.infograma.sprite);
		// Eight seconds pass with no C: the picture stays open, the touch controls and score are
		// hidden, and the music is ducked below 0.2.
		Engine.Run (8);
		Assert.True (popup.infograma.enabled);
		Assert.False (Build.HudTouch.enabled || Shown (Build.HudScore));
		Assert.True (Scenes.Music.volume < 0.2f);
		C (() => popup.IsDone);
		Assert.False (Game.Paused || InfogramaController.IsVisible || popup.infograma.enabled);
		// After closing, the score and the music volume both come back over several frames.
		Assert.True (Engine.RunUntil (() => Game.Score == 10 && Scenes.Music.volume == 1));
		Assert.True (Build.HudTouch.enabled && Shown (Build.HudScore));
		// Leaving and entering again does not reopen it: the infographic fires once.
		Walk (0);
		Walk (10);
		Assert.False (Game.Paused || InfogramaController.IsVisible);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void WasteReopensOnceClosedAndTheHiddenSiteOnceForBothSidesWithNoPointsBeforeTheIntro ()
	{
		InfogramaController popup = null;
		BasuraCollider basura = null;
		SitioOculto sitio = null, otro = null;
		Level (Game.Nivel0, () => {
			popup = Build.Overlay<InfogramaController> ();
			basura = Build.Trigger<BasuraCollider> ("Basura", 10);
			basura.infogramaController0 = popup;
			sitio = Build.Trigger<SitioOculto> ("Sitio", 20);
			otro = Build.Trigger<SitioOculto> ("Otro lado", 30);
			sitio.infogramaController = otro.infogramaController = popup;
			sitio.otherSideCollider = otro.collider;
			otro.otherSideCollider = sitio.collider;
			sitio.sprite = new Sprite { name = "Sitio" };
		});
		InfogramaIntroCollider.IsDone = false;
		Game.Paused = true;
		// Entering while paused shows nothing; leaving again lets the later entry count as new.
		Walk (10);
		Assert.False (InfogramaController.IsVisible);
		Walk (0);
		Game.Paused = false;
		Walk (10);
		Assert.True (InfogramaController.IsVisible);
		// Entered again while the closed panel still fades out: ignored.
		C (() => !Game.Paused);
		Walk (0);
		Walk (10);
		Assert.True (Engine.RunUntil (() => !InfogramaController.IsVisible));
		Walk (0);
		// Once the panel has disappeared, the waste trigger opens again on a new entry.
		Walk (10);
		Assert.True (InfogramaController.IsVisible);
		C (() => popup.IsDone);
		Walk (20);
		Assert.Equal (sitio.sprite, popup.infograma.sprite);
		// The hidden site shows its own sprite and turns off both its collider and the other
		// side's, so the entry at x 30 opens nothing.
		Assert.False (sitio.collider.enabled || otro.collider.enabled);
		C (() => popup.IsDone);
		Walk (30);
		Assert.False (Game.Paused || InfogramaController.IsVisible);
		Engine.Run (3);
		// Every panel closed before the intro was done, so the score stays 0.
		Assert.Equal (0, Game.Score);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void CasaInfogramaShowPausesAndDucksUntilHide ()
	{
		CasaInfograma casa = null;
		Level (Game.Nivel1, () => {
			casa = Build.Overlay<CasaInfograma> ();
			casa.sprite = new Sprite { name = "Casa" };
		});
		// CasaInfograma opens from Show rather than from a trigger; ten seconds pass with no key
		// pressed.
		casa.Show ();
		Engine.Run (10);
		Assert.True (Game.Paused && CasaInfograma.IsVisible && casa.infograma.enabled);
		Assert.Equal (casa.sprite, casa.infograma.sprite);
		Assert.True (Scenes.Music.volume < 0.2f);
		// Hide closes it and unpauses, and the music climbs back to full volume afterwards.
		casa.Hide ();
		Assert.True (Engine.RunUntil (() => casa.IsDone));
		Assert.False (Game.Paused || CasaInfograma.IsVisible || casa.infograma.enabled);
		Assert.True (Engine.RunUntil (() => Scenes.Music.volume == 1));
		Assert.Empty (Engine.Errors);
	}

	static InfogramaEnd End ()
	{
		InfogramaEnd end = Build.Overlay<InfogramaEnd> ();
		// An end trigger at x 10 that opens the returned panel.
		Build.Trigger<InfogramaEndCollider> ("Fin", 10).infogramaEnd = end;
		return end;
	}

	[Fact]
	public void EndPanelScoresOutsideLevel0AndRepeatReloadsTheLevelBehindTheFade ()
	{
		InfogramaEnd end = null;
		Level (Game.Nivel1, () => end = End ());
		int loads = 0;
		// Counts scene loads, so the reload through Repeat can be seen even though the scene name
		// stays the same.
		Engine.SceneLoaded += name => loads++;
		Walk (10);
		Assert.True (Game.Paused && InfogramaEnd.IsVisible && end.infograma.enabled);
		// Outside level 0 the panel gives 10 points by the time Continue becomes interactable.
		Assert.True (Engine.RunUntil (() => end.buttonContinuar.interactable && Game.Score == 10));
		Assert.False (Shown (Build.HudScore));
		// OnClic(true) is the repeat button: the level reloads behind a fade that has finished by
		// the time the load is counted.
		end.OnClic (true);
		Assert.True (Engine.RunUntil (() => loads == 1));
		Assert.True (FadeUI.IsDone);
		Assert.Equal (Game.Nivel1, Application.loadedLevelName);
		// The builder ran again: end is the new scene's panel, closed.
		Assert.False (end.infograma.enabled);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void EndPanelCloseUnpausesAndBringsBackTheTouchControlsWithNoPointsBeforeTheIntro ()
	{
		InfogramaEnd end = null;
		Level (Game.Nivel0, () => end = End ());
		// With the intro not done in level 0, the end panel gives no points.
		InfogramaIntroCollider.IsDone = false;
		Walk (10);
		Assert.True (Engine.RunUntil (() => end.buttonSalir.interactable && !Build.HudTouch.enabled));
		// OnClic(false) closes the panel and unpauses; the touch controls return within three
		// seconds.
		end.OnClic (false);
		Assert.True (Engine.RunUntil (() => end.IsDone));
		Assert.False (Game.Paused || InfogramaEnd.IsVisible || end.infograma.enabled || end.buttonSalir.enabled);
		Engine.Run (3);
		Assert.True (Build.HudTouch.enabled);
		Assert.Equal (0, Game.Score);
		Assert.Empty (Engine.Errors);
	}
}
