/*
 * Tests task events and the picture sequences they show. Level<T> builds a level with the score
 * panel, eight counter panels, the player at x 10 and a task trigger at the origin that has its
 * own picture sequence; it then unpauses, starts a cutscene and zeroes EventoBombilla.Score. Play
 * walks the player in, waits for the pictures, clicks them and holds C until Score reaches 1, the
 * sign the task was counted. Ticked then reads the eight counters to show which one the task
 * advanced. Other tests cover picture sequences alone, dripping water, tree planting, herds and
 * call points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using EllaTia;
using Xunit;

// Task events (the player walks into a task during a cutscene) and the picture sequences they show.
public class TaskEventTests
{
	/// <summary>
	/// Set by each Level build and moved by Walk.
	/// </summary>
	static GameObject player;

	/// <summary>
	/// The level with the score panel and the eight counter panels; a task T named name with its
	/// picture sequence, a trigger at the origin; the player away from it. Unpaused, in a cutscene.
	/// </summary>
	static T Level<T> (string level, string name, Action<T> more = null) where T : MonoBehaviour
	{
		T task = null;
		Build.Level (level, () => {
			Build.Score ();
			Build.Panel<HUDBombillos> (0);
			Build.Panel<HUDElectricidad> (0);
			Build.Panel<HUDGrifos> (0);
			Build.Panel<HUDReciclaje> (0);
			Build.Panel<HUDBolsas> (0);
			Build.Panel<HUDBotellas> (0);
			Build.Panel<HUDDesperdicios> (0);
			Build.Panel<HUDLatas> (0);
			player = Build.Player (new Vector3 (10, 0, 0));
			task = Build.Trigger<T> (name, 0);
			((dynamic)task).generarImagen = Build.Pictures (name);
			if (more != null)
				more (task);
		});
		Game.Paused = false;
		Nivel1.IsMatinee = true;
		// Score is static and counts completed tasks; Play and the tests wait for it to reach 1.
		EventoBombilla.Score = 0;
		return task;
	}

	// Indices of the ticked counters, in the order Level builds them.
	static int[] Ticked ()
	{
		int[] n = { HUDBombillos.GetItems (), HUDElectricidad.GetItems (), HUDGrifos.GetItems (), HUDReciclaje.GetItems (),
			HUDBolsas.GetItems (), HUDBotellas.GetItems (), HUDDesperdicios.GetItems (), HUDLatas.GetItems () };
		// Indices follow the build order in Level: 0 bulbs, 2 taps, 3 recycling, 7 cans, so a tap
		// task gives {2}.
		return Enumerable.Range (0, n.Length).Where (i => n [i] > 0).ToArray ();
	}

	static void Walk (float x)
	{
		player.transform.position = new Vector3 (x, 0, 0);
		Engine.Frame ();
	}

	// The player walks in, clicks the shown picture and holds C until the task is counted.
	static void Play (GenerarImagen pictures)
	{
		Walk (0);
		// The picture sequence has to appear within one second of entering the task.
		Assert.True (Engine.RunUntil (() => Build.Shown (pictures) != null, 1));
		Build.Click (pictures);
		Engine.Hold (KeyCode.C);
		Assert.True (Engine.RunUntil (() => EventoBombilla.Score == 1, 10));
	}

	// A shape with a box collider.
	static Renderer Solid (string name, Vector3 position)
	{
		Renderer r = Build.Shape (name, position);
		r.gameObject.AddComponent<BoxCollider> ();
		return r;
	}

	// The drop template: renderer, collider and gravity off.
	static GameObject Drop ()
	{
		// The drop template sits far below the scene with its renderer, collider and gravity off;
		// the test below shows copies with all three on.
		Renderer drop = Solid ("Gota", new Vector3 (0, -50, 0));
		drop.enabled = false;
		drop.collider.enabled = false;
		drop.gameObject.AddComponent<Rigidbody> ().useGravity = false;
		return drop.gameObject;
	}

	[Fact]
	public void TaskEventShowsItsPicturesAndAfterTheClickRunsItsRewards ()
	{
		Light light = null;
		Renderer dark = null, item = null;
		GameObject junk = null;
		Felicitaciones well = null;
		EventoBombilla task = Level<EventoBombilla> (Game.Nivel1, "Grifo cocina", t => {
			light = t.bombillo = new GameObject ("Luz").AddComponent<Light> ();
			// The darkened item and the placed item sit high above, out of the player's way.
			t.gameObject.AddComponent<FadeBlack> ().item = (dark = Solid ("Mancha", Vector3.up * 50)).transform;
			(well = t.gameObject.AddComponent<Felicitaciones> ()).generarImagen = Build.Pictures ("Bien");
			t.gameObject.AddComponent<Puntuacion> ().generarImagen = Build.Pictures ("100");
			t.gameObject.AddComponent<PonerItem> ().item = (item = Solid ("Planta", Vector3.up * 60)).transform;
			t.gameObject.AddComponent<EliminarObj> ().obj = junk = new GameObject ("Basura");
			t.gameObject.AddComponent<GeneradorAgua> ().gota = Drop ();
		});
		Engine.Frame ();
		// The placed item starts hidden with its collider off and is only shown once the task is
		// done.
		Assert.False (item.enabled || item.collider.enabled);
		Walk (0);
		Assert.True (Game.Paused);
		Assert.False (task.collider.enabled);
		Assert.True (Engine.RunUntil (() => Build.Shown (task.generarImagen) != null, 1));
		Build.Click (task.generarImagen);
		// The light dims and the item darkens; the congratulations wait for C.
		Engine.Run (4);
		// After four seconds the light is close to 0, the item has gone dark, and the
		// congratulations wait with Score still 0.
		Assert.True (light.intensity < 0.01f && dark.material.color.r < 0.01f);
		Assert.NotNull (Build.Shown (well.generarImagen));
		Assert.Equal (0, EventoBombilla.Score);
		Engine.Hold (KeyCode.C);
		Assert.True (Engine.RunUntil (() => EventoBombilla.Score == 1, 1));
		// The water stops: no drop is made after this.
		var drops = task.transform.Cast<Transform> ().ToList ();
		Engine.Run (0.9f);
		Assert.Empty (task.transform.Cast<Transform> ().Except (drops));
		// The task object is destroyed and the score pictures have added 100.
		Assert.True (Engine.RunUntil (() => task == null && Game.Score == 100, 2));
		// Only the tap counter (index 2) is ticked for "Grifo cocina".
		Assert.Equal (new[] { 2 }, Ticked ());
		Assert.True (item.enabled && item.collider.enabled);
		Assert.True (junk == null);
		Assert.False (Game.Paused);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void TaskEventIgnoresThePlayerOutsideACutsceneOrWhilePaused ()
	{
		EventoBombilla task = Level<EventoBombilla> (Game.Nivel1, "Bombilla");
		// First outside a cutscene, then while paused, the player walks in and out; neither may
		// show the pictures.
		Nivel1.IsMatinee = false;
		Walk (0);
		Walk (10);
		Nivel1.IsMatinee = true;
		Game.Paused = true;
		Walk (0);
		Walk (10);
		Engine.Frames (2);
		Assert.Null (Build.Shown (task.generarImagen));
		Game.Paused = false;
		Walk (0);
		Assert.True (Engine.RunUntil (() => Build.Shown (task.generarImagen) != null, 1));
	}

	// Each task's gate and name table on its level; "Cerca1" and "Cerca2" tell the two fences apart.
	[Theory]
	[InlineData ("Bombilla", "[6] nivel 3", "Cerca1", true, 1)]
	[InlineData ("Bombilla", "[6] nivel 3", "Cerca2", true, 3)]
	[InlineData ("Cerca", "[6] nivel 3", "Cerca2", true, 3)]
	[InlineData ("Fuego", "[6] nivel 3", "Fuego", false, 7)]
	[InlineData ("Reciclaje", "[4] nivel 1", "Reciclaje", false, 3)]
	public void TaskTicksTheCounterItsLevelAndNameSelect (string kind, string level, string name, bool matinee, int counter)
	{
		Transform fence = null;
		MonoBehaviour task;
		if (kind == "Cerca")
			task = Level<EventoCerca> (level, name, t => (fence = t.cercaViva = new GameObject ("Cerca viva").transform).gameObject.SetActive (false));
		else if (kind == "Fuego")
			task = Level<EventoFuego> (level, name);
		else if (kind == "Reciclaje")
			task = Level<EventoReciclaje> (level, name);
		else
			task = Level<EventoBombilla> (level, name);
		Nivel1.IsMatinee = matinee;
		Play (((dynamic)task).generarImagen);
		Assert.Equal (new[] { counter }, Ticked ());
		Assert.True (fence == null || fence.gameObject.activeSelf);
		Assert.False (Game.Paused);
		// The task object is destroyed within 11 seconds.
		Assert.True (Engine.RunUntil (() => task == null, 11));
		Assert.Empty (Engine.Errors);
	}

	// The cows' picture tapped with the finger kept down: the congratulations wait for it to lift
	// and for a new touch.
	[Fact]
	public void CongratulationsWaitForTheTappingFingerToLiftAndANewTouch ()
	{
		EventoCerca task = Level<EventoCerca> (Game.Nivel3, "Vacas", t => {
			t.cercaViva = new GameObject ("Cerca viva").transform;
			t.gameObject.AddComponent<Felicitaciones> ().generarImagen = Build.Pictures ("Bien");
		});
		Walk (0);
		Assert.True (Engine.RunUntil (() => Build.Shown (task.generarImagen) != null, 1));
		// The finger touches down before the click and stays down for four seconds; lifting it and
		// touching again is what counts the task.
		Touch finger = new Touch (Vector2.zero, TouchPhase.Began);
		Engine.Touches (finger);
		Build.Click (task.generarImagen);
		Engine.Run (4);
		// No touches: the finger lifts, and after 1.5 s the task is still uncounted.
		Engine.Touches ();
		Engine.Run (1.5f);
		Assert.Equal (0, EventoBombilla.Score);
		Engine.Touches (finger);
		Assert.True (Engine.RunUntil (() => EventoBombilla.Score == 1, 1));
		// The cows task on this level ticks the bulbs counter (index 0).
		Assert.Equal (new[] { 0 }, Ticked ());
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void PictureSequenceFadesAndSlidesInAndTheClickClosesItAndUnpauses ()
	{
		GenerarImagen pictures = null;
		Build.Level (Game.Nivel1, () => {
			pictures = Build.Pictures ("Aviso", 2);
			Transform template = pictures.refrence.transform;
			// The template's images start fully clear, so the asserts below can see the fade-in.
			foreach (Transform t in template)
				t.GetComponent<Image> ().color = new Color (1, 1, 1, 0);
			// The sliding image goes under the second image and must end at local (100, 0, 0).
			TranslateImage slide = Build.Image ("Slide", template.GetChild (1)).gameObject.AddComponent<TranslateImage> ();
			slide.canvasController = template.GetComponent<CanvasController> ();
			slide.b = new Vector3 (100, 0, 0);
			// One sprite is added for the slide, so the shown images and the sprite list line up
			// in order.
			pictures.sprites.Add (new Sprite { name = "Slide" });
		});
		pictures.Apply ();
		Engine.Frame ();
		CanvasEvent shown = Build.Shown (pictures);
		Engine.Run (2);
		Image[] images = shown.gameObject.GetComponentsInChildren<Image> ();
		Assert.Equal (pictures.sprites, images.Select (i => i.sprite));
		Assert.True (images [0].color.a > 0.99f && images [1].color.a > 0.99f);
		Assert.True (Vector3.Distance (images [2].transform.localPosition, new Vector3 (100, 0, 0)) < 0.01f);
		Assert.False (shown.IsClicked ());
		Build.Click (pictures);
		Engine.Frame ();
		Assert.True (shown.IsClicked ());
		// After the click the first image shows the sprite named "clicked" and has no Button left.
		Assert.Equal ("clicked", images [0].sprite.name);
		Assert.Null (images [0].GetComponent<Button> ());
		// A second later the sequence fades out and the game goes on; then the copy is gone.
		Engine.Run (1.1f);
		Assert.False (Game.Paused);
		Assert.True (images [0].color.a < 0.9f);
		Engine.Run (1.5f);
		Assert.True (shown == null);
		Assert.Equal (0, pictures.transform.childCount);
		// Only the shown copy is destroyed; the template in refrence is kept for the next time.
		Assert.True (pictures.refrence != null);
		Assert.Empty (Engine.Errors);
	}

	static Transform Tree (SembrarArbol spot)
	{
		var tree = new GameObject ("Arbol");
		// The tag lets the test find the planted copy.
		tree.tag = "Respawn";
		return spot.arbol = Engine.Prefab (tree).transform;
	}

	[Fact]
	public void PlantingPutsTheTreeOnTheGroundAndAfterTheClickScores ()
	{
		SembrarArbol spot = Level<SembrarArbol> (Game.Nivel5, "Arbol 1", s => {
			Tree (s);
			s.gameObject.AddComponent<Puntuacion> ().generarImagen = Build.Pictures ("100");
			Solid ("Suelo", new Vector3 (0, -5, 0)).transform.localScale = new Vector3 (20, 1, 20);
		});
		// CanPlant is static and is set here, since an earlier test may have left it false.
		AreaRestringida.CanPlant = true;
		Play (spot.generarImagen);
		Vector3 planted = GameObject.FindGameObjectWithTag ("Respawn").transform.position;
		// The tree has to land at y -4.65 on the ground below.
		Assert.True (Vector3.Distance (planted, new Vector3 (0, -4.65f, 0)) < 0.001f);
		Assert.True (Engine.RunUntil (() => Game.Score == 100, 3));
		Assert.Equal (new[] { 2 }, Ticked ());
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void NoTreeIsPlantedWhileThePlayerIsInARestrictedArea ()
	{
		SembrarArbol spot = Level<SembrarArbol> (Game.Nivel5, "Arbol", s => {
			Tree (s);
			Build.Trigger (new GameObject ("Prohibido"), Vector3.zero, 6).gameObject.AddComponent<AreaRestringida> ();
		});
		AreaRestringida.CanPlant = true;
		// At x 3 the player is inside the radius 6 restricted area, so CanPlant turns false; at x
		// 0 nothing is shown or planted, and leaving at x 10 sets it back.
		Walk (3);
		Assert.False (AreaRestringida.CanPlant);
		Walk (0);
		Engine.Frames (2);
		Assert.Null (Build.Shown (spot.generarImagen));
		Assert.Null (GameObject.FindGameObjectWithTag ("Respawn"));
		Walk (10);
		Assert.True (AreaRestringida.CanPlant);
	}

	static Transform Herd (string name, bool active)
	{
		var herd = new GameObject (name);
		for (int i = 0; i < 2; i++)
			Solid ("Vaca", Vector3.up * 80).transform.parent = herd.transform;
		herd.SetActive (active);
		return herd.transform;
	}

	[Fact]
	public void TaskOnNivel3FadesTheGoodHerdInAndTheBadOneOutThenHidesIt ()
	{
		Transform good = null, bad = null;
		EventoBombilla task = Level<EventoBombilla> (Game.Nivel3, "Vacas", t => {
			EventoVacas cows = t.gameObject.AddComponent<EventoVacas> ();
			cows.groupoBueno = good = Herd ("Buenas", false);
			cows.groupoMalo = bad = Herd ("Malas", true);
			// A child without a renderer, such as an empty holder.
			new GameObject ("Holder").transform.parent = bad;
		});
		Play (task.generarImagen);
		Renderer[] all = good.gameObject.GetComponentsInChildren<Renderer> ().Concat (bad.gameObject.GetComponentsInChildren<Renderer> ()).ToArray ();
		// Every herd renderer is switched to a transparent shader so its alpha can fade.
		Assert.All (all, r => Assert.Equal ("Transparent/Diffuse", r.material.shader.name));
		Engine.Run (1);
		Assert.All (good.gameObject.GetComponentsInChildren<Renderer> (), r => Assert.Equal (1, r.material.color.a));
		Assert.All (bad.gameObject.GetComponentsInChildren<Renderer> (), r => Assert.Equal (0, r.material.color.a));
		// About five seconds after the task, the good herd stays active and the bad one is
		// deactivated.
		Engine.Run (4.1f);
		Assert.True (good.gameObject.activeSelf);
		Assert.False (bad.gameObject.activeSelf);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void WaterDripsEveryHalfSecondEachDropLastingTwoSecondsUntilStopped ()
	{
		GeneradorAgua water = null;
		Build.Level (Game.Nivel1, () => (water = new GameObject ("Grifo").AddComponent<GeneradorAgua> ()).gota = Drop ());
		// At 1.9 s there are four drops, one made every half second.
		Engine.Run (1.9f);
		Assert.Equal (4, water.transform.childCount);
		Transform first = water.transform.GetChild (0);
		Assert.True (first.renderer.enabled && first.collider.enabled && first.rigidbody.useGravity);
		Engine.Run (0.2f);
		// By 2.1 s the first drop, made at about 0 s, has been destroyed, so each drop lasts about
		// two seconds.
		Assert.True (first == null);
		water.Stop ();
		// 2.5 s after Stop, longer than a drop lasts, every drop is gone.
		Engine.Run (2.5f);
		Assert.Equal (0, water.transform.childCount);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void CallPointIsMarkedDoneOnceThePlayerEnters ()
	{
		EventoLlamada call = null;
		Build.Level (Game.Nivel1, () => {
			player = Build.Player (new Vector3 (10, 0, 0));
			call = Build.Trigger<EventoLlamada> ("Llamada", 0);
		});
		// IsDone is static, so it is cleared before the player walks in.
		EventoLlamada.IsDone = false;
		Game.Paused = false;
		Walk (0);
		Assert.True (EventoLlamada.IsDone);
		Assert.False (call.collider.enabled);
	}
}
