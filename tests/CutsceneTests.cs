using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaTia;
using Xunit;

// Cutscenes: the situation cutscenes (Residentes, Matinees) with their task, the per-level ones
// (Matinee1, Matinee2) with their static drivers, what waits on a cutscene, and the camera moves.
public class CutsceneTests
{
	// A cutscene set as a level holds it, and what the test saw while it ran.
	class Cut
	{
		public GameObject player, item, residentes;
		public Transform eye, house, guide, head;
		public MorpherTargets morph;
		public SkinnedMeshRenderer face;
		public Transform[] npcs;
		public Animator[] drivers;
		/// <summary>
		/// Ten cutscene cameras, all disabled at the start; an index in shots or onFor is an index
		/// into this array.
		/// </summary>
		public CameraMatinee[] cams = new CameraMatinee[10];
		public GenerarImagen init, end;
		public Matinee1 m1;
		public Matinee2 m2;
		public HUDPuntaje score;
		/// <summary>
		/// Camera indices in switch-on order: an index is added each time its camera goes from off
		/// to on, so a camera that comes back on is listed again.
		/// </summary>
		public List<int> shots = new List<int> ();
		/// <summary>
		/// Seconds each camera was on, adding Time.deltaTime for every watched frame in which it
		/// was enabled; frames the engine runs outside Until are not counted.
		/// </summary>
		public float[] onFor = new float[10];
		/// <summary>
		/// Highest blend-shape 0 weight of the guide's face seen so far; it only rises, so it still
		/// holds the peak after the face closes.
		/// </summary>
		public float weight;
		/// <summary>
		/// Set once any watched frame finds the game unpaused, and never cleared.
		/// </summary>
		public bool played;
		/// <summary>
		/// Each camera's enabled state at the previous Watch, used to spot the switch from off to
		/// on.
		/// </summary>
		bool[] on = new bool[10];

		// Each frame: the shots in the order their cameras come on, how long each is on, the guide's
		// face.
		public void Watch ()
		{
			for (int i = 0; i < cams.Length; i++) {
				bool now = cams [i].camera.enabled;
				if (now && !on [i])
					shots.Add (i);
				if (now)
					onFor [i] += Time.deltaTime;
				on [i] = now;
			}
			weight = Math.Max (weight, face.GetBlendShapeWeight (0));
			played |= !Game.Paused;
		}
	}

	static Transform Point (string name, Vector3 position, Transform parent = null)
	{
		// The parent is set before localPosition so that the position is taken relative to it;
		// with no parent it is the world position.
		Transform t = new GameObject (name).transform;
		t.parent = parent;
		t.localPosition = position;
		return t;
	}

	static Animation Clips (Transform o, params string[] names)
	{
		// The object gets an Animation holding each named clip, so the code under test can find
		// the clips by name.
		Animation a = o.gameObject.AddComponent<Animation> ();
		foreach (string name in names)
			a.AddClip (name, 2);
		return a;
	}

	// The guide: MCT, a head (PLAYER011, MorpherTargets with its voice clips and slider rigs) and a
	// body (PLAYER012).
	static Transform Guide (Cut c)
	{
		Transform guide = Point ("Magolo", Vector3.zero);
		guide.gameObject.AddComponent<MCT> ();
		c.head = Point ("Head", Vector3.zero, guide);
		Transform body = Point ("Body", Vector3.zero, guide);
		Clips (c.head, "Hola", "Ayuda", "Recuerden", "n2s2mdl1magolo_head", "n2s2mdl3magolo_head");
		Clips (body, "Hola", "Ayuda", "Recuerden", "n2s2mdl1magolo_body", "n2s2mdl3magolo_body");
		c.head.gameObject.AddComponent<PLAYER011> ();
		body.gameObject.AddComponent<PLAYER012> ();
		c.morph = c.head.gameObject.AddComponent<MorpherTargets> ();
		c.morph.skinnedMesh = c.face = c.head.gameObject.AddComponent<SkinnedMeshRenderer> ();
		// Four 0.5-second voice clips, each with a slider rig whose Mouth child sits 40 units up;
		// the tests expect the face weight to reach 40 while the guide talks.
		c.morph.aclips = new AudioClip[4];
		c.morph.sliders = new Transform[4];
		for (int i = 0; i < 4; i++) {
			c.morph.aclips [i] = new AudioClip ("n2s2mdl" + i, 0.5f);
			c.morph.sliders [i] = Point ("Sliders " + i, Vector3.zero, guide);
			Clips (c.morph.sliders [i], "sliders");
			Point ("Mouth", new Vector3 (0, 40, 0), c.morph.sliders [i]);
		}
		// The guide starts hidden; the cutscenes show it, and Restored checks that it is hidden
		// again afterwards.
		guide.gameObject.SetActive (false);
		return guide;
	}

	// A townsperson for Matinees: NPC with its clips, its face and four lipsync bones.
	static Transform Npc (string name)
	{
		Transform o = Point (name, Vector3.zero);
		Clips (o, "loop01", "loop02", "saludo", "despedida");
		NPC npc = o.gameObject.AddComponent<NPC> ();
		npc.caraMesh = Point ("Cara", Vector3.zero, o);
		// A face renderer with its own material, whose mainTextureOffset the lipsync test reads.
		npc.caraMesh.gameObject.AddComponent<MeshRenderer> ().material = new Material (Shader.Find ("Diffuse"));
		npc.caraLipsync = new Transform[4];
		for (int i = 0; i < 4; i++)
			Clips (npc.caraLipsync [i] = Point ("Lipsync " + i, new Vector3 (0, 0, -0.5f), o), "lipsync");
		return o;
	}

	// A townsperson driven by a static class (NPC01 ...), with its Animator.
	static Animator Driver<T> () where T : Component
	{
		GameObject o = new GameObject (typeof(T).Name);
		o.AddComponent<T> ();
		// Scene keeps these Animators in build order, so drivers[4] is NPC05, and drivers[5] and
		// drivers[6] are NPC06 and NPC07.
		return o.AddComponent<Animator> ();
	}

	/// <summary>
	/// The level with the player (yaw 77) and its camera, the guide, two NPCs, the static NPCs
	/// (NPC01 to NPC08, NPC12), ten cameras, the intro and end cards, Residentes with Matinees (its
	/// trigger on the player when situacion is set), and Matinee1 and Matinee2.
	/// </summary>
	static Cut Scene (string level, int situacion = 0, Action<Cut> more = null)
	{
		var c = new Cut ();
		Build.Level (level, () => {
			c.score = Build.Score ();
			c.player = Build.Player (Vector3.zero);
			// Yaw 77 is the value Restored checks by default after a cutscene.
			c.player.transform.eulerAngles = new Vector3 (0, 77, 0);
			// The player's eye camera, 1.6 up and 3 back; tests compare its localPosition before,
			// during and after a task.
			c.eye = Point ("Main Camera", new Vector3 (0, 1.6f, -3), c.player.transform);
			// The tag makes this Camera.main only while the player object is active in the
			// hierarchy.
			c.eye.tag = "MainCamera";
			c.eye.gameObject.AddComponent<Camera> ();
			c.house = Point ("Casa", new Vector3 (20, 0, 20));
			c.guide = Guide (c);
			c.npcs = new[] { Npc ("Campesino"), Npc ("Ninio") };
			c.drivers = new[] { Driver<NPC01> (), Driver<NPC02> (), Driver<NPC03> (), Driver<NPC04> (), Driver<NPC05> (),
				Driver<NPC06> (), Driver<NPC07> (), Driver<NPC08> (), Driver<NPC12> () };
			for (int i = 0; i < 10; i++) {
				// Each cutscene camera starts disabled, with its own begin and end points at x =
				// index, so every shot moves 5 units along z on its own path.
				Camera camera = Point ("Camera " + i, Vector3.zero).gameObject.AddComponent<Camera> ();
				camera.enabled = false;
				c.cams [i] = camera.gameObject.AddComponent<CameraMatinee> ();
				c.cams [i].begin = Point ("Begin", new Vector3 (i, 2, 0));
				c.cams [i].end = Point ("End", new Vector3 (i, 2, 5));
			}
			c.init = Build.Pictures ("Intro");
			c.end = Build.Pictures ("End");
			c.item = new GameObject ("Item");
			c.item.SetActive (false);
			c.residentes = new GameObject ("Residentes");
			// With a situation, the trigger sits at the origin where the player stands, so they
			// overlap from the first frame; without one, it is put 100 units off on each axis and
			// never entered.
			Build.Trigger (c.residentes, situacion > 0 ? Vector3.zero : 100 * Vector3.one);
			c.residentes.AddComponent<Residentes> ().situacion = situacion;
			Matinees m = c.residentes.AddComponent<Matinees> ();
			m.playerCasaReference = c.house;
			m.generarImagenInit = c.init;
			m.generarImagenEnd = c.end;
			m.itemEnabled = c.item;
			m.magolo = c.guide;
			m.npcs = c.npcs;
			m.cameraMatinees = c.cams;
			// Matinee1 and Matinee2 share one object and the same house, guide, cards and cameras,
			// so either can be started with Init on the same level.
			GameObject matinee = new GameObject ("Matinee");
			c.m1 = matinee.AddComponent<Matinee1> ();
			c.m1.playerCasaReference = c.house;
			c.m1.playerMatineeReference = c.guide;
			c.m1.generarImagenInit = c.init;
			c.m1.generarImagenEnd = c.end;
			c.m1.cameraMatinees = c.cams;
			c.m2 = matinee.AddComponent<Matinee2> ();
			c.m2.playerCasaReference = c.house;
			c.m2.playerMatineeReference = c.guide;
			c.m2.generarImagenInit = c.init;
			c.m2.generarImagenEnd = c.end;
			c.m2.cameraMatinees = c.cams;
			// Extras are added last, inside the same build callback, so they exist when the level
			// starts.
			if (more != null)
				more (c);
		});
		// The player walks into Residentes; Matinee1 and Matinee2 start from a paused notice.
		Game.Paused = situacion == 0;
		// These statics outlive a test, so every scene resets them after building: score 0,
		// cutscene index 0, Matinee1 not done, task index 0.
		EventoBombilla.Score = 0;
		Matinees.Index = 0;
		Matinee1.IsDone = false;
		HUDTareas.Index = 0;
		return c;
	}

	static void Until (Cut c, Func<bool> done, float seconds = 60)
	{
		// Watch runs only on checks where done is still false, so the check that ends the wait
		// records nothing; seconds caps the wait, 60 by default.
		Assert.True (Engine.RunUntil (() => {
			if (done ())
				return true;
			c.Watch ();
			return false;
		}, seconds));
	}

	// The card comes up; the player holds C until the cutscene has read it.
	static void Card (Cut c, GenerarImagen card)
	{
		Until (c, () => Build.Shown (card) != null);
		Engine.Hold (KeyCode.C);
		// The 1.2 s count starts once the card is up, and the waits keep watching the shots
		// meanwhile.
		float t = Time.time + 1.2f;
		Until (c, () => Time.time >= t);
		Engine.Release (KeyCode.C);
	}

	static void Near (Vector3 expected, Vector3 actual)
	{
		// Positions match within 0.01 units; the message shows both vectors.
		Assert.True (Vector3.Distance (expected, actual) < 0.01f, expected + " != " + actual);
	}

	static void Restored (Cut c, float yaw = 77)
	{
		// After a cutscene the player must be shown, the guide hidden, the game unpaused and out
		// of the cutscene, the player back at the origin and facing the given yaw to 2 decimals.
		Assert.True (c.player.activeSelf);
		Assert.False (c.guide.gameObject.activeSelf || Game.Paused || Nivel1.IsMatinee);
		Near (Vector3.zero, c.player.transform.position);
		Assert.Equal (yaw, c.player.transform.eulerAngles.y, 2);
	}

	// The face shows the open mouth (x 0.75) while the bone is open and keeps its row (y); a hidden
	// townsperson comes back with Show.
	[Fact]
	public void NpcLipsyncSetsTheMouthOffsetAndShowBringsItBack ()
	{
		NPC npc = null;
		Build.Level (Game.Nivel1, () => npc = Npc ("Campesino").GetComponent<NPC> ());
		Material face = npc.caraMesh.renderer.material;
		// A row offset of 0.5 is set first, to check that lipsync changes only x.
		face.mainTextureOffset = new Vector2 (0, 0.5f);
		npc.SetLipsync (0);
		Engine.Frames (6);
		Assert.Equal (0.75f, face.mainTextureOffset.x);
		Assert.Equal (0.5f, face.mainTextureOffset.y);
		// Moving bone 0 back to the origin closes the mouth, and the offset x returns to 0 within
		// two frames.
		npc.caraLipsync [0].localPosition = Vector3.zero;
		Engine.Frames (2);
		Assert.Equal (0, face.mainTextureOffset.x);
		npc.Hide ();
		Engine.Frame ();
		Assert.False (npc.gameObject.activeSelf);
		npc.Show ();
		Engine.Frame ();
		Assert.True (npc.gameObject.activeSelf);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void ResidentesStartsTheSituationShotsThenTheTaskThenRestoresThePlayer ()
	{
		Cut c = Scene (Game.Nivel1, 1);
		// Kept to check that the eye camera returns here once the situation ends.
		Vector3 eye = c.eye.localPosition;
		Engine.Frame ();
		// One frame in, the player already overlaps Residentes, so the game is paused in a
		// cutscene.
		Assert.True (Game.Paused && Nivel1.IsMatinee);
		Card (c, c.init);
		Assert.Equal (new[] { 0, 1, 2, 3 }, c.shots);
		Assert.False (c.player.activeSelf);
		Assert.True (c.guide.gameObject.activeSelf);
		// During the shots the score HUD is moved off screen, to x over 1000.
		Assert.True (c.score.hud.localPosition.x > 1000);
		// The guide's line lasts its clip and moves its face; "Matinees/..." voice lines are missing.
		Assert.Equal (0.45f, c.cams [0].time, 3);
		Assert.Equal (0, c.cams [1].time);
		Assert.Equal (40, c.weight);
		Until (c, () => !Game.Paused);
		Assert.True (c.player.activeSelf && c.item.activeSelf);
		Assert.False (c.guide.gameObject.activeSelf || c.npcs [0].gameObject.activeSelf || c.cams [3].camera.enabled);
		// During the task the eye sits at (-0.1, 1.2, -0.6) and the player stands at the house,
		// (20, 0, 20).
		Near (new Vector3 (-0.1f, 1.2f, -0.6f), c.eye.localPosition);
		Near (c.house.position, c.player.transform.position);
		// With the score still 0, the task goes on for two more seconds and no end card appears; a
		// score of 9 then brings it.
		Engine.Run (2);
		Assert.False (Game.Paused);
		Assert.Null (Build.Shown (c.end));
		EventoBombilla.Score = 9;
		Card (c, c.end);
		Until (c, () => Matinees.IsDone);
		// The end adds shots on cameras 7 to 9 after the four intro shots.
		Assert.Equal (new[] { 0, 1, 2, 3, 7, 8, 9 }, c.shots);
		Restored (c);
		Near (eye, c.eye.localPosition);
		Assert.False (c.item.activeSelf);
		Assert.Equal (1, HUDTareas.Index);
		Assert.Equal ("despedida", c.npcs [1].animation.clip);
		Assert.True (c.morph.IsDone);
		Assert.Equal (0, c.face.GetBlendShapeWeight (0));
		Engine.Run (2);
		Assert.Equal ("General", Scenes.Music.clip.name);
		Assert.InRange (c.score.hud.localPosition.x, 0, 10);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void SituationWithoutATaskAddsAHundredWithItsEndCardAndTheNextLevelKeepsItsWaiters ()
	{
		Cut c = Scene (Game.Nivel2, 2);
		// Situation 2 has no intro card or task: the end card comes first, and played stays false
		// because no watched frame found the game unpaused.
		Engine.Frame ();
		Card (c, c.end);
		Until (c, () => Matinees.IsDone);
		Assert.False (c.played);
		Assert.Equal (new[] { 0, 1, 2, 3, 4, 5 }, c.shots);
		Assert.All (c.cams, m => Assert.False (m.camera.enabled, m.name));
		Assert.Equal (2, Matinees.Index);
		Assert.Equal (2, HUDTareas.Index);
		Restored (c);
		Engine.Run (2);
		// Without a task, finishing the situation still adds 100 to Game.Score once two seconds
		// have run.
		Assert.Equal (100, Game.Score);
		// The next level's waiter for the cutscene of the same index stays until its own cutscene.
		EsperaMatinees waiter = null;
		Engine.Load (Game.Nivel3, () => {
			Scenes.Common ();
			Build.PauseMenu ();
			waiter = new GameObject ("Espera 2").AddComponent<EsperaMatinees> ();
			waiter.indexMatinee = 2;
		});
		Engine.Frames (2);
		// A destroyed object compares equal to null, so this checks that the waiter for index 2
		// was not destroyed.
		Assert.True (waiter != null);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void OpacityShotsLeaveNoCameraOnForTheTaskOrAfterTheSituation ()
	{
		string[] levels = { Game.Nivel2, Game.Nivel3, Game.Nivel4, Game.Nivel5 };
		// Each level is run with the situation number at the same index, and every pass builds a
		// new scene.
		int[] situations = { 1, 1, 2, 2 };
		for (int i = 0; i < levels.Length; i++) {
			Cut c = Scene (levels [i], situations [i]);
			Engine.Frame ();
			Card (c, c.init);
			Until (c, () => !Game.Paused);
			Assert.All (c.cams, m => Assert.False (m.camera.enabled, levels [i] + ": " + m.name));
			// A score of 25 is enough to bring the end card.
			EventoBombilla.Score = 25;
			Card (c, c.end);
			Until (c, () => Matinees.IsDone);
			Assert.All (c.cams, m => Assert.False (m.camera.enabled, levels [i] + ": " + m.name));
			Assert.Empty (Engine.Errors);
		}
	}

	[Fact]
	public void PathsLimitCarsAndObjectsFollowTheCutscene ()
	{
		Caminos caminos = null;
		Autos autos = null;
		GameObject limit = null, first = null, second = null;
		Transform waiting = null;
		Cut c = Scene (Game.Nivel3, 1, s => {
			caminos = s.residentes.AddComponent<Caminos> ();
			caminos.caminoEntradaSituacion = Point ("Entrada", Vector3.zero);
			caminos.caminoSalidaSituacion = Point ("Salida", Vector3.zero);
			// The exit path starts hidden and is expected to be shown once the situation ends.
			caminos.caminoSalidaSituacion.gameObject.SetActive (false);
			caminos.otherObjects = Point ("Otros", Vector3.zero);
			ArrowDirection arrow = s.residentes.AddComponent<ArrowDirection> ();
			arrow.arrow = Point ("Flecha", Vector3.zero);
			arrow.arrow.gameObject.AddComponent<MeshRenderer> ().enabled = false;
			s.residentes.AddComponent<LimiteSituacion> ().limite = limit = new GameObject ("Limite");
			limit.SetActive (false);
			first = new GameObject ("Espera 1");
			first.AddComponent<EsperaMatinees> ();
			second = new GameObject ("Espera 2");
			second.AddComponent<EsperaMatinees> ().indexMatinee = 2;
			// Two hidden children that must stay hidden through the task and all be shown after
			// the cutscene.
			waiting = new GameObject ("Activar").AddComponent<ActivarObjecto> ().transform;
			for (int i = 0; i < 2; i++)
				Point ("Objeto", Vector3.zero, waiting).gameObject.SetActive (false);
			autos = new GameObject ("Autos").AddComponent<Autos> ();
			autos.tr = new[] { Point ("Bloqueo", Vector3.zero) };
			autos.miAuto = Point ("Auto", Vector3.one);
			autos.miAuto.gameObject.SetActive (false);
			autos.begin = Point ("Inicio", new Vector3 (0, 0, -50));
			autos.ending = Point ("Fin", new Vector3 (0, 0, 50));
		});
		Engine.Frame ();
		// After one frame the player is in Residentes, and the situation's limit is switched on.
		Assert.True (limit.activeSelf);
		Engine.Frame ();
		// On the next frame the waiter with the default index is destroyed, while the one set to
		// index 2 is kept.
		Assert.True (first == null && second != null);
		Until (c, () => c.guide.gameObject.activeSelf);
		// By the time the guide shows, the entry path and the other objects have been destroyed.
		Assert.True (caminos.caminoEntradaSituacion == null && caminos.otherObjects == null);
		Until (c, () => autos.miAuto.gameObject.activeSelf);
		// The car starts at its begin point and its blocking point is destroyed; within 12 s the
		// car reaches the end point and is hidden again.
		Near (autos.begin.localPosition, autos.miAuto.localPosition);
		Assert.True (autos.tr [0] == null);
		Until (c, () => !autos.miAuto.gameObject.activeSelf, 12);
		Near (autos.ending.localPosition, autos.miAuto.localPosition);
		Card (c, c.init);
		Until (c, () => !Game.Paused);
		Assert.False (waiting.GetChild (0).gameObject.activeSelf);
		EventoBombilla.Score = 25;
		Card (c, c.end);
		Until (c, () => Matinees.IsDone);
		Engine.Frame ();
		Assert.True (caminos.caminoSalidaSituacion.gameObject.activeSelf);
		Assert.True (caminos.GetComponent<ArrowDirection> ().arrow.renderer.enabled);
		Assert.False (limit.activeSelf);
		foreach (Transform t in waiting)
			Assert.True (t.gameObject.activeSelf);
		Assert.True (second != null);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void Matinee1PlaysLevel1ShotsAndTaskThenClearsTheLevelsCutscene ()
	{
		Cut c = Scene (Game.Nivel1);
		// Situation 0 puts Residentes out of reach, so the level's cutscene flags are set by hand
		// before Init.
		Nivel1.IsMatinee = true;
		Nivel1.Matinee = 1;
		Engine.Frame ();
		// A score left by an earlier task does not end this one.
		EventoBombilla.Score = 9;
		c.m1.Init ();
		Card (c, c.init);
		Assert.Equal (new[] { 0, 1, 2, 3 }, c.shots);
		// The guide's 0.5 s voice line between a 0.5 s fade-in and fade-out.
		Assert.InRange (c.onFor [0], 0.95f, 1.1f);
		Assert.Equal ("Ayuda", c.head.animation.clip);
		// NPC05's saludo flag stays off during the shots.
		Assert.False (c.drivers [4].GetBool ("saludo"));
		Assert.False (c.player.activeSelf);
		Until (c, () => !Game.Paused);
		Assert.True (c.player.activeSelf);
		Assert.False (c.cams [3].camera.enabled);
		Engine.Run (2);
		Assert.Null (Build.Shown (c.end));
		EventoBombilla.Score = 9;
		Card (c, c.end);
		Until (c, () => Matinee1.IsDone);
		// Matinee1's end adds shots on cameras 4 and 5.
		Assert.Equal (new[] { 0, 1, 2, 3, 4, 5 }, c.shots);
		Restored (c);
		// Ending clears Nivel1.Matinee back to 0.
		Assert.Equal (0, Nivel1.Matinee);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void Matinee2TurnsNPC06AndNPC07AndShowsTheSituation2CountersForTheTask ()
	{
		HUDSituacion2 panel = null;
		Cut c = Scene (Game.Nivel1, 0, s => {
			panel = Build.Panel<HUDSituacion2> ();
			// The counters panel starts off screen at x -1280, and the player is turned to yaw 33
			// so the test can check it is restored.
			panel.hud.localPosition = new Vector3 (-1280, 0, 0);
			s.player.transform.eulerAngles = new Vector3 (0, 33, 0);
		});
		HUDSituacion2.Hide ();
		Engine.Frame ();
		EventoBombilla.Score = 9;
		c.m2.Init ();
		Card (c, c.init);
		Assert.Equal (new[] { 0, 1, 2, 3 }, c.shots);
		Assert.Equal (359, c.drivers [5].transform.eulerAngles.y, 2);
		Assert.Equal (359, c.drivers [6].transform.eulerAngles.y, 2);
		Assert.True (c.drivers [5].GetBool ("loop01"));
		Assert.False (c.drivers [6].GetBool ("saludo"));
		Assert.True (panel.hud.localPosition.x < -1000);
		Until (c, () => !Game.Paused);
		Engine.Run (2);
		// Two seconds into the task the panel has slid in to x between -10 and 0.
		Assert.InRange (panel.hud.localPosition.x, -10, 0);
		Assert.Null (Build.Shown (c.end));
		EventoBombilla.Score = 9;
		Card (c, c.end);
		// Matinee2's end is also awaited on Matinee1.IsDone, which Scene cleared.
		Until (c, () => Matinee1.IsDone);
		// Matinee2's end adds shots on cameras 4 to 6.
		Assert.Equal (new[] { 0, 1, 2, 3, 4, 5, 6 }, c.shots);
		// The player's turn comes back from the backup, which now holds it.
		Restored (c, 33);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void EachLevelsTaskStartsWithNoCutsceneCameraOnAndNPC05sFlagReset ()
	{
		string[] levels = { Game.Nivel2, Game.Nivel5, Game.Nivel3, Game.Nivel4 };
		for (int i = 0; i < levels.Length; i++) {
			Cut c = Scene (levels [i]);
			Engine.Frame ();
			// The first two levels run Matinee1 and the last two run Matinee2.
			if (i < 2)
				c.m1.Init ();
			else
				c.m2.Init ();
			Card (c, c.init);
			Until (c, () => !Game.Paused);
			Assert.All (c.cams, m => Assert.False (m.camera.enabled, levels [i] + ": " + m.name));
			// drivers[4] is NPC05, whose SiMagolo flag must be off when the task starts.
			Assert.False (c.drivers [4].GetBool ("SiMagolo"), levels [i]);
			Assert.Equal (40, c.weight);
			Assert.Empty (Engine.Errors);
		}
	}

	[Fact]
	public void CameraMatineeMovesFromBeginToEndOverItsTimeUntilStop ()
	{
		CameraMatinee m = null;
		Build.Level (Game.Nivel1, () => {
			// Placed at (0, 5, 0) so that the snap to begin on Play can be seen.
			m = Point ("Camera", new Vector3 (0, 5, 0)).gameObject.AddComponent<CameraMatinee> ();
			m.begin = Point ("Begin", Vector3.zero);
			m.end = Point ("End", new Vector3 (10, 0, 0));
			m.end.eulerAngles = new Vector3 (0, 90, 0);
			m.time = 2;
		});
		Engine.Frame ();
		m.Play ();
		Near (Vector3.zero, m.transform.position);
		// After one second of a two-second move, half of 10 in x gives (5, 0, 0), and half of 90
		// degrees gives yaw 45.
		Engine.Run (1);
		Near (new Vector3 (5, 0, 0), m.transform.position);
		Assert.Equal (45, m.transform.eulerAngles.y, 1);
		// At 2.5 s, past its time, the camera rests at the end instead of going further.
		Engine.Run (1.5f);
		Near (new Vector3 (10, 0, 0), m.transform.position);
		Assert.Equal (90, m.transform.eulerAngles.y, 1);
		m.Stop ();
		// After Stop the camera no longer drives the transform, so the moved position stays put.
		m.transform.position = Vector3.zero;
		Engine.Frame ();
		Near (Vector3.zero, m.transform.position);
		Assert.Empty (Engine.Errors);
	}
}
