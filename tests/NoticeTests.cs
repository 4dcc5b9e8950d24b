/*
 * Drives level 1 with notice and trigger components, moving the player into and out of trigger
 * zones and asserting on the shared static flags, the paused state, HUD images and the score. Each
 * test builds its objects inside Scene's callback, so they exist when the level is built. Scene
 * then runs one frame and clears the static flags that earlier tests or that frame may have left
 * set. Walk teleports the player and runs one frame so enter and exit fire, and Take adds the wait
 * and the C press that a press-C message needs. Every test ends by asserting that the engine
 * logged no errors.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using EllaTia;
using Xunit;

// Blue-dot notices, pickups, press-C messages, gates, zones and stops: the player walks into them.
public class NoticeTests
{
	/// <summary>
	/// Assigned inside Scene's callback, so every helper that moves the player relies on Scene
	/// having run first.
	/// </summary>
	GameObject player;

	// Level 1 with the player far away, the game running and the notices' shared flags down.
	void Scene (Action more)
	{
		// The player starts at z = -50, away from every trigger the tests place along the x axis
		// at z = 0, so nothing is entered before the first Walk.
		Build.Level (Game.Nivel1, () => {
			player = Build.Player (new Vector3 (0, 0, -50));
			more ();
		});
		// The flags are reset after this first frame, so values that components set while starting
		// cannot reach the assertions.
		Engine.Frame ();
		Game.Paused = false;
		Game.Level = 1;
		// These flags are static and shared by every instance and every test, so each scene clears
		// them itself instead of relying on a fresh process.
		PuntoAzulController.IsVisible = SituacionController.IsVisible = ResidenteController.IsVisible = InfogramaController.IsVisible = false;
		Matinees.IsDone = Collision1.go = false;
	}

	/// <summary>
	/// Moves the player straight to (x, 0, 0) without travel, so after the single frame only the
	/// zone at that x sees an enter and the zone just left sees an exit; tests use Walk (0) to
	/// leave a zone.
	/// </summary>
	void Walk (float x)
	{
		player.transform.position = new Vector3 (x, 0, 0);
		Engine.Frame ();
	}

	// Into a press-C trigger: the message waits 2.1 s, C closes it.
	void Take (float x)
	{
		Walk (x);
		// 2.2 s clears the 2.1 s wait with 0.1 s to spare; the 0.3 s after C gives the close time
		// to finish before callers assert.
		Engine.Run (2.2f);
		Engine.Press (KeyCode.C);
		Engine.Run (0.3f);
	}

	static PuntoAzulController Controller ()
	{
		// The notice starts hidden and has two anchors: a at the origin and b raised 0.5 on y. The
		// first test expects a shown notice to slide toward b and a hidden one to rest exactly at
		// a.
		PuntoAzulController c = new GameObject ("PuntoAzulController").AddComponent<PuntoAzulController> ();
		c.aviso = new GameObject ("Aviso").AddComponent<GUITexture> ();
		c.aviso.enabled = false;
		c.a = new GameObject ("a").transform;
		c.b = new GameObject ("b").transform;
		c.b.localPosition = new Vector3 (0, 0.5f, 0);
		return c;
	}

	// A HUD slot's colour, whatever its fade.
	static Color Hue (Image image)
	{
		Color c = image.color;
		c.a = 1;
		return c;
	}

	// A press-C event under a parent, with its pictures.
	static PresionaC Event (string name, float x, HUDPanel panel)
	{
		// All events get a fresh Eventos parent. The panel may be null for events that colour no
		// HUD slot, as in the garbage test.
		PresionaC c = Build.Trigger<PresionaC> (name, x, new GameObject ("Eventos").transform);
		c.generarImagen = Build.Pictures (name);
		c.hudPanel = panel;
		return c;
	}

	[Fact]
	public void BlueDotAndSituationNoticesSlideInOnEntryAndHideOnLeaving ()
	{
		PuntoAzulController dot = null;
		SituacionController situation = null;
		// Two distinct textures let Assert.Same tell which zone supplied the notice's texture.
		Texture dotTexture = new Texture2D (2, 2), situationTexture = new Texture2D (2, 2);
		Scene (() => {
			dot = Controller ();
			PuntoAzulCollider dotZone = Build.Trigger<PuntoAzulCollider> ("PuntoAzul", 10);
			dotZone.puntoAzulController = dot;
			dotZone.aviso = dotTexture;
			situation = new GameObject ("SituacionController").AddComponent<SituacionController> ();
			situation.aviso = new GameObject ("Aviso").AddComponent<GUITexture> ();
			// The situation notice shares the dot's anchors, so both notices slide between the
			// same two points.
			situation.a = dot.a;
			situation.b = dot.b;
			SituacionCollider zone = Build.Trigger<SituacionCollider> ("Situacion", 20);
			zone.situacionController = situation;
			zone.aviso = situationTexture;
		});
		Walk (10);
		Assert.True (PuntoAzulController.IsVisible && dot.aviso.enabled);
		Assert.Same (dotTexture, dot.aviso.texture);
		// 0.6 s is enough for the slide to get within 0.05 of b at (0, 0.5, 0).
		Engine.Run (0.6f);
		Assert.True (Vector3.Distance (dot.b.localPosition, dot.aviso.transform.localPosition) < 0.05f);
		// Stepping to x 20 enters the situation zone and leaves the dot zone at x 10 in the same
		// frame, which drops the dot flag while the situation flag goes up.
		Walk (20);
		Assert.False (PuntoAzulController.IsVisible);
		Assert.True (SituacionController.IsVisible && situation.aviso.enabled);
		Assert.Same (situationTexture, situation.aviso.texture);
		// Hiding takes time: only after 1.1 s is the dot's notice image disabled.
		Engine.Run (1.1f);
		Assert.False (dot.aviso.enabled);
		Walk (0);
		Assert.False (SituacionController.IsVisible);
		Engine.Run (1.1f);
		Assert.False (situation.aviso.enabled);
		// Once hidden, the notice rests exactly at anchor a, not merely near it.
		Assert.Equal (situation.a.localPosition, situation.aviso.transform.localPosition);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void HiddenBlueDotLetsEscapeOpenThePauseMenu ()
	{
		PuntoAzulController dot = null;
		Scene (() => {
			dot = Controller ();
			Build.Trigger<PuntoAzulCollider> ("PuntoAzul", 10).puntoAzulController = dot;
			Build.PauseMenu ();
		});
		// Scene does not reset this flag, so it is cleared here before the walk.
		GameEscape.IsVisible = false;
		Walk (10);
		// A resident dialogue or a hidden spot hides the blue dot.
		PuntoAzulController.Hidden ();
		// After the 1.1 s hide, both the notice image and the shared flag are down, and only then
		// is Escape pressed.
		Engine.Run (1.1f);
		Assert.False (dot.aviso.enabled);
		Assert.False (PuntoAzulController.IsVisible);
		Engine.Press (KeyCode.Escape);
		Assert.True (GameEscape.IsVisible);
		Assert.Empty (Engine.Errors);
	}

	// A blue dot of a kind, inside its blue-dot zone, sharing the notice.
	static PuntoAzulEvents Dot (PuntoAzulEvents.Tipo tipo, float x, PuntoAzulController controller)
	{
		// Each dot gets its own blue-dot zone collider, a hidden notice image, a sprite and a
		// hidden item image; the tests expect C to change all of these.
		PuntoAzulEvents dot = Build.Trigger<PuntoAzulEvents> ("Evento " + tipo, x);
		dot.tipo = tipo;
		dot.puntoAzulController = controller;
		dot.puntoAzulColliderParent = new GameObject ("PuntoAzul").AddComponent<BoxCollider> ();
		dot.aviso = Build.Hidden ("Aviso " + tipo);
		dot.sprite = new Sprite ();
		dot.item = Build.Hidden ("Item " + tipo);
		return dot;
	}

	[Fact]
	public void WaterAndFoodDotsShowTheirCardOnCAndLightTheNextHiddenSlot ()
	{
		PuntoAzulEvents water = null, food = null;
		Image[] slots = null;
		Scene (() => {
			PuntoAzulController controller = Controller ();
			water = Dot (PuntoAzulEvents.Tipo.Agua, 10, controller);
			food = Dot (PuntoAzulEvents.Tipo.Comida, 20, controller);
			Transform items = new GameObject ("Items").transform;
			// Slot order matters. The first water slot starts lit, so taking water should light
			// agua 1, the next hidden water slot, and leave agua 2 dark, while food lights comida
			// 0: the pattern expected at the end is true, true, false, true.
			slots = new[] { Build.Image ("agua 0", items), Build.Hidden ("agua 1", items), Build.Hidden ("agua 2", items), Build.Hidden ("comida 0", items) };
			water.items = food.items = items;
		});
		// Each dot runs the same sequence: enter, wait 1.1 s for its card, C to pause and show its
		// item, C again to unpause, then 1.1 s for the item to hide.
		foreach (PuntoAzulEvents dot in new[] { water, food }) {
			Walk (dot.transform.position.x);
			Engine.Run (1.1f);
			Assert.True (dot.aviso.enabled);
			Assert.Same (dot.sprite, dot.aviso.sprite);
			Engine.Press (KeyCode.C);
			Engine.Run (1.1f);
			Assert.True (Game.Paused && dot.item.enabled);
			// Once a dot is taken, its own collider and its zone's collider are off, so the same
			// dot cannot be taken twice.
			Assert.False (dot.aviso.enabled || dot.collider.enabled || dot.puntoAzulColliderParent.enabled);
			Engine.Press (KeyCode.C);
			Assert.False (Game.Paused);
			Engine.Run (1.1f);
			Assert.False (dot.item.enabled);
		}
		Assert.Equal (new[] { true, true, false, true }, Array.ConvertAll (slots, i => i.enabled));
		// After one dot of each kind, the test expects both level counters to read 1.
		Assert.Equal (1, Nivel1.H2O);
		Assert.Equal (1, Nivel1.Food);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void LeavingADotDismissesItAndCAtAMinigameDotStartsTheMinigame ()
	{
		PuntoAzulEvents dot = null;
		Scene (() => {
			dot = Dot (PuntoAzulEvents.Tipo.Minijuego, 10, Controller ());
			dot.gameObject.AddComponent<MinijuegoSelection> ().minijuegoSetting = new GameObject ("MinijuegoSetting").AddComponent<MinijuegoSetting> ();
		});
		// Entering and then leaving without C drops the notice and the flags but keeps the dot's
		// collider on, so the dot can still be taken later.
		Walk (10);
		Engine.Run (1.1f);
		Walk (0);
		Engine.Run (1.1f);
		Assert.False (dot.aviso.enabled || PuntoAzulEvents.IsVisible || Game.Paused);
		Assert.True (dot.collider.enabled);
		Walk (10);
		Engine.Run (1.1f);
		Engine.Press (KeyCode.C);
		Assert.True (Game.Paused);
		// Four frames let the selection start its fade, so the check that the fade has not
		// finished yet is meaningful.
		Engine.Frames (4);
		// MinijuegoSelection.Init fades out; the memory game's tests show its hand-over.
		Assert.False (FadeUI.IsDone);
		Assert.True (Engine.RunUntil (() => FadeUI.IsDone, 4));
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void CAtASituationDotStartsTheSituation ()
	{
		PuntoAzulEvents dot = null;
		SituacionSetting setting = null;
		SituacionSelection selection = null;
		GameObject hud = null, hud2 = null;
		Transform cameraRef = null;
		Scene (() => {
			dot = Dot (PuntoAzulEvents.Tipo.Situacion, 10, Controller ());
			Camera camera = new GameObject ("Camera").AddComponent<Camera> ();
			cameraRef = new GameObject ("CameraRef").transform;
			cameraRef.position = new Vector3 (3, 4, 5);
			setting = new GameObject ("SituacionSetting").AddComponent<SituacionSetting> ();
			setting.camera = camera.transform;
			setting.cameraRef = cameraRef;
			hud = new GameObject ("HUD");
			hud2 = new GameObject ("HUD2");
			hud2.AddComponent<BarraDeTareas> ();
			selection = dot.gameObject.AddComponent<SituacionSelection> ();
			selection.situacionSetting = setting;
			selection.fade = new GameObject ("Fade").AddComponent<FadeUITemporal> ();
			selection.fade.panelFade = Build.Hidden ("Panel");
			selection.hud = hud.transform;
			selection.hud2 = hud2.transform;
			selection.player = player.transform;
			selection.camera = camera.transform;
		});
		// The setting starts disabled, so its becoming enabled marks the start of the situation.
		Assert.False (setting.enabled);
		Walk (10);
		Engine.Run (1.1f);
		Engine.Press (KeyCode.C);
		Assert.True (Game.Paused);
		// Within 2.5 s of C the setting is enabled, the fade panel is shown, both HUD roots are
		// deactivated and the camera is moved onto cameraRef at (3, 4, 5).
		Assert.True (Engine.RunUntil (() => setting.enabled, 2.5f));
		Assert.True (selection.fade.panelFade.enabled);
		Assert.False (hud.activeSelf || hud2.activeSelf);
		Assert.Equal (cameraRef.position, setting.camera.position);
		Assert.False (AudioGlobal.IsDone);
		// A fade then starts within another 2.5 s, which shows up as FadeUI.IsDone going false.
		Assert.True (Engine.RunUntil (() => !FadeUI.IsDone, 2.5f));
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void PressCAtAWaterEventColoursTheNextSlotScoresAndRemovesIt ()
	{
		PresionaC water = null;
		HUDPanel panel = null;
		Scene (() => {
			// Eleven slots: this test reads slot 1 for water and the food test reads slot 6.
			panel = Build.Panel<HUDPanel> (11);
			Build.Score ();
			water = Event ("Evento.H2O", 10, panel);
			Puntuacion score = water.gameObject.AddComponent<Puntuacion> ();
			score.generarImagen = Build.Pictures ("Puntos");
			water.gameObject.AddComponent<EliminarObj> ().thisObject = true;
		});
		Walk (10);
		// Take is not used here, so the paused state and the shown picture can be checked after
		// the 2.1 s wait and before C.
		Engine.Run (2.2f);
		Assert.True (Game.Paused);
		Assert.NotNull (Build.Shown (water.generarImagen));
		Engine.Press (KeyCode.C);
		Engine.Run (0.3f);
		Assert.False (Game.Paused);
		// !water is true once Unity has destroyed the object, here through EliminarObj with
		// thisObject set.
		Assert.True (!water);
		Assert.Equal (new Color (0.235f, 0.588f, 1f, 1), Hue (panel.images [1]));
		// One water event colours slot 1 and leaves the counter at 2.
		Assert.Equal (2, PresionaC.GetH2O ());
		// The 100 points are only counted after a further 1.5 s.
		Engine.Run (1.5f);
		Assert.Equal (100, Game.Score);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void PressCAtAFoodEventWithCongratulationsNeedsASecondC ()
	{
		PresionaC food = null;
		HUDPanel panel = null;
		GenerarImagen congratulations = null;
		Scene (() => {
			panel = Build.Panel<HUDPanel> (11);
			food = Event ("Evento.Food", 10, panel);
			congratulations = food.gameObject.AddComponent<Felicitaciones> ().generarImagen = Build.Pictures ("Felicitaciones");
		});
		// Take closes the event's own message, but the Felicitaciones picture then shows and keeps
		// the game paused until a second C.
		Take (10);
		Assert.True (Game.Paused);
		Assert.NotNull (Build.Shown (congratulations));
		Assert.Equal (new Color (1f, 0.5f, 0.5f, 1), Hue (panel.images [6]));
		Assert.Equal (2, PresionaC.GetFood ());
		Engine.Press (KeyCode.C);
		Assert.False (Game.Paused);
		// 1.6 s after the second C, neither picture is still shown.
		Engine.Run (1.6f);
		Assert.Null (Build.Shown (congratulations));
		Assert.Null (Build.Shown (food.generarImagen));
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void PressCAtAGarbageEventMarksTheNextLitter ()
	{
		HUDBasuras litter = null;
		Scene (() => {
			// Three litter slots; the first garbage event is expected to put basuraOK on slot 1.
			litter = Build.Panel<HUDBasuras> (3);
			litter.basuraOK = new Sprite ();
			// With a null panel the event colours nothing, and after Take the game is expected to
			// be running again.
			Event ("Garbage 1", 10, null);
		});
		Take (10);
		Assert.False (Game.Paused);
		Assert.Same (litter.basuraOK, litter.images [1].sprite);
		Assert.Empty (Engine.Errors);
	}

	// A message opened by Show, with the player inside: walking out closes it, the game goes on
	// and the HUD comes back.
	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void MessageOpenedByShowClosesWhenThePlayerWalksOut (bool noPlanting)
	{
		// dynamic lets one variable hold either component type and call Show and set generarImagen
		// on whichever one it holds.
		dynamic message = null;
		HUDPuntaje score = null;
		Scene (() => {
			score = Build.Score ();
			// The no-planting trigger sits under its own Zona parent, as in its own test.
			message = noPlanting ? (MonoBehaviour)Build.Trigger<ProhibidoSembrar> ("ProhibidoSembrar", 10, new GameObject ("Zona").transform) : Event ("Evento.H2O", 10, null);
			message.generarImagen = Build.Pictures ("Aviso");
		});
		// The player enters while the game is paused, and the game is unpaused before Show, so the
		// message is opened by Show with the player already inside.
		Game.Paused = true;
		Walk (10);
		Game.Paused = false;
		message.Show ();
		Engine.Run (2.2f);
		Walk (0);
		Engine.Run (0.3f);
		Assert.False (Game.Paused);
		// IsShowned on the score's HUDControl reports that the HUD is back on screen.
		Assert.True (score.GetComponent<HUDControl> ().IsShowned ());
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void PickupsScoreWithoutPausingAndLitterGoesOnC ()
	{
		RecogeItem pickup = null;
		GarbageCollider zone = null;
		GameObject litter = null;
		Scene (() => {
			Build.Score ();
			pickup = Build.Trigger<RecogeItem> ("Item", 10);
			pickup.gameObject.AddComponent<Puntuacion> ().generarImagen = Build.Pictures ("Puntos");
			pickup.gameObject.AddComponent<EliminarObj> ().thisObject = true;
			zone = Build.Trigger<GarbageCollider> ("Basura", 20);
			zone.puntoAzulColliderParent = new GameObject ("PuntoAzul").AddComponent<BoxCollider> ();
			zone.aviso = Build.Hidden ("Aviso");
			zone.item = Build.Hidden ("Item");
			litter = new GameObject ("Litter");
			zone.basura = litter.transform;
		});
		// A pickup scores without pausing and is destroyed within 0.3 s; the 100 points arrive 1.5
		// s after that.
		Walk (10);
		Assert.False (Game.Paused);
		Engine.Run (0.3f);
		Assert.True (!pickup);
		Engine.Run (1.5f);
		Assert.Equal (100, Game.Score);
		Walk (20);
		Engine.Run (1.1f);
		Assert.True (zone.aviso.enabled && (bool)litter);
		// Unlike the press-C messages, litter reacts to C being held. 0.5 s in, the game is
		// paused, the item is shown and both colliders are off. Releasing C after a further 0.7 s
		// unpauses the game and destroys the litter object.
		Engine.Hold (KeyCode.C);
		Engine.Run (0.5f);
		Assert.True (Game.Paused && zone.item.enabled);
		Assert.False (zone.collider.enabled || zone.puntoAzulColliderParent.enabled);
		Engine.Run (0.7f);
		Engine.Release (KeyCode.C);
		Assert.False (Game.Paused || litter);
		Engine.Run (1.1f);
		Assert.False (zone.item.enabled || zone.aviso.enabled);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void GateOpensOnlyAfterTwoWaterEvents ()
	{
		ProhinirPaso gate = null;
		Scene (() => {
			HUDPanel panel = Build.Panel<HUDPanel> (11);
			Event ("Evento.H2O", 10, panel);
			Event ("Evento.H2O", 20, panel);
			CercaA fence = Build.Trigger<CercaA> ("Puerta", 60);
			fence.generarImagen = Build.Pictures ("cerca");
			// The gate is parented under the fence but placed at x 30, so the player meets it
			// before the fence.
			gate = Build.Trigger<ProhinirPaso> ("ProhinirPaso", 30, fence.transform);
			gate.generarImagenDeshidratado = Build.Pictures ("deshidratado");
			gate.generarImagenHidratado = Build.Pictures ("hidratado");
		});
		// With no water events taken yet, the gate shows its dehydrated picture and not its
		// hydrated one.
		Walk (30);
		Engine.Frame ();
		Assert.NotNull (Build.Shown (gate.generarImagenDeshidratado));
		Assert.Null (Build.Shown (gate.generarImagenHidratado));
		// C closes the dehydrated picture and unpauses the game, but the gate object survives.
		Take (30);
		Engine.Run (1.6f);
		Assert.False (Game.Paused);
		Assert.Null (Build.Shown (gate.generarImagenDeshidratado));
		Assert.True ((bool)gate);
		// Two water events bring the counter to 3; the gate then shows its hydrated picture, and C
		// after it destroys the gate.
		Take (10);
		Take (20);
		Assert.Equal (3, PresionaC.GetH2O ());
		Walk (30);
		Engine.Frame ();
		Assert.NotNull (Build.Shown (gate.generarImagenHidratado));
		Take (30);
		Assert.False (Game.Paused || gate);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void BridgeStaysBarredUntilTheCutsceneEnds ()
	{
		ProhibirPasoPuente bridge = null;
		Collider barrier = null;
		Scene (() => {
			bridge = Build.Trigger<ProhibirPasoPuente> ("ProhibirPasoPuente", 10);
			bridge.prohibidoPasar = Build.Pictures ("prohibido");
			barrier = bridge.paso = new GameObject ("Barrera").AddComponent<BoxCollider> ();
		});
		Walk (10);
		Engine.Frame ();
		Assert.True (Game.Paused);
		Assert.NotNull (Build.Shown (bridge.prohibidoPasar));
		Take (10);
		Assert.False (Game.Paused);
		Assert.True ((bool)barrier);
		// Setting Matinees.IsDone ends the cutscene. Within two frames the barrier is destroyed,
		// the bridge trigger is disabled and the flag is back to false.
		Matinees.IsDone = true;
		Engine.Frames (2);
		Assert.False (barrier || bridge.collider.enabled || Matinees.IsDone);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void NoPlantingNoticeReleasesTheGameOnC ()
	{
		ProhibidoSembrar notice = null;
		Scene (() => {
			notice = Build.Trigger<ProhibidoSembrar> ("ProhibidoSembrar", 10, new GameObject ("Zona").transform);
			notice.generarImagen = Build.Pictures ("prohibido");
		});
		Walk (10);
		Engine.Frame ();
		Assert.True (Game.Paused);
		Assert.NotNull (Build.Shown (notice.generarImagen));
		Take (10);
		Assert.False (Game.Paused);
		Engine.Run (1.6f);
		Assert.Null (Build.Shown (notice.generarImagen));
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void FenceShowsItsPicturesWhileThePlayerIsInside ()
	{
		CercaA fence = null;
		GameObject column = null;
		Scene (() => {
			fence = Build.Trigger<CercaA> ("CercaA", 10);
			fence.generarImagen = Build.Pictures ("cerca");
			column = new GameObject ("Columna");
			fence.otherColumn = column.transform;
		});
		Walk (10);
		Engine.Frame ();
		Assert.NotNull (Build.Shown (fence.generarImagen));
		Walk (0);
		Engine.Run (1.6f);
		Assert.Null (Build.Shown (fence.generarImagen));
		// Leaving destroys the other column while the fence itself survives.
		Assert.False (column);
		Assert.True ((bool)fence);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void ResidentFenceShowsOnceUntilC ()
	{
		CercaAResidente fence = null;
		Scene (() => {
			fence = Build.Trigger<CercaAResidente> ("CercaAResidente", 10);
			fence.generarImagen = Build.Pictures ("residente");
		});
		Walk (10);
		Engine.Frame ();
		Assert.True (Game.Paused);
		Assert.NotNull (Build.Shown (fence.generarImagen));
		Take (10);
		Assert.False (Game.Paused);
		Engine.Run (1.6f);
		Assert.Null (Build.Shown (fence.generarImagen));
		// Re-entering after the C neither pauses the game nor shows the picture again, so the
		// notice appears only once.
		Walk (0);
		Walk (10);
		Engine.Frame ();
		Assert.False (Game.Paused);
		Assert.Null (Build.Shown (fence.generarImagen));
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void BumpingAStopShowsItsNoticeUntilC ()
	{
		Collision1 stop = null;
		Scene (() => {
			stop = new GameObject ("Collision1").AddComponent<Collision1> ();
			stop.transform.position = new Vector3 (10, 0, 0);
			// A plain box collider with isTrigger left at its default of false, so the player
			// bumps into it rather than passing through a trigger.
			stop.gameObject.AddComponent<BoxCollider> ();
			stop.aviso = Build.Hidden ("Aviso");
			stop.sprite = new Sprite ();
		});
		// The finger that moved the player is still down: the notice waits for it to lift.
		Engine.Touches (new Touch (Vector2.zero, TouchPhase.Moved));
		Walk (10);
		Engine.Run (1.1f);
		Assert.True (Game.Paused && stop.aviso.enabled && Collision1.IsVisible);
		Assert.Same (stop.sprite, stop.aviso.sprite);
		// Clearing the touches lifts the finger, so the C that follows can close the notice.
		Engine.Touches ();
		Engine.Press (KeyCode.C);
		Assert.False (Game.Paused);
		Engine.Run (1.1f);
		Assert.False (stop.aviso.enabled || Collision1.IsVisible);
		Assert.Empty (Engine.Errors);
	}

	// A glide zone with its references, the stop it lifts, the button and the light.
	Collider1 Glide (Light light)
	{
		// playerRef and cameraRef sit 40 along z. The collision stop at x 100 is expected to be
		// destroyed after the click, and the button starts disabled.
		Collider1 glide = Build.Trigger<Collider1> ("Collider1", 10);
		Build.MainCamera ();
		glide.playerRef = new GameObject ("PlayerRef").transform;
		glide.playerRef.position = new Vector3 (0, 0, 40);
		glide.cameraRef = new GameObject ("CameraRef").transform;
		glide.cameraRef.position = new Vector3 (0, 5, 40);
		glide.collision = new GameObject ("Collision1").AddComponent<BoxCollider> ();
		glide.collision.transform.position = new Vector3 (100, 0, 0);
		glide.button = Build.Hidden ("Boton").gameObject.AddComponent<Button> ();
		glide.button.enabled = false;
		light.gameObject.AddComponent<LightInterface> ();
		return glide;
	}

	[Fact]
	public void StopZoneGlidesToItsViewAndBackOnClick ()
	{
		Collider1 glide = null;
		Light light = null;
		HUDPanel panel = null;
		Scene (() => {
			panel = Build.Panel<HUDPanel> (11);
			light = new GameObject ("Light").AddComponent<Light> ();
			glide = Glide (light);
		});
		Walk (10);
		// 3.1 s covers the glide. By then the player is at playerRef, the camera at cameraRef, the
		// game paused, the button shown, the light at 0.5 and the first HUD slot hidden.
		Engine.Run (3.1f);
		Assert.True (Game.Paused && glide.button.enabled && glide.button.image.enabled);
		Assert.True (Vector3.Distance (glide.playerRef.position, player.transform.position) < 0.01f);
		Assert.True (Vector3.Distance (glide.cameraRef.position, Camera.main.transform.position) < 0.01f);
		Assert.Equal (0.5f, light.intensity);
		Assert.False (panel.images [0].enabled);
		Engine.Run (1);
		// onClic is called directly. 3.1 s later the player is back at (10, 0, 0), the camera is
		// at the origin, the stop is destroyed, the rigidbody is no longer kinematic and the light
		// is at 0.2.
		glide.onClic ();
		Engine.Run (3.1f);
		Assert.True (Vector3.Distance (new Vector3 (10, 0, 0), player.transform.position) < 0.05f);
		Assert.True (Camera.main.transform.position.magnitude < 0.05f);
		Assert.False (Game.Paused || glide.button.image.enabled || glide.collision || player.rigidbody.isKinematic);
		Assert.True (Collision1.go && panel.images [0].enabled);
		Assert.Equal (0.2f, light.intensity);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void EndOfLevelStopPlaysTheEndOfLevelOnClick ()
	{
		Collider1 glide = null;
		EndLevelController end = null;
		Scene (() => {
			glide = Glide (new GameObject ("Light").AddComponent<Light> ());
			glide.isEOL = true;
			end = glide.endLevel = new GameObject ("EndLevelController").AddComponent<EndLevelController> ();
			end.sprite = new Sprite ();
			end.endLevel = Build.Overlay<EndLevel> ();
		});
		// Scene does not reset this flag, so it is cleared here.
		EndLevel.IsVisible = false;
		Walk (10);
		// 4.1 s lets the glide finish before the click.
		Engine.Run (4.1f);
		glide.onClic ();
		// The button and its image go away at once, and the end-of-level overlay shows the
		// controller's sprite.
		Assert.False (glide.button.enabled || glide.button.image.enabled);
		Assert.True (EndLevel.IsVisible);
		Assert.Same (end.sprite, end.endLevel.infograma.sprite);
		// 3.1 s later the game is paused with the infographic enabled, and Collision1.go stays
		// false, unlike an ordinary stop.
		Engine.Run (3.1f);
		Assert.True (Game.Paused && end.endLevel.infograma.enabled);
		Assert.False (Collision1.go);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void GeneralColliderIsOffWhileThePlayerIsInside ()
	{
		ColisionGeneral zone = null;
		Scene (() => {
			zone = Build.Trigger<ColisionGeneral> ("ColisionGeneral", 10);
			zone.colliderGeneral = new GameObject ("General").AddComponent<BoxCollider> ();
		});
		// The general collider turns off on entry and comes back on after Walk (0), one frame
		// each.
		Walk (10);
		Assert.False (zone.colliderGeneral.enabled);
		Walk (0);
		Assert.True (zone.colliderGeneral.enabled);
		Assert.Empty (Engine.Errors);
	}
}
