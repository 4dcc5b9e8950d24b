/*
 * Builds HUD panels in a level and checks that numbers count up, panels slide to rest positions
 * and images fade. Positions are local x values: 0 is open, ±200 or -215 is half-open, and ±1280
 * is hidden off screen. Most panels have a static Show, where false half-opens and true opens, a
 * static Hide, and an onClic that switches between open and half-open and, while hidden, only
 * turns the button. RestsAt gives each slide two seconds to finish before checking, and Shown and
 * Hidden check the panel's images.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using EllaTia;
using Xunit;

// The HUD: score, task list, water and food, litter, the counters and the situation banners.
public class HudTests
{
	// Runs two seconds and asserts where the panel rests.
	static void RestsAt (float x, params Component[] panels)
	{
		// Two seconds is taken as long enough for any slide to stop; the ±1 margin allows for
		// easing that does not land exactly.
		Engine.Run (2);
		foreach (Component panel in panels)
			Assert.InRange (panel.transform.localPosition.x, x - 1, x + 1);
	}

	static bool Shown (Image[] images)
	{
		// Shown needs full opacity, so an image still fading in fails.
		return images.All (i => i.enabled && i.color.a == 1);
	}

	static bool Hidden (Image[] images)
	{
		// Hidden checks only that the image is disabled, not its alpha.
		return images.All (i => !i.enabled);
	}

	[Fact]
	public void ScoreCountsUpASecondAfterAddAndSlidesInAndOut ()
	{
		HUDPuntaje score = null;
		Build.Level (Game.Nivel1, () => score = Build.Score ());
		Engine.Frame ();
		HUDPuntaje.Add (100);
		// At 0.9 s after Add the score is still 0, and it reaches 100 by 1.9 s: the count starts
		// after a one-second delay.
		Engine.Run (0.9f);
		Assert.Equal (0, Game.Score);
		Engine.Run (1);
		Assert.Equal (100, Game.Score);
		// Skip(1) passes over the first image; the other six each give the last character of their
		// sprite name.
		Assert.Equal ("000100", string.Concat (score.images.Skip (1).Select (i => i.sprite.name.Last ())));
		HUDPuntaje.Add (100);
		Engine.Run (2);
		Assert.Equal (200, Game.Score);
		Assert.Equal ("000200", string.Concat (score.images.Skip (1).Select (i => i.sprite.name.Last ())));
		// Adds in the same frame and half a second later, while the first count waits or runs:
		// each amount counts.
		HUDPuntaje.Add (50);
		HUDPuntaje.Add (5);
		Engine.Run (0.5f);
		HUDPuntaje.Add (10);
		Engine.Run (2.5f);
		Assert.Equal (265, Game.Score);
		Assert.Equal ("000265", string.Concat (score.images.Skip (1).Select (i => i.sprite.name.Last ())));

		HUDPuntaje.Show ();
		RestsAt (0, score);
		Assert.True (Shown (score.images));
		HUDPuntaje.Hide ();
		// The score hides by sliding right to 1280, with its images disabled.
		RestsAt (1280, score);
		Assert.True (Hidden (score.images));
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void TasksMarkTheFinishedMatineeHoldDuringAMatineeAndToggleOnClick ()
	{
		HUDTareas tareas = null;
		Build.Level (Game.Nivel1, () => {
			tareas = Build.Panel<HUDTareas> ();
			tareas.spriteRealizado = new Sprite { name = "Realizado" };
		});
		// Show(false) half-opens the panel to -200.
		HUDTareas.Show (false);
		HUDTareas.Index = 2;
		// The panel clears the IsDone flag and marks image 2, the current Index, with
		// spriteRealizado.
		Matinees.IsDone = true;
		RestsAt (-200, tareas);
		Assert.False (Matinees.IsDone);
		Assert.Equal (tareas.spriteRealizado, tareas.images [2].sprite);
		// Index -1 marks nothing.
		HUDTareas.Index = -1;
		Matinees.IsDone = true;
		Engine.Frame ();
		Assert.False (Matinees.IsDone);
		// With Index -1 the flag is still cleared, but the count of marked images stays at one.
		Assert.Equal (1, tareas.images.Count (i => i.sprite == tareas.spriteRealizado));

		// A matinee holds the panel where it is.
		Nivel1.IsMatinee = true;
		// While a matinee runs, Show(true) does not move the panel.
		HUDTareas.Show (true);
		RestsAt (-200, tareas);
		Nivel1.IsMatinee = false;

		// After the matinee the first click leaves the panel half-open, the second opens it, and
		// the third half-closes it and hides its images.
		tareas.onClic ();
		RestsAt (-200, tareas);
		tareas.onClic ();
		RestsAt (0, tareas);
		Assert.True (Shown (tareas.images));
		tareas.onClic ();
		RestsAt (-200, tareas);
		Assert.True (Hidden (tareas.images));
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void WaterAndFoodColourTheirSlotsAndTheWarningsShowUntilWaterIsTaken ()
	{
		HUDPanel panel = null;
		Image agua = null, comida = null;
		PresionaC evento = null;
		Build.Level (Game.Nivel1, () => {
			// Eleven images; AddH2O(2) colours image 2 and AddFood(2) colours image 7.
			panel = Build.Panel<HUDPanel> (11);
			agua = Build.Image ("Agua warning");
			agua.gameObject.AddComponent<WarningEvents> ().tipo = PuntoAzulEvents.Tipo.Agua;
			comida = Build.Image ("Comida warning");
			comida.gameObject.AddComponent<WarningEvents> ().tipo = PuntoAzulEvents.Tipo.Comida;
			evento = new GameObject ("Evento.H2O").AddComponent<PresionaC> ();
			evento.transform.parent = new GameObject ("Agua").transform;
			evento.gameObject.AddComponent<BoxCollider> ().isTrigger = true;
			evento.generarImagen = Build.Pictures ("Hidratado");
			evento.hudPanel = panel;
		});
		// The panel fades out from the start.
		Engine.Run (2);
		Assert.True (Hidden (panel.images));
		HUDPanel.Show ();
		Engine.Run (2);
		Assert.True (Shown (panel.images));
		Assert.True (agua.enabled && comida.enabled);
		// The warnings show together with the panel; alpha 0.95 or more counts as fully faded in.
		Assert.InRange (agua.color.a, 0.95f, 1);

		panel.AddH2O (2);
		panel.AddFood (2);
		// Water slots turn (0.235, 0.588, 1) and food slots turn (1, 0.5, 0.5); removing sets them
		// back to white.
		Assert.Equal (new Color (0.235f, 0.588f, 1f, 1), panel.images [2].color);
		Assert.Equal (new Color (1f, 0.5f, 0.5f, 1), panel.images [7].color);
		panel.RemoveH2O (2);
		panel.RemoveFood (2);
		Assert.All (panel.images, i => Assert.Equal (Color.white, i.color));
		// Slot 0 of each is never coloured.
		panel.AddH2O (0);
		panel.AddFood (0);
		Assert.All (panel.images, i => Assert.Equal (Color.white, i.color));

		// A water event hides the panel, and on C shows it again with the first water taken.
		evento.Show ();
		// The water event fades the water warning out and hides the panel within 1.5 s.
		Engine.Run (1.5f);
		Assert.InRange (agua.color.a, 0, 0.01f);
		Assert.True (Hidden (panel.images));
		Engine.Hold (KeyCode.C);
		Engine.Run (3);
		// After three seconds with C held, GetH2O returns 2 and image 1 has the water colour; the
		// water warning is off and the food warning stays on.
		Assert.Equal (2, PresionaC.GetH2O ());
		Assert.Equal (new Color (0.235f, 0.588f, 1f, 1), panel.images [1].color);
		Assert.True (Shown (panel.images));
		Assert.False (agua.enabled);
		Assert.True (comida.enabled);

		HUDPanel.Hide ();
		Engine.Run (2);
		Assert.True (Hidden (panel.images));
		// Hide also fades the remaining food warning to alpha 0.
		Assert.InRange (comida.color.a, 0, 0.01f);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void LitterMarksTheNextImageAndSlidesOpenOrHalfOpen ()
	{
		HUDBasuras basuras = null;
		Build.Level (Game.Nivel1, () => {
			// Three images; three calls to Add mark images 1 and 2, while image 0 keeps no sprite.
			basuras = Build.Panel<HUDBasuras> (3);
			basuras.basuraOK = new Sprite { name = "OK" };
			// The scene holds the button turned half a turn: it stays so until clicked.
			basuras.button.transform.localEulerAngles = new Vector3 (0, 0, 180);
		});
		HUDBasuras.Show (false);
		for (int i = 0; i < 3; i++) {
			HUDBasuras.Add ();
			Engine.Frame ();
		}
		Assert.Equal (new Sprite[] { null, basuras.basuraOK, basuras.basuraOK }, basuras.images.Select (i => i.sprite));
		RestsAt (200, basuras);
		// The cosine of the z angle is -1 at half a turn however the angle is reported, so the
		// button is still turned after Show(false). After the click below it is 1, the button
		// turned back.
		Assert.Equal (-1, Math.Cos (basuras.button.transform.localEulerAngles.z * Math.PI / 180), 3);
		basuras.onClic ();
		RestsAt (0, basuras);
		Assert.True (Shown (basuras.images));
		Assert.Equal (1, Math.Cos (basuras.button.transform.localEulerAngles.z * Math.PI / 180), 3);
		HUDBasuras.Show (false);
		RestsAt (200, basuras);
		Assert.True (Hidden (basuras.images));
		// From half-open, Hide moves the litter panel right to 1280.
		HUDBasuras.Hide ();
		RestsAt (1280, basuras);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void CountersMarkItemsInOrderAndMoveBetweenOpenHalfOpenAndHidden ()
	{
		HUDBombillos bombillos = null;
		HUDBolsas bolsas = null;
		Build.Level (Game.Nivel1, () => {
			bombillos = Build.Panel<HUDBombillos> (2);
			bolsas = Build.Panel<HUDBolsas> (2);
		});
		Engine.Frame ();
		HUDBombillos.SetItem ();
		HUDBolsas.SetItem ();
		Engine.Frame ();
		// One frame after the first SetItem, only the first of the three items is on.
		Assert.Equal (new[] { true, false, false }, bombillos.items.Select (i => i.enabled));
		Assert.Equal (new[] { true, false, false }, bolsas.items.Select (i => i.enabled));
		for (int i = 0; i < 3; i++) {
			HUDBombillos.SetItem ();
			HUDBolsas.SetItem ();
		}
		// Four calls in all, but GetItems reports 3, the number of items.
		Assert.Equal (3, HUDBombillos.GetItems ());
		Assert.Equal (3, HUDBolsas.GetItems ());
		Engine.Frame ();
		Assert.True (bombillos.items.Concat (bolsas.items).All (i => i.enabled));

		// The counters half-open at -215 and hide to the left at -1280.
		HUDBombillos.Show (false);
		HUDBolsas.Show (false);
		RestsAt (-215, bombillos, bolsas);
		Assert.True (Shown (bombillos.images) && Shown (bolsas.images));
		bombillos.onClic ();
		bolsas.onClic ();
		RestsAt (0, bombillos, bolsas);
		HUDBombillos.Hide ();
		HUDBolsas.Hide ();
		RestsAt (-1280, bombillos, bolsas);
		Assert.True (Hidden (bombillos.images) && Hidden (bolsas.images));
		// A click while hidden only turns the button.
		bombillos.onClic ();
		bolsas.onClic ();
		RestsAt (-1280, bombillos, bolsas);
		HUDBombillos.Show (true);
		HUDBolsas.Show (true);
		RestsAt (0, bombillos, bolsas);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void SituationBannersMoveBetweenOpenHalfOpenAndHidden ()
	{
		HUDSituacion1 uno = null;
		HUDSituacion2 dos = null;
		Build.Level (Game.Nivel1, () => {
			uno = Build.Panel<HUDSituacion1> ();
			dos = Build.Panel<HUDSituacion2> ();
		});
		HUDSituacion1.Show (false);
		HUDSituacion2.Show (false);
		// The situation banners half-open at -200 and hide at -1280, like the counters.
		RestsAt (-200, uno, dos);
		uno.onClic ();
		dos.onClic ();
		RestsAt (0, uno, dos);
		uno.onClic ();
		dos.onClic ();
		RestsAt (-200, uno, dos);
		HUDSituacion1.Hide ();
		HUDSituacion2.Hide ();
		RestsAt (-1280, uno, dos);
		uno.onClic ();
		dos.onClic ();
		RestsAt (-1280, uno, dos);
		HUDSituacion1.Show (true);
		HUDSituacion2.Show (true);
		RestsAt (0, uno, dos);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void HudHideHidesScoreTasksLitterAndWater ()
	{
		// Build.Hud builds every HUD part, which is then reached through the Build.Hud properties.
		Build.Level (Game.Nivel1, Build.Hud);
		HUDPuntaje score = Build.HudScore;
		HUDTareas tareas = Build.HudTasks;
		HUDBasuras basuras = Build.HudLitter;
		HUDPanel panel = Build.HudWater;
		// Cleared so the tasks panel has no finished matinee to mark.
		Matinees.IsDone = false;
		// The two seconds let the water panel finish its fade-out from the start of the level
		// before everything is shown.
		Engine.Run (2);
		HUDPuntaje.Show ();
		HUDTareas.Show (true);
		HUDBasuras.Show (true);
		HUDPanel.Show ();
		RestsAt (0, score, tareas, basuras);
		Assert.True (new[] { score.images, tareas.images, basuras.images, panel.images }.All (Shown));
		// HUD.Hide moves score and litter right to 1280 and tasks left to -1280, and the water
		// panel's images are hidden too.
		HUD.Hide ();
		RestsAt (1280, score, basuras);
		RestsAt (-1280, tareas);
		Assert.True (new[] { score.images, tareas.images, basuras.images, panel.images }.All (Hidden));
		Assert.Empty (Engine.Errors);
	}
}
