using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using EllaTia;
using Xunit;

// The cash-machine quiz: the kiosk's offer, its questions, answers, countdown and exit button.
public class QuizTests
{
	static HUDPuntaje score;
	static GenerarImagen offer;
	static CajeroGame game;
	static CountDown clock;
	static CajeroRespuestas prompts;

	// The score panel, the player, and the kiosk on its stand as a level holds it, with a quiz of
	// the given number of questions; the kiosk's setup and game wait disabled.
	static void Kiosk (int questions)
	{
		score = Build.Score ();
		Build.Player (Vector3.zero);
		CajeroCollider trigger = Build.Trigger<CajeroCollider> ("Cajero", 0, new GameObject ("Cajero stand").transform);
		trigger.generarImagen = offer = Build.Pictures ("Offer");
		GameObject kiosk = trigger.gameObject;
		kiosk.AddComponent<CajeroSetting> ().enabled = false;
		game = kiosk.AddComponent<CajeroGame> ();
		game.enabled = false;
		game.background = Build.Image ("Background");
		game.q = Build.Image ("Question");
		game.ans = Build.Images ("Answer", 3);
		game.btns = new Button[3];
		for (int i = 0; i < 3; i++)
			game.btns [i] = Build.Image ("x." + (i + 1)).gameObject.AddComponent<Button> ();
		game.questions = new CajeroGame.Question[questions];
		for (int i = 0; i < questions; i++)
			game.questions [i] = new CajeroGame.Question { spritesAnswer = new Sprite[3] };
		clock = kiosk.AddComponent<CountDown> ();
		clock.d1 = Build.Image ("Tens");
		clock.d2 = Build.Image ("Units");
		clock.salir = Build.Image ("Salir");
		clock.salir.gameObject.AddComponent<Button> ();
		clock.digits = Build.Sprites ("Digit", 10);
		prompts = kiosk.AddComponent<CajeroRespuestas> ();
		prompts.presionaC = Build.Pictures ("Presiona C");
		prompts.respuestaBuena = Build.Pictures ("Buena");
		prompts.respuestaMala = Build.Pictures ("Mala");
	}

	// Level 1 with the kiosk, unpaused as a running level is; the player stands in the kiosk.
	static void Level (int questions)
	{
		Build.Level (Game.Nivel1, () => Kiosk (questions));
		Game.Paused = false;
	}

	// The offer shows and pauses; C accepts it once it waits for keys.
	static void Accept ()
	{
		Assert.True (Engine.RunUntil (() => Build.Shown (offer) != null, 0.1f));
		Assert.True (Game.Paused);
		Engine.Run (2.2f);
		Engine.Press (KeyCode.C);
	}

	// The last question's prompt fades away and the next one's "press C" shows; C brings its
	// answers and starts the countdown.
	static void Ask ()
	{
		Assert.True (Engine.RunUntil (() => Build.Shown (prompts.presionaC) == null, 2));
		Assert.True (Engine.RunUntil (() => Build.Shown (prompts.presionaC) != null, 5));
		Engine.Press (KeyCode.C);
		Assert.True (Engine.RunUntil (() => game.btns [0].enabled, 0.1f));
	}

	// The answer's prompt shows and waits for C.
	static void Answered (GenerarImagen prompt)
	{
		Assert.True (Engine.RunUntil (() => Build.Shown (prompt) != null, 0.1f));
		Engine.Run (0.5f);
		Engine.Press (KeyCode.C);
	}

	static bool Collect (HashSet<GameObject> ticks)
	{
		ticks.UnionWith (Engine.Named ("Audio " + Game.SndSegundos + " (Clone)"));
		return true;
	}

	[Fact]
	public void AcceptingTheOfferRunsTheQuizTheRightAnswerScoresAndTheLevelResumes ()
	{
		Level (2);
		AudioSource music = Scenes.Music;
		Accept ();
		Ask ();
		Assert.Equal ("Cajero1", music.clip.name);
		game.OnClic (game.btns [0]);
		Answered (prompts.respuestaBuena);
		Ask ();
		Assert.Equal (100, Game.Score);
		game.OnClic (game.btns [2]);
		Answered (prompts.respuestaMala);
		Assert.True (Engine.RunUntil (() => CajeroGame.IsDone, 6));
		Assert.True (Game.Paused);
		Assert.True (Engine.RunUntil (() => !Game.Paused, 2));
		Engine.Run (2);
		Assert.Equal (100, Game.Score);
		Assert.Equal ("General", music.clip.name);
		Assert.True (music.isPlaying);
		Assert.InRange (score.hud.localPosition.x, -1, 1);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void AnUnansweredQuestionTimesOutAndTheExitButtonEndsTheQuizAtOnce ()
	{
		Level (2);
		Accept ();
		Ask ();
		Assert.Same (clock.digits [6], clock.d1.sprite);
		Assert.Same (clock.digits [0], clock.d2.sprite);
		var ticks = new HashSet<GameObject> ();
		Assert.True (Engine.RunUntil (() => Collect (ticks) && clock.d2.sprite == clock.digits [9], 1.1f));
		Assert.Same (clock.digits [5], clock.d1.sprite);
		Assert.True (Engine.RunUntil (() => Collect (ticks) && clock.IsDone, 60));
		Assert.Equal (60, ticks.Count);
		Assert.Same (clock.digits [0], clock.d1.sprite);
		Assert.Same (clock.digits [0], clock.d2.sprite);
		Ask ();
		Assert.Null (Build.Shown (prompts.respuestaBuena));
		Assert.Null (Build.Shown (prompts.respuestaMala));
		clock.OnClic ();
		game.OnClic (game.btns [0]);
		Assert.False (clock.salir.enabled);
		Assert.True (Engine.RunUntil (() => CajeroGame.IsDone, 2.5f));
		Assert.True (Engine.RunUntil (() => !Game.Paused, 2));
		Engine.Run (2);
		Assert.Equal (0, Game.Score);
		Assert.Null (Build.Shown (prompts.respuestaBuena));
		Assert.Empty (Engine.Errors);
	}

	// The kiosk is passed by while paused, and on level 1 while its cutscene runs, but not on level 4.
	[Theory]
	[InlineData (3, true, false, false)]
	[InlineData (3, false, true, false)]
	[InlineData (6, false, true, true)]
	public void EnteringTheKioskOffersTheQuizOnlyWhenRunningAndOutOfTheLevel1Cutscene (int scene, bool paused, bool matinee, bool offered)
	{
		Build.Level (Scenes.BuildList [scene], () => Kiosk (1));
		Game.Paused = paused;
		Nivel1.IsMatinee = matinee;
		Engine.Frames (2);
		Assert.Equal (offered, Build.Shown (offer) != null);
		Assert.Equal (offered || paused, Game.Paused);
		Assert.Empty (Engine.Errors);
	}

	[Theory]
	[InlineData (1, 96)]
	[InlineData (2, 98)]
	[InlineData (3, 125)]
	[InlineData (4, 99)]
	[InlineData (5, 100)]
	public void EachQuestionDrawsAPictureNumberFromOneToTheLevelsCountLessOne (int level, int count)
	{
		Build.Level (Scenes.BuildList [level + 2], () => Kiosk (1000));
		var log = new StringWriter ();
		TextWriter output = Console.Out;
		Console.SetOut (log);
		try {
			game.Init ();
		} finally {
			Console.SetOut (output);
		}
		int[] numbers = Regex.Matches (log.ToString (), "Sprites/preguntas_n" + level + "/n" + level + "q(\\d+)")
			.Select (m => int.Parse (m.Groups [1].Value)).ToArray ();
		Assert.Equal (1000, numbers.Length);
		Assert.Equal (1, numbers.Min ());
		Assert.Equal (count - 1, numbers.Max ());
		Assert.Empty (Engine.Errors);
	}
}
