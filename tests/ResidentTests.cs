/*
 * Drives level 1's resident scenes through the engine harness: each test builds a scene with Level
 * or Stage, moves the player with Walk, steps time and holds keys, then asserts on pause, HUD
 * positions, dialogue images and counters. The static fields hold what the last Level or Stage
 * call built, so Play, Watch and Restored only work after Stage in the same test. Watch adds a log
 * entry each time an actor's clip changes or a voice clone first appears. Play returns that log as
 * one comma-joined string, so a test can check the whole cutscene order at once; Restored then
 * checks that the scene went back to where the resident was met.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using EllaTia;
using Xunit;

// Level 1's residents: finding them, their dialogue and cutscene, the house tasks and notice, and
// the sliding panels.
public class ResidentTests
{
	static GameObject player;
	static HUDPuntaje score;
	static Transform camera;
	/// <summary>
	/// Index 0 is the single player-side actor and 1 and 2 are the residents; Restored expects
	/// index 0 to be destroyed once the cutscene ends.
	/// </summary>
	static Transform[] actors;
	static MatineeInfogramas infograma;
	static SituacionCasaController panel;
	static SituacionCasaCollider[] tasks;
	static Component[] counters;
	static Component banner;
	/// <summary>
	/// Shared by every Watch call; Play clears log and playing and resets heard before each run, so
	/// entries from an earlier run never leak into the returned string.
	/// </summary>
	static List<string> log = new List<string> ();
	/// <summary>
	/// Last clip seen per actor, so a clip that stays on for many frames is logged once, on the
	/// frame it starts.
	/// </summary>
	static Dictionary<Transform, string> playing = new Dictionary<Transform, string> ();
	/// <summary>
	/// Whether each of the five voice clones existed on the previous frame, indexed like the voice
	/// clips.
	/// </summary>
	static bool[] heard = new bool[5];

	/// <summary>
	/// Every clip a cutscene controller may ask for is added to each actor, so all actors can play
	/// any of these names.
	/// </summary>
	static readonly string[] Clips = { "buenosdias", "espacio1", "ayudar", "espacio2", "recuerden", "holamagolo", "chaomagolo", "tienesrazon", "simagolo" };
	/// <summary>
	/// Where the house stage puts the player (casa.playerRef) and the start of the task row; Play
	/// waits for the player to be exactly here.
	/// </summary>
	static readonly Vector3 House = new Vector3 (100, 0, -20);

	static void Walk (Vector3 to)
	{
		// Moves the player directly and runs one frame, so trigger enter and exit are handled
		// before the caller asserts.
		player.transform.position = to;
		Engine.Frame ();
	}

	// Level 1 with the score panel shown, the player away from everything, unpaused.
	static void Level (Action more)
	{
		Build.Level (Game.Nivel1, () => {
			score = Build.Score ();
			player = Build.Player (new Vector3 (-10, 0, 0));
			more ();
		});
		// These statics outlive a test, so they are reset after the build rather than relying on
		// earlier tests.
		ResidenteController.IsVisible = false;
		Game.Paused = false;
		HUDPuntaje.Show ();
		Engine.Run (2);
	}

	static bool HudShown ()
	{
		// The score panel counts as shown once its local x is under 1; callers first run a couple
		// of seconds so the panel can finish moving.
		return score.transform.localPosition.x < 1;
	}

	static ResidenteController Dialogue ()
	{
		// Background and notice both start hidden; tests read aviso.enabled and aviso.sprite to
		// see whether the dialogue is up and which resident it shows.
		ResidenteController dialogue = new GameObject ("Dialogue").AddComponent<ResidenteController> ();
		dialogue.background = Build.Hidden ("Dialogue background");
		dialogue.aviso = Build.Hidden ("Dialogue");
		return dialogue;
	}

	static Transform Camera (string name, Vector3 position, float fieldOfView)
	{
		Camera c = new GameObject (name).AddComponent<Camera> ();
		c.transform.position = position;
		// Each camera gets its own field of view, so an assert on the main camera tells which
		// reference it copied: 50 from the house camera, 60 back at the start.
		c.fieldOfView = fieldOfView;
		return c.transform;
	}

	static Transform Actor (string name)
	{
		Animation animation = new GameObject (name).AddComponent<Animation> ();
		foreach (string clip in Clips)
			animation.AddClip (clip, 1);
		// Actors start inactive; Play asserts that all are active once the infographic shows.
		animation.gameObject.SetActive (false);
		return animation.transform;
	}

	// The situation panel and the five house tasks (a trigger each) in a row: two bulbs, so the
	// bulbs' counter holds two items and the others one.
	static void Tasks ()
	{
		panel = new GameObject ("Situacion").AddComponent<SituacionCasaController> ();
		panel.background = Build.Hidden ("Situacion background");
		panel.fondo = Build.Hidden ("Fondo");
		panel.elemento = Build.Hidden ("Elemento");
		panel.button = Build.Hidden ("OK button").gameObject.AddComponent<Button> ();
		panel.button.enabled = false;
		panel.imageOK = Build.Hidden ("OK");
		// Tasks sit 20 apart along x from House + (0, 0, 20), so task i is at x = 100 + 20i and
		// each trigger is entered on its own; the fifth reuses the bulb name.
		tasks = new[] { "Bombilla", "Grifo", "Electricidad", "Reciclaje", "Bombilla" }.Select ((name, i) => {
			// Each task gets its own light and its own bad and good sprites, so Play can check
			// which sprite the shared panel shows before and after the click.
			var task = Build.Trigger (new GameObject (name), House + new Vector3 (20 * i, 0, 20)).gameObject.AddComponent<SituacionCasaCollider> ();
			task.situacionCasaController = panel;
			task.spriteBad = new Sprite { name = name + " bad" };
			task.spriteGood = new Sprite { name = name + " good" };
			task.bombillo = new GameObject ("Luz").AddComponent<Light> ();
			return task;
		}).ToArray ();
		// The four counters are in the same order as Items.
		counters = new Component[] { Build.Panel<HUDBombillos> (0), Build.Panel<HUDGrifos> (0), Build.Panel<HUDElectricidad> (0), Build.Panel<HUDReciclaje> (0) };
		// dynamic lets one loop set items on the four counter types; bulbs get two item images to
		// match the two bulb tasks.
		foreach (dynamic c in counters)
			c.items = Build.Images ("Item", c is HUDBombillos ? 2 : 1, c.transform);
	}

	/// <summary>
	/// Summed in Play after each task: after task i the total must be i + 1, e.g. 2 after the tap
	/// (i = 1).
	/// </summary>
	static readonly Func<int>[] Items = { HUDBombillos.GetItems, HUDGrifos.GetItems, HUDElectricidad.GetItems, HUDReciclaje.GetItems };

	/// <summary>
	/// A resident's cutscene as level 1 holds it: the resident's trigger (ResidenteCharacterCollider
	/// and MatineeSelection), the stage (MatineeSetting, the controller T, MatineeInfogramas) with
	/// Magolo and two residents, the house (CasaSetting, tasks, counters) and the banner B. Stage 1.
	/// </summary>
	static void Stage<T, B> () where T : MonoBehaviour where B : MonoBehaviour
	{
		// Both situation banners are hidden first, since their state can remain from an earlier
		// test; only the banner B is built afterwards.
		HUDSituacion1.Hide ();
		HUDSituacion2.Hide ();
		Level (() => {
			camera = Camera ("Main Camera", new Vector3 (0, 5, -10), 60);
			GameObject stage = new GameObject ("Matinee");
			MatineeSetting setting = stage.AddComponent<MatineeSetting> ();
			// dynamic lets MatineeController and Matinee2Controller be wired by the same field
			// names.
			dynamic c = stage.AddComponent<T> ();
			infograma = stage.AddComponent<MatineeInfogramas> ();
			infograma.background = Build.Hidden ("Infograma background");
			infograma.infograma = Build.Hidden ("Infograma");
			infograma.sprite = new Sprite { name = "Infograma" };
			actors = new[] { Actor ("Magolo"), Actor ("Ana"), Actor ("Luis") };
			// The chained assignments give the setting and the controller the same camera and the
			// same actor arrays, split into the first actor and the two residents.
			setting.camera = c.cameraMain = camera;
			setting.cameraRef = Camera ("Stage", Vector3.one, 40);
			setting.players = c.players = actors.Take (1).ToArray ();
			setting.others = c.others = actors.Skip (1).ToArray ();
			c.player = player.transform;
			c.cameraPlayer = Camera ("On Magolo", Vector3.up, 30);
			c.cameraOther = Camera ("On residents", -Vector3.up, 30);
			c.cameraLateral = Camera ("Lateral", -Vector3.right, 30);
			// Five voice clips of half a second; Watch detects them by their clones named "Audio
			// Voz i (Clone)".
			c.matineeSceneAudioClips = Enumerable.Range (0, 5).Select (i => new AudioClip ("Voz " + i, 0.5f)).ToArray ();
			CasaSetting casa = c.casaSetting = new GameObject ("Casa").AddComponent<CasaSetting> ();
			casa.player = player.transform;
			casa.playerRef = new GameObject ("Casa player").transform;
			casa.playerRef.position = House;
			casa.camera = camera;
			casa.cameraRef = Camera ("Casa camera", House + Vector3.up, 50);
			// The cutscene trigger sits at x 0, and Play enters it by walking to x 0.5.
			ResidenteCharacterCollider start = Build.Trigger<ResidenteCharacterCollider> ("Residente", 0);
			start.residenteController = Dialogue ();
			start.matineeSetting = setting;
			MatineeSelection selection = start.gameObject.AddComponent<MatineeSelection> ();
			selection.matineeSetting = setting;
			selection.player = player.transform;
			selection.playerMatinee = new GameObject ("Player matinee").transform;
			selection.playerMatinee.gameObject.SetActive (false);
			selection.camera = camera;
			banner = Build.Panel<B> ();
			Tasks ();
		});
		// The resident triggers act only with IsMatinee set, Matinee at 1 and the game unpaused,
		// as ResidentTriggersActOnlyInMatineeStageOneAndUnpaused checks.
		Nivel1.IsMatinee = true;
		Nivel1.Matinee = 1;
	}

	// Runs until done, noting each clip an actor starts and each voice line as it begins.
	static bool Watch (Func<bool> done, float seconds)
	{
		return Engine.RunUntil (() => {
			// A destroyed actor compares equal to null and is skipped.
			foreach (Transform a in actors)
				if (a != null && a.animation.clip != null && (!playing.ContainsKey (a) || playing [a] != a.animation.clip))
					log.Add (a.name + " " + (playing [a] = a.animation.clip));
			// A voice is logged only when its clone appears after being absent, so one voice
			// played twice logs twice, as the second cutscene's two "Voz 3" entries show.
			for (int i = 0; i < 5; i++) {
				bool now = Engine.Named ("Audio Voz " + i + " (Clone)").Length > 0;
				if (now && !heard [i])
					log.Add ("Voz " + i);
				heard [i] = now;
			}
			return done ();
		}, seconds);
	}

	// The player meets the resident, holds C at the infographic, does the five house tasks and sees
	// the cutscene close; gives what was seen and heard.
	static string Play ()
	{
		log.Clear ();
		playing.Clear ();
		heard = new bool[5];
		// At x 0.5 the player is inside the cutscene trigger at the origin.
		Walk (new Vector3 (0.5f, 0, 0));
		Assert.True (Game.Freeze && Game.Paused);
		Assert.True (Watch (() => infograma.infograma.enabled, 20));
		Assert.True (Game.Paused);
		Assert.Equal (infograma.sprite, infograma.infograma.sprite);
		Assert.True (actors.All (a => a.gameObject.activeSelf));
		// Three more seconds show that the infographic stays until C is pressed.
		Engine.Run (3);
		Assert.True (infograma.infograma.enabled);
		Engine.Hold (KeyCode.C);
		// C is held until the house stage is reached: the player is at House, the fade has
		// finished and the game is unpaused.
		Assert.True (Watch (() => player.transform.position == House && FadeUI.IsDone && !Game.Paused, 10));
		Engine.Release (KeyCode.C);
		Assert.False (infograma.infograma.enabled);
		// 50 is the house camera's field of view, which shows the main camera took the house
		// camera's values.
		Assert.Equal (50, camera.camera.fieldOfView);
		Engine.Run (2);
		Assert.True (HudShown ());
		Assert.InRange (banner.transform.localPosition.x, -1, 1);
		// Every counter panel has to reach local x between -216 and -214.
		Assert.All (counters, c => Assert.InRange (c.transform.localPosition.x, -216, -214));
		for (int i = 0; i < tasks.Length; i++) {
			Walk (tasks [i].transform.position);
			// The OK button being enabled is the sign that the panel is ready for the click.
			Assert.True (Engine.RunUntil (() => panel.button.enabled, 3));
			Assert.Equal (tasks [i].spriteBad, panel.elemento.sprite);
			// onClic is called directly rather than through UI input; the panel must then show the
			// good sprite.
			tasks [i].onClic ();
			Assert.Equal (tasks [i].spriteGood, panel.elemento.sprite);
			Assert.Equal (i + 1, Items.Sum (f => f ()));
			Assert.True (Watch (() => panel.IsDone, 5));
			// The situation is not complete before the last task (the second bulb).
			if (i < tasks.Length - 1)
				Assert.False (Watch (() => Game.Paused, 2));
		}
		// Freeze clears only when the cutscene has fully closed, which may take up to 20 seconds.
		Assert.True (Watch (() => !Game.Freeze, 20));
		return string.Join (", ", log);
	}

	// Back where the resident was met, with the camera as it was, Magolo gone and the HUD back.
	static void Restored ()
	{
		// Back at x 0.5, where the resident trigger was entered.
		Assert.Equal (new Vector3 (0.5f, 0, 0), player.transform.position);
		Assert.Equal (new Vector3 (0, 5, -10), camera.position);
		Assert.Equal (60, camera.camera.fieldOfView);
		Assert.False (player.rigidbody.isKinematic);
		// Uses Unity's overloaded equality, so a destroyed actor reads as null.
		Assert.True (actors [0] == null);
		Assert.False (Game.Paused);
		Engine.Run (2);
		Assert.True (HudShown ());
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void FindingTheResidentsShowsTheNoticeUntilCThenTheirDialogueDucksTheMusicUntilC ()
	{
		// The two residents start inactive and become active only after the search notice is
		// accepted with C.
		BuscaresidentesEvent find = null;
		ResidenteCollider[] talks = null;
		Level (() => {
			find = Build.Trigger<BuscaresidentesEvent> ("Buscaresidentes", 0);
			find.otherSideCollider = Build.Trigger (new GameObject ("Other side"), new Vector3 (0, 0, 5));
			find.puntoAzulController = new GameObject ("Punto azul").AddComponent<PuntoAzulController> ();
			find.puntoAzulController.aviso = new GameObject ("Punto azul aviso").AddComponent<GUITexture> ();
			find.puntoAzulController.a = find.puntoAzulController.b = find.puntoAzulController.transform;
			find.puntoAzulColliderParent = Build.Trigger (new GameObject ("Punto azul trigger"), new Vector3 (0, 0, -50));
			find.background = Build.Hidden ("Background");
			find.aviso = Build.Hidden ("Aviso");
			find.sprite = new Sprite { name = "Busca" };
			// Two residents share one dialogue.
			ResidenteController dialogue = Dialogue ();
			talks = new[] { 10, 20 }.Select (x => Build.Trigger<ResidenteCollider> ("Residente", x)).ToArray ();
			foreach (ResidenteCollider talk in talks) {
				talk.residenteController = dialogue;
				talk.sprite = new Sprite { name = "Hola " + talk.transform.position.x };
				talk.gameObject.SetActive (false);
			}
			find.residentes = talks.Select (t => t.transform).ToArray ();
		});
		// The search trigger is at the origin; entering it pauses the game, shows the notice and
		// hides the HUD.
		Walk (Vector3.zero);
		Engine.Run (2);
		Assert.True (Game.Paused && find.aviso.enabled && !HudShown ());
		Assert.Equal (find.sprite, find.aviso.sprite);
		// Both the search trigger and the one on its other side must be off, so the notice is not
		// raised again.
		Assert.False (find.collider.enabled || find.otherSideCollider.enabled);
		Engine.Hold (KeyCode.C);
		Assert.True (Engine.RunUntil (() => !Game.Paused, 1));
		Engine.Release (KeyCode.C);
		Assert.True (talks.All (t => t.gameObject.activeSelf) && Nivel1.IsMatinee);
		Assert.Equal (1, Nivel1.Matinee);
		Assert.False (find.puntoAzulColliderParent.enabled);
		Engine.Run (2);
		Assert.True (HudShown () && !find.aviso.enabled);
		// Music is back near full volume after the notice; during a dialogue it must drop to 0.3
		// or less.
		Assert.InRange (Scenes.Music.volume, 0.9f, 1);

		// Each resident's C closes its dialogue and turns off its own trigger only.
		foreach (ResidenteCollider talk in talks) {
			Walk (talk.transform.position);
			Engine.Run (2);
			Assert.True (Game.Paused && talk.residenteController.aviso.enabled && !HudShown ());
			Assert.Equal (talk.sprite, talk.residenteController.aviso.sprite);
			Assert.InRange (Scenes.Music.volume, 0, 0.3f);
			Engine.Hold (KeyCode.C);
			Engine.Frame ();
			Engine.Release (KeyCode.C);
			Assert.False (Game.Paused || talk.collider.enabled);
			// After the first resident's C the second resident's trigger is still on, and after
			// the second's it is off: only the entered trigger is turned off.
			Assert.Equal (talk == talks [0], talks [1].collider.enabled);
			Engine.Run (2);
			Assert.True (HudShown () && !talk.residenteController.aviso.enabled);
			Assert.InRange (Scenes.Music.volume, 0.9f, 1);
		}
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void ResidentCutscenePlaysItsShotsThenTheHouseTasksThenClosesWhenTheFourCountersAreFull ()
	{
		Stage<MatineeController, HUDSituacion1> ();
		// Full order for the first controller: the residents greet, answer and say goodbye
		// together between the first actor's lines, each voice starting after the clip that leads
		// it.
		Assert.Equal ("Magolo buenosdias, Voz 0, Magolo espacio1, Ana holamagolo, Luis holamagolo, Voz 1, Ana espacio1, Luis espacio1, " +
			"Magolo ayudar, Voz 2, Magolo espacio2, Ana chaomagolo, Luis chaomagolo, Voz 3, Magolo recuerden, Voz 4", Play ());
		Restored ();
	}

	[Fact]
	public void SecondCutsceneWithHudSituacion2HasTheResidentsAnswerAndCloses ()
	{
		Stage<Matinee2Controller, HUDSituacion2> ();
		// The second controller makes the residents speak one at a time and ends with both
		// answering and the fourth voice playing again.
		Assert.Equal ("Magolo buenosdias, Voz 0, Magolo espacio1, Ana holamagolo, Voz 1, Magolo ayudar, Voz 2, Magolo espacio2, " +
			"Luis tienesrazon, Voz 3, Magolo recuerden, Voz 4, Ana simagolo, Luis simagolo, Voz 3", Play ());
		Restored ();
	}

	// C held as soon as the infographic takes it (1.5 s): the fade-in stops, so the fade-out
	// leaves the infographic clear and shrunk to nothing.
	[Fact]
	public void InfographicClosedBeforeItsFadeInEndsStaysFadedOut ()
	{
		Stage<MatineeController, HUDSituacion1> ();
		Walk (new Vector3 (0.5f, 0, 0));
		Assert.True (Watch (() => infograma.infograma.enabled, 20));
		// 1.6 s puts C just after the 1.5 s point at which the infographic takes input.
		Engine.Run (1.6f);
		Engine.Hold (KeyCode.C);
		Assert.True (Engine.RunUntil (() => !infograma.infograma.enabled, 2));
		Engine.Run (2);
		// Fully clear and scaled to zero means the fade-out finished from where the interrupted
		// fade-in stopped.
		Assert.Equal (0, infograma.infograma.color.a);
		Assert.Equal (Vector3.zero, infograma.infograma.rectTransform.localScale);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void ResidentTriggersActOnlyInMatineeStageOneAndUnpaused ()
	{
		ResidenteCollider talk = null;
		ResidenteCharacterCollider start = null;
		Level (() => {
			talk = Build.Trigger<ResidenteCollider> ("Residente", 10);
			talk.residenteController = Dialogue ();
			start = Build.Trigger<ResidenteCharacterCollider> ("Residente cutscene", 20);
			start.residenteController = Dialogue ();
		});
		// Each tuple is (IsMatinee, Matinee, Paused) and breaks one condition: no cutscene, stage
		// 2, or paused.
		foreach (var stage in new[] { Tuple.Create (false, 1, false), Tuple.Create (true, 2, false), Tuple.Create (true, 1, true) }) {
			Nivel1.IsMatinee = stage.Item1;
			Nivel1.Matinee = stage.Item2;
			Game.Paused = stage.Item3;
			// Both triggers are entered and left; neither may show a dialogue or freeze, and the
			// cutscene trigger must stay enabled.
			Walk (talk.transform.position);
			Walk (start.transform.position);
			Walk (Vector3.zero);
			Assert.False (ResidenteController.IsVisible || Game.Freeze);
			Assert.True (start.collider.enabled);
		}
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void HouseTaskTakesItsClickOnlyAfterItsEntryAndNoEntryWhileThePanelIsUp ()
	{
		Level (Tasks);
		// A click before the task's trigger is entered must not count.
		tasks [1].onClic ();
		Assert.Equal (0, HUDGrifos.GetItems ());
		Walk (tasks [0].transform.position);
		Assert.True (Engine.RunUntil (() => panel.button.enabled, 3));
		tasks [0].onClic ();
		Assert.True (Engine.RunUntil (() => !Game.Paused, 3));
		// Unpausing does not mean the panel is done; it is done only after the next entry.
		Assert.False (panel.IsDone);
		// Entering the second task while the panel is still up finishes the panel but leaves the
		// second task's trigger on and counts nothing for it.
		Walk (tasks [1].transform.position);
		Assert.True (Engine.RunUntil (() => panel.IsDone, 2));
		Engine.Run (1);
		Assert.True (tasks [1].collider.enabled);
		// After the first task, its light and the panel element are off.
		Assert.False (tasks [0].bombillo.enabled || panel.elemento.enabled);
		Assert.Equal (new[] { 1, 0, 0, 0 }, Items.Select (f => f ()));
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void HouseNoticeIsDismissedByLeavingAndAcceptedWithC ()
	{
		CasaCollider casa = null;
		Level (() => {
			casa = Build.Trigger<CasaCollider> ("Casa", 0);
			casa.situacionController = new GameObject ("Situacion").AddComponent<SituacionController> ();
			casa.situacionController.aviso = new GameObject ("Situacion aviso").AddComponent<GUITexture> ();
			casa.situacionController.a = casa.situacionController.b = casa.transform;
			casa.situacionColliderParent = Build.Trigger (new GameObject ("Situacion trigger"), new Vector3 (0, 0, 50));
			casa.aviso = Build.Hidden ("Aviso");
			casa.sprite = new Sprite { name = "Casa" };
		});
		for (int pass = 0; pass < 2; pass++) {
			// Nivel1.Reset and Show start each pass from the same state.
			Nivel1.Reset ();
			casa.situacionController.Show ();
			Walk (Vector3.zero);
			Engine.Run (1.5f);
			Assert.True (casa.aviso.enabled && !SituacionController.IsVisible && Nivel1.IsMatinee);
			Assert.Equal (casa.sprite, casa.aviso.sprite);
			Assert.Equal (1, Nivel1.Matinee);
			// Pass 0 leaves the trigger and keeps both triggers on for later; pass 1 accepts with
			// C and turns both off.
			if (pass == 0)
				Walk (new Vector3 (-10, 0, 0));
			else
				Engine.Hold (KeyCode.C);
			Assert.True (Engine.RunUntil (() => casa.IsDone, 2));
			Assert.False (casa.aviso.enabled);
			Assert.Equal (pass == 0, casa.collider.enabled);
			Assert.Equal (pass == 0, casa.situacionColliderParent.enabled);
		}
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void SlidingPanelsOpenAndCloseOnClickAndIgnoreClicksWithBackspace ()
	{
		SituacionI situacion = null;
		BarraDeTareas barra = null;
		Button button = null;
		Level (() => {
			situacion = new GameObject ("SituacionI").AddComponent<SituacionI> ();
			situacion.situacion = Build.Image ("Situacion");
			barra = new GameObject ("BarraDeTareas").AddComponent<BarraDeTareas> ();
			barra.tareas = Build.Image ("Tareas");
			situacion.from = barra.from = new GameObject ("From").transform;
			situacion.to = barra.to = new GameObject ("To").transform;
			barra.from.localPosition = situacion.situacion.transform.localPosition = barra.tareas.transform.localPosition = new Vector3 (300, 0, 0);
			button = Build.Image ("Arrow").gameObject.AddComponent<Button> ();
			button.transform.localEulerAngles = new Vector3 (0, 0, 180);
		});
		// Backspace is held only during the first pass, so the first clicks are ignored and the
		// panels stay at x 300.
		Engine.Hold (KeyCode.Backspace);
		// The expected x after each pass: 300 (clicks ignored), 0 (opened), then 300 (closed
		// again).
		foreach (float x in new float[] { 300, 0, 300 }) {
			situacion.OnClic (button);
			barra.OnClic (button);
			Engine.Run (3);
			Assert.InRange (situacion.situacion.transform.localPosition.x, x - 1, x + 1);
			Assert.InRange (barra.tareas.transform.localPosition.x, x - 1, x + 1);
			// The arrow's z angle is 0 while open (cosine 1) and 180 while closed (cosine -1),
			// checked to three places.
			Assert.Equal (x == 0 ? 1 : -1, Math.Cos (button.transform.localEulerAngles.z * Math.PI / 180), 3);
			Engine.Release (KeyCode.Backspace);
		}
		Assert.Empty (Engine.Errors);
	}
}
