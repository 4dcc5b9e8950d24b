/*
 * Builds level 2 with a memory card game on the camera and drives it: walking into the offer
 * trigger pauses and shows the offer, holding C accepts, the twelve cards show their faces for
 * about four seconds and then turn face down for play. Scene wires the offer's setting to the game
 * and to a blue dot that can start the same game. Play and Turn wait on the game's own flags, so
 * later steps never click while cards are still moving. The moves counter starts at 40, shown as a
 * tens and a units digit, and each miss takes one. Winning waits for C and then gives 100 points,
 * while running out of moves or quitting ends with none.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using EllaTia;
using Xunit;

// The memory mini-game: its offer, its start from a blue dot, play, win, loss and quitting.
public class MemoryGameTests
{
	Concentrese game;
	/// <summary>
	/// xUnit makes a new instance for every test, so these arrays and sprites are never shared
	/// between tests; each card starts with its own face sprite.
	/// </summary>
	Image[] cards = new Image[12];
	Sprite[] faces = Build.Sprites ("Face", 12);
	Sprite back = new Sprite { name = "Back" };
	ConcentreseMovimientos moves;
	ConcentreseMensajes win;
	MinijuegoSetting setting;
	MinijuegoSelection blueDot;
	GenerarImagen offer;
	HUDPuntaje score;

	// Level 2 with its fade clear, the player, the score panel, the offer trigger (under a parent,
	// holding the setting), a blue dot and the game on the camera.
	void Scene ()
	{
		Build.Level (Game.Nivel2, () => {
			// The fade starts clear, so the tests can see the game drive it to opaque and back.
			Scenes.Fade.color = new Color (0, 0, 0, 0);
			Transform player = Build.Player (Vector3.zero).transform;
			score = Build.Score ();
			// The offer trigger sits at 10, where tests move the player; the blue dot at -10 stays
			// out of reach, so it starts the game only through Init.
			MinijuegoCollider trigger = Build.Trigger<MinijuegoCollider> ("Minijuego", 10, new GameObject ("Punto").transform);
			trigger.generarImagen = offer = Build.Pictures ("Offer");
			setting = trigger.gameObject.AddComponent<MinijuegoSetting> ();
			blueDot = Build.Trigger<MinijuegoSelection> ("Punto azul", -10);
			blueDot.minijuegoSetting = setting;
			GameObject camera = new GameObject ("Main Camera");
			setting.concentrese = game = camera.AddComponent<Concentrese> ();
			game.player = player;
			game.time = 0.05f;
			game.backface = back;
			game.background = Build.Hidden ("Background");
			for (int i = 0; i < 12; i++) {
				cards [i] = Build.Hidden ("Card." + i);
				cards [i].gameObject.AddComponent<Button> ();
				cards [i].sprite = faces [i];
			}
			game.buttons = cards;
			game.buttonExit = Build.Hidden ("Exit");
			game.buttonExit.gameObject.AddComponent<Button> ();
			moves = camera.AddComponent<ConcentreseMovimientos> ();
			moves.d1 = Build.Hidden ("Tens");
			moves.d2 = Build.Hidden ("Units");
			moves.digits = Build.Sprites ("Digit", 10);
			win = camera.AddComponent<ConcentreseMensajes> ();
			win.background = Build.Hidden ("Win background");
			win.infograma = Build.Hidden ("Win");
		});
		// The level build leaves the game paused; clearing it and running one frame lets the
		// components start with play going on.
		Game.Paused = false;
		Engine.Frame ();
	}

	/// <summary>
	/// True when every card shows the back, which marks the end of the preview.
	/// </summary>
	bool Down ()
	{
		return Array.TrueForAll (cards, c => c.sprite == back);
	}

	// Starts the game as the offer's C does, and waits until the cards are down.
	void Play ()
	{
		setting.Init ();
		// Up to 10 s for the preview to end, then 0.2 s more before the first click is taken.
		Assert.True (Engine.RunUntil (Down, 10));
		Engine.Run (0.2f);
	}

	void Turn (int card)
	{
		game.Onclic (cards [card]);
		// Waits up to 2 s for IsReady, so after a miss both cards are already face down again when
		// Turn returns.
		Engine.RunUntil (() => game.IsReady, 2);
	}

	void AssertEnded ()
	{
		Assert.True (Engine.RunUntil (() => Concentrese.IsDone, 10));
		Assert.False (cards [0].enabled || moves.d1.enabled || moves.d2.enabled);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void EnteringTheOfferPausesAndCStartsTheGameShowingTheFacesFourSeconds ()
	{
		Scene ();
		game.player.position = new Vector3 (10, 0, 0);
		Assert.True (Engine.RunUntil (() => Build.Shown (offer) != null, 1));
		Assert.True (Game.Paused);
		Engine.Hold (KeyCode.C);
		// C is held until the cards appear, then released so it does not also confirm a later
		// panel.
		Assert.True (Engine.RunUntil (() => cards [0].enabled, 5));
		Engine.Release (KeyCode.C);
		Assert.Equal (1, Scenes.Fade.color.a);
		Assert.False (Scenes.Music.isPlaying);
		Assert.Equal (faces, Array.ConvertAll (cards, c => c.sprite));
		// Digits 4 and 0 show the 40 moves the game starts with.
		Assert.Equal (moves.digits [4], moves.d1.sprite);
		Assert.Equal (moves.digits [0], moves.d2.sprite);
		float shown = Time.time;
		Assert.True (Engine.RunUntil (Down, 10));
		Assert.InRange (Time.time - shown, 4, 6);
		Assert.Equal ("Minijuego1", Scenes.Music.clip.name);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void AcceptingAnOfferWithoutAGameClosesItAndPlayGoesOn ()
	{
		Scene ();
		// With the setting removed the offer has no game to start: accepting must unpause within 2
		// s and show the score again.
		UnityEngine.Object.DestroyImmediate (setting);
		game.player.position = new Vector3 (10, 0, 0);
		Assert.True (Engine.RunUntil (() => Build.Shown (offer) != null, 1));
		Engine.Hold (KeyCode.C);
		Assert.True (Engine.RunUntil (() => !Game.Paused, 2));
		Engine.Release (KeyCode.C);
		Assert.True (score.images [1].enabled);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void PairsStayUpAMissCostsAMoveAndTheWinPanelWaitsForCThenScoresAndRestores ()
	{
		Scene ();
		Play ();
		Turn (1);
		Turn (2);
		Assert.Equal (back, cards [1].sprite);
		Assert.Equal (back, cards [2].sprite);
		// After one miss the counter reads 3 and 9, that is 39.
		Assert.Equal (moves.digits [3], moves.d1.sprite);
		Assert.Equal (moves.digits [9], moves.d2.sprite);
		for (int i = 0; i < 12; i++)
			Turn (i);
		Assert.Equal (faces, Array.ConvertAll (cards, c => c.sprite));
		// The win panel appears within 5 s but holds the game open until C is held.
		Engine.Run (5);
		Assert.True (win.infograma.enabled);
		Assert.False (Concentrese.IsDone);
		Engine.Hold (KeyCode.C);
		AssertEnded ();
		Engine.Release (KeyCode.C);
		Assert.False (win.infograma.enabled);
		Assert.True (Engine.RunUntil (() => !Scenes.Fade.enabled, 5));
		Assert.True (Scenes.Music.isPlaying);
		Assert.Equal ("General", Scenes.Music.clip.name);
		Assert.False (Game.Paused);
		Assert.Equal (100, Game.Score);
		Assert.True (score.images [1].enabled);
		// A second run starts with no pairs found and can be won again.
		Play ();
		for (int i = 0; i < 12; i++)
			Turn (i);
		Engine.Run (5);
		Assert.True (win.infograma.enabled);
	}

	[Fact]
	public void AtZeroMovesTheGameEndsWithoutPoints ()
	{
		Scene ();
		Play ();
		// Forty misses of cards 0 and 2 take the counter from 40 to 0.
		for (int i = 0; i < 40; i++) {
			Turn (0);
			Turn (2);
		}
		// A miss tried during the closing fade is not taken.
		Turn (0);
		Turn (2);
		AssertEnded ();
		Assert.Equal (0, moves.ObtenerMovimientos ());
		Assert.Equal (0, Game.Score);
		// The next run shows every face again.
		setting.Init ();
		Assert.True (Engine.RunUntil (() => cards [0].enabled, 5));
		Assert.Equal (faces, Array.ConvertAll (cards, c => c.sprite));
	}

	[Fact]
	public void QuittingEndsTheGameAndHidesTheMoves ()
	{
		Scene ();
		Play ();
		Turn (0);
		game.OnCliExit ();
		AssertEnded ();
		Assert.Equal (0, Game.Score);
	}

	[Fact]
	public void ABlueDotStartsTheGameTwoSecondsAfterTheFade ()
	{
		Scene ();
		HUDPuntaje.Show ();
		AudioGlobal.Play (AudioGlobal.Clip.General);
		Engine.Run (1.5f);
		// Init pauses at once; the fade reaches opaque within 2 s, and 1.9 s later the cards,
		// score and music are still off.
		blueDot.Init ();
		Assert.True (Game.Paused);
		Assert.True (Engine.RunUntil (() => Scenes.Fade.color.a == 1, 2));
		Engine.Run (1.9f);
		Assert.False (cards [0].enabled || score.images [1].enabled || Scenes.Music.isPlaying);
		// The cards then appear within 2 s, and the music clip has been cleared rather than
		// swapped.
		Assert.True (Engine.RunUntil (() => cards [0].enabled, 2));
		Assert.Null (Scenes.Music.clip);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void AClickDuringAFlipIsIgnored ()
	{
		Scene ();
		Play ();
		game.Onclic (cards [0]);
		// The second click comes before the first flip ends: card 0 shows its face and card 1
		// stays down.
		game.Onclic (cards [1]);
		Engine.Run (1);
		Assert.Equal (faces [0], cards [0].sprite);
		Assert.Equal (back, cards [1].sprite);
	}

	[Fact]
	public void AClickDuringThePreviewIsIgnored ()
	{
		Scene ();
		setting.Init ();
		Assert.True (Engine.RunUntil (() => cards [0].enabled, 5));
		// A click during the preview must not leave card 0 locked: after the preview it is still
		// interactable and turns normally.
		game.Onclic (cards [0]);
		Assert.True (Engine.RunUntil (Down, 10));
		Engine.Run (0.2f);
		Assert.True (cards [0].GetComponent<Button> ().interactable);
		Turn (0);
		Assert.Equal (faces [0], cards [0].sprite);
	}
}
