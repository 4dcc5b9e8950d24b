/*
 * Plays a built level to its end and checks how the end-of-level flow moves forward, plus the
 * smaller parts that send the score or level to the web page. EndOfLevel builds the shared scene
 * and stores its parts in the static fields, so it must run before any test reads them. Page
 * captures what the page received by swapping the console writer, since each call shows up there
 * as a line starting "ExternalCall ". The tests share static game state such as Game.Score and
 * Game.Paused, so each one sets the values it depends on.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using EllaTia;
using Xunit;

// The end of a level, the final score, and the score and level sent to the web page.
public class EndLevelTests
{
	/// <summary>
	/// Reassigned by every EndOfLevel call; until then they hold whatever an earlier call left, or
	/// null.
	/// </summary>
	static GameObject player;
	static EndLevelController trigger;
	static EndLevel screen;
	static PuntajeFinal final;
	static Loading loading;

	// The calls the page got while run ran.
	static string[] Page (Action run)
	{
		// The old writer is put back in finally, so an assertion failing inside run never leaves
		// the console redirected for later code.
		TextWriter console = Console.Out;
		var page = new StringWriter ();
		Console.SetOut (page);
		try {
			run ();
		} finally {
			Console.SetOut (console);
		}
		// Keeps only "ExternalCall " lines and cuts those 13 characters, so "ExternalCall
		// SendScore(1200)" becomes "SendScore(1200)". Trim removes a trailing '\r' that splitting
		// on '\n' would leave.
		return page.ToString ().Split ('\n').Where (l => l.StartsWith ("ExternalCall ")).Select (l => l.Substring (13).Trim ()).ToArray ();
	}

	// A level's end: the player away from the trigger, the end screen, EOL, the final score, Loading.
	static void EndOfLevel (string scene, int score)
	{
		Build.Level (scene, () => {
			// Ten units to the right of the trigger at the origin, so nothing fires until a test
			// moves the player to zero.
			player = Build.Player (Vector3.right * 10);
			screen = Build.Overlay<EndLevel> ();
			trigger = Build.Trigger<EndLevelController> ("EndLevelController", 0);
			trigger.endLevel = screen;
			trigger.sprite = new Sprite { name = "Fin" };
			new GameObject ("EOL").AddComponent<EOL> ();
			final = new GameObject ("PuntajeFinal").AddComponent<PuntajeFinal> ();
			final.fondo = Build.Hidden ("Fondo");
			final.numeros = Build.Images ("Numero", 6);
			final.digitos = Build.Sprites ("Digito", 10);
			loading = Build.Loading ();
		});
		// Set after the build so the first frame runs unpaused with the given score.
		Game.Paused = false;
		Game.Score = score;
		Engine.Frame ();
	}

	static string Digits ()
	{
		// One character per digit image, the last character of its sprite name, or '-' while
		// unset; a count that reaches 1200 reads "001200".
		return string.Concat (final.numeros.Select (n => n.sprite == null ? '-' : n.sprite.name.Last ()));
	}

	[Fact]
	public void EndOfLevelShowsThePictureCountsTheScoreSendsItAndLoadsTheNextScene ()
	{
		EndOfLevel (Game.Nivel1, 1200);
		HUDPuntaje hud = null;
		Engine.Build (() => hud = Build.Score ());
		AudioSource music = Scenes.Music;
		Engine.Frame ();
		HUDPuntaje.Show ();
		AudioGlobal.Play (AudioGlobal.Clip.General);
		Engine.Run (1);
		player.transform.position = Vector3.zero;
		// One second of normal play, then the player steps onto the trigger and three seconds pass
		// with no key pressed.
		Engine.Run (3);
		// The picture, paused, the HUD out, the music ducked; it waits for C.
		Assert.True (Game.Paused);
		Assert.True (screen.background.enabled && screen.infograma.enabled);
		Assert.Same (trigger.sprite, screen.infograma.sprite);
		Assert.False (trigger.enabled || trigger.collider.enabled);
		// The score HUD has slid to the right edge rather than resting at 0.
		Assert.InRange (hud.hud.localPosition.x, 1200, 1280);
		Assert.True (music.isPlaying);
		Assert.InRange (music.volume, 0.01f, 0.5f);
		Engine.Run (5);
		Assert.False (final.fondo.enabled);
		Engine.Hold (KeyCode.C);
		// Holding C opens the final-score background within 1.5 s; it stayed closed for the five
		// seconds without C.
		Assert.True (Engine.RunUntil (() => final.fondo.enabled, 1.5f));
		Engine.Release (KeyCode.C);
		Assert.False (music.isPlaying);
		// The count reaches the score and waits for C.
		Assert.True (Engine.RunUntil (() => Digits () == "001200", 3));
		// Four more seconds with the count finished: the digits hold and IsDone stays false, so
		// only the next C moves on.
		Engine.Run (4);
		Assert.Equal ("001200", Digits ());
		Assert.False (PuntajeFinal.IsDone);
		Engine.Hold (KeyCode.C);
		string[] page = Page (() => Assert.True (Engine.RunUntil (() => loading.background.enabled, 2)));
		// Distinct, because a call may be printed on more than one frame while C is held.
		Assert.Equal (new[] { "SendScore(1200)", "SendLevel(1)" }, page.Distinct ());
		Assert.True (loading.image.enabled);
		// The loading screen appears while the old scene is still loaded, and the next scene
		// follows within a second.
		Assert.Equal (Game.Nivel1, Application.loadedLevelName);
		Assert.True (Engine.RunUntil (() => Application.loadedLevelName != Game.Nivel1, 1));
		Assert.Equal (Game.Nivel2, Application.loadedLevelName);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void OnTheLastSceneEolGoesBackToTheMenu ()
	{
		// On the last level, EOL returns to the menu instead of loading another level; 20 seconds
		// covers the whole sequence with C held.
		EndOfLevel (Game.Nivel5, 300);
		Engine.Hold (KeyCode.C);
		EOL.Play ();
		string[] page = Page (() => Engine.RunUntil (() => Application.loadedLevelName != Game.Nivel5, 20));
		Assert.Equal (new[] { "SendScore(300)", "SendLevel(5)" }, page.Distinct ());
		Assert.Equal (Game.MenuPrincipal, Application.loadedLevelName);
		Assert.Empty (Engine.Errors);
	}

	// The trigger lets the player by while the game is paused or another end screen runs.
	[Theory]
	[InlineData (true, true)]
	[InlineData (false, false)]
	public void EndLevelControllerIgnoresThePlayerWhilePausedOrBusy (bool paused, bool done)
	{
		// The first row pauses the game; the second leaves it running but sets the end screen's
		// IsDone to false. In both rows the screen stays off and the trigger stays armed.
		EndOfLevel (Game.Nivel1, 0);
		Game.Paused = paused;
		screen.IsDone = done;
		player.transform.position = Vector3.zero;
		Engine.Run (3);
		Assert.False (screen.background.enabled);
		Assert.True (trigger.enabled && trigger.collider.enabled);
	}

	[Fact]
	public void Collider1AtTheEndOfLevelHandsItsButtonToTheEndScreen ()
	{
		Collider1 zone = null;
		// The player from EndOfLevel is at x 10, inside this zone, so after four seconds the zone
		// has shown its button.
		EndOfLevel (Game.Nivel1, 0);
		Engine.Build (() => {
			Build.MainCamera ();
			zone = Build.Trigger<Collider1> ("Collider1", 10);
			zone.playerRef = new GameObject ("PlayerRef").transform;
			zone.cameraRef = new GameObject ("CameraRef").transform;
			zone.collision = zone.collider;
			zone.button = Build.Hidden ("Button").gameObject.AddComponent<Button> ();
			zone.isEOL = true;
			zone.endLevel = trigger;
		});
		Engine.Run (4);
		Assert.True (zone.button.enabled && zone.button.image.enabled);
		// The click hides the button at once; the end screen opens and the game pauses only on the
		// next frame.
		zone.onClic ();
		Assert.False (zone.button.enabled || zone.button.image.enabled);
		Engine.Frame ();
		Assert.True (Game.Paused);
		Assert.True (screen.background.enabled);
		Assert.Same (trigger.sprite, screen.infograma.sprite);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void SendScoresSendsTheScoreOncePerPressOfP ()
	{
		Build.Level (Game.Nivel1, () => new GameObject ("SendScores").AddComponent<SendScores> ());
		Game.Score = 450;
		Engine.Frame ();
		Engine.Hold (KeyCode.P);
		// P is held for three frames but the score is sent once.
		Assert.Equal (new[] { "SendScore(450)" }, Page (() => Engine.Frames (3)));
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void EnviarHtmlButtonSendsItsLevelAndLoadsTheMenu ()
	{
		Build.Level (Game.Nivel3, () => new GameObject ("EnviarHTML").AddComponent<EnviarHTML> ());
		Engine.Frame ();
		// The button is at the top left of the screen; a click at the bottom left misses it.
		Engine.Click (50, 20);
		Assert.Empty (Page (() => Engine.Frames (3)));
		Engine.Click (50, 700);
		Assert.Equal (new[] { "SendScore(40)", "SendLevel(3)" }, Page (() => Engine.Frames (4)));
		Assert.Equal (Game.MenuPrincipal, Application.loadedLevelName);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void BrowserCommunicationSendsMessagesAndOnlyLevelScenesSendTheLevel ()
	{
		Build.Level (Game.MenuPrincipal);
		Assert.Equal (new[] { "ShowMessage(Hola)", "GoWelcome()" }, Page (() => {
			BrowserCommunication.EnviarMensaje ("Hola");
			BrowserCommunication.GoWelcome ();
			// On the menu scene SendNivel prints nothing, so only two calls arrive.
			BrowserCommunication.SendNivel ();
		}));
	}
}
