/*
 * Runs scripted cutscene sequences around a scored task: Init picks one of five coroutines by
 * comparing the loaded scene name with Game.Nivel1 to Game.Nivel5. Each coroutine fades out, hides
 * the HUD, stores the player and camera through Game, and swaps the player object for
 * playerMatineeReference. It then steps through cameraMatinees shots, waiting on FadeUI.IsDone
 * between them and holding each shot for the length Game.Sound2D returns for its voice clip. An
 * intro image from generarImagenInit waits for the C key or a touch, and then gameplay is unpaused
 * until EventoBombilla.Score reaches 9 or O is held. After the end image, closing shots (in four
 * of the five sequences), the restored player, camera, music and HUD, each coroutine sets IsDone
 * and clears Nivel1.IsMatinee and Nivel1.Matinee.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EllaTia;


public class Matinee1 : MonoBehaviour {

	/// <summary>
	/// Passed to Game.CopyFrom together with player at the start of every sequence, just before the
	/// player object is deactivated.
	/// </summary>
	public Transform playerCasaReference;
	/// <summary>
	/// Shown during the cutscene shots; each sequence activates it once the player is hidden and
	/// deactivates it again before gameplay returns, at a different point depending on the
	/// sequence.
	/// </summary>
	public Transform playerMatineeReference;
	/// <summary>
	/// Apply puts up the image shown before the task; every direct child needs a CanvasController,
	/// because each child's component is fetched and given DisableManual once the player confirms.
	/// </summary>
	public GenerarImagen generarImagenInit;
	/// <summary>
	/// Same role as generarImagenInit, but applied after the task's score loop has ended.
	/// </summary>
	public GenerarImagen generarImagenEnd;
	/// <summary>
	/// Used only by the Game.Nivel1 sequence: enabled when the player takes over for the task and
	/// disabled after the closing shots; both uses test the reference first, so it may be left
	/// unassigned.
	/// </summary>
	public GameObject itemEnabled;
	/// <summary>
	/// Shots addressed by index; the sequences read indexes 0 through 5, so the array needs at
	/// least six entries. A shot is opened by enabling its camera and calling Play, and closed by
	/// Stop and disabling the camera.
	/// </summary>
	public CameraMatinee[] cameraMatinees;

	/// <summary>
	/// Found once in Start and reused by every sequence for the backup, hiding, re-enabling and
	/// position restore.
	/// </summary>
	private Transform player;

	/// <summary>
	/// Static, so the flag is shared by every instance and outlives scene loads within a run;
	/// nothing in this class sets it back to false.
	/// </summary>
	private static bool _isDone = false;
	public static bool IsDone { get { return _isDone; } set { _isDone = value; } }
	
	// Use this for initialization
	void Start () {
		// An object tagged Player must exist when this component starts; if none is found the
		// .transform access throws, and every sequence depends on this reference, so Init must
		// come after Start.
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Resetting EventoBombilla.Score first means the task loop, which waits for 9 points, counts
	/// only points earned during the sequence about to start. Scene names are tested in order from
	/// Game.Nivel1 to Game.Nivel5; if none matches, only the score reset happens and no coroutine
	/// starts.
	/// </summary>
	public void Init() {
		EventoBombilla.Score = 0;
		if(Application.loadedLevelName == Game.Nivel1) {
			StartCoroutine(IStartMatineeN1());
		}
		else if(Application.loadedLevelName == Game.Nivel2) {
			StartCoroutine(IStartMatineeN2());
		}
		else if(Application.loadedLevelName == Game.Nivel3) {
			StartCoroutine(IStartMatineeN3());
		}
		else if(Application.loadedLevelName == Game.Nivel4) {
			StartCoroutine(IStartMatineeN4());
		}
		else if(Application.loadedLevelName == Game.Nivel5) {
			StartCoroutine(IStartMatineeN5());
		}
	}

	IEnumerator IStartMatinee() {
		yield return null;
	}

	/// <summary>
	/// Sequence for Game.Nivel1: opening shots 0 to 3, the intro image, the task, the end image,
	/// then closing shots 4 and 5 before gameplay is restored. Every step waits for the previous
	/// one through FadeUI.IsDone polling, clip-length waits or input polling.
	/// </summary>
	IEnumerator IStartMatineeN1() {
		// Duration given to every shot-to-shot fade; the parameterless FadeUI.Out and In calls at
		// the edges of the sequence use FadeUI's own default instead.
		float fadeTime = 0.5f;
		// Receives the value Game.Sound2D returns for each voice clip and is used directly as the
		// hold time, so a clip reported as 3.5 gives a 3.5 second wait before the fade out starts.
		float lenght = 0.0f;

		// Music is stopped and one second passes before the HUD is hidden and the screen fades
		// out.
		AudioGlobal.Stop();
		yield return new WaitForSeconds(1);

		HUDPuntaje.Hide();
		HUDTareas.Hide();
		HUDBasuras.Hide();
		HUDPanel.Hide();

		// The fade is started and then polled each frame; the backups and object swap below run
		// only once the screen is fully covered.
		FadeUI.Out();
		while(!FadeUI.IsDone) yield return null;

		AudioGlobal.Play(AudioGlobal.Clip.Matinee1);

		// The player is backed up, one frame passes, then the camera is backed up; the other
		// sequences do both in the same frame.
		Game.SetBackupPlayer(player);
		yield return null;
		Game.SetBackupCamera(Camera.main.transform);

		// Kept locally; pos is written back onto the player after the closing shots, once
		// Game.GetBackupPlayer has run.
		Vector3 pos = player.position;
		Quaternion quat = player.rotation;

		// CopyFrom runs while the player is still active; then the player is hidden and the
		// matinee reference shown, and one frame passes before the first camera starts.
		Game.CopyFrom(player,playerCasaReference);
		player.gameObject.SetActive(false);
		playerMatineeReference.gameObject.SetActive(true);
		yield return null;

		// Opening a shot: enable the camera, Play it and start a fade in without waiting on it, so
		// fade and dialogue overlap.
		cameraMatinees[0].camera.enabled = true;
		cameraMatinees[0].Play();
		FadeUI.In(fadeTime);

		PLAYER011.SetAnimation("Hola");
		PLAYER012.SetAnimation("Hola");

		// The shot lasts as long as the clip: the wait equals the returned length, after which the
		// 0.5 second fade out begins.
		lenght = Game.Sound2D("Personajes/Magolo/n1s1a1magolo", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);

		// Closing a shot: fade out and poll until done, then Stop and disable the camera, so each
		// following camera is enabled on a covered screen.
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[0].Stop();
		cameraMatinees[0].camera.enabled = false;

		cameraMatinees[1].camera.enabled = true;
		cameraMatinees[1].Play();
		FadeUI.In(fadeTime);

		// Gesture pattern used for the NPC objects: set an animation, let one frame pass, then
		// reset the same name, so it stays set for that single frame.
		NPC05.SetAnimation("saludo");
		yield return null;
		NPC05.ResetAnimation("saludo");

		lenght = Game.Sound2D("Personajes/Papá Campesino/n1s1a1campesino", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);

		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[1].Stop();
		cameraMatinees[1].camera.enabled = false;

		cameraMatinees[2].camera.enabled = true;
		cameraMatinees[2].Play();
		FadeUI.In(fadeTime);

		NPC05.SetAnimation("loop01");
		yield return null;
		NPC05.ResetAnimation("loop01");

		PLAYER011.SetAnimation("Ayuda");
		PLAYER012.SetAnimation("Ayuda");
		lenght = Game.Sound2D("Personajes/Magolo/n1s1a2magolo", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);

		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[2].Stop();
		cameraMatinees[2].camera.enabled = false;

		cameraMatinees[3].camera.enabled = true;
		cameraMatinees[3].Play();
		FadeUI.In(fadeTime);

		NPC02.SetAnimation("loop02");
		yield return null;
		NPC02.ResetAnimation("loop02");

		lenght = Game.Sound2D("Personajes/Niño Campesino/n1s1a1ninio", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);

		// The intro image appears while shot 3 is still running; input is ignored for one second,
		// then the loop ends on the first frame where C is held or any touch is present.
		generarImagenInit.Apply();
		yield return new WaitForSeconds(1.0f);
		while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0) yield return null;
		
		// Two cue sounds, one frame apart, acknowledge the input.
		Game.Sound2D(Game.SndValidate, 1.5f, 1.0f); yield return null;
		Game.Sound2D(Game.SndSlideIn, 1.0f, 1.0f);

		// Iterating a Transform visits its direct children only; each child's CanvasController is
		// handed that child.
		Transform tr = generarImagenInit.transform;
		foreach(Transform t in tr) {
			t.GetComponent<CanvasController>().DisableManual(t);
		}

		yield return null;

		// Music stops before the fade that closes shot 3.
		AudioGlobal.Stop();

		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;

		cameraMatinees[3].Stop();
		cameraMatinees[3].camera.enabled = false;

		yield return new WaitForSeconds(1.0f);

		// After a one-second pause on the covered screen the player returns and the main camera is
		// placed at (-0.1, 1.2, -0.6) in its parent's space before the default-duration fade in.
		player.gameObject.SetActive(true);
		if(itemEnabled) itemEnabled.SetActive(true);
		Camera.main.transform.localPosition = new Vector3(-0.1f,1.2f,-0.6f);

		FadeUI.In();
		while(!FadeUI.IsDone) yield return null;

		// Situacion 1
		AudioGlobal.Play(AudioGlobal.Clip.Situacion1);
		// Unpausing hands control to the player for the task.
		Game.Paused = false;
		HUDSituacion1.Show(true);
		HUDPuntaje.Show();
		HUDBombillos.Show(false);
		HUDElectricidad.Show(false);
		HUDGrifos.Show(false);
		HUDReciclaje.Show(false);
		// The task ends at 9 or more points in EventoBombilla.Score, which Init resets, or while O
		// is held down.
		while(EventoBombilla.Score < 9 && !Input.GetKey(KeyCode.O)) {yield return null;}

		// Once the threshold is met or O is held, gameplay keeps running for one more second
		// before it is paused for the end image.
		yield return new WaitForSeconds(1.0f);

		Game.Paused = true;

		// Same confirm-and-dismiss steps as the intro image, now for generarImagenEnd.
		generarImagenEnd.Apply();
		yield return new WaitForSeconds(1.0f);
		while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0) yield return null;
		
		Game.Sound2D(Game.SndValidate, 1.5f, 1.0f); yield return null;
		Game.Sound2D(Game.SndSlideIn, 1.0f, 1.0f);

		tr = generarImagenEnd.transform;
		foreach(Transform t in tr) {
			t.GetComponent<CanvasController>().DisableManual(t);
		}
		// Task HUD and music are cleared, then after one second the screen fades out for the
		// closing shots.
		HUDPuntaje.Hide();
		HUDBombillos.Hide();
		HUDElectricidad.Hide();
		HUDGrifos.Hide();
		HUDReciclaje.Hide();
		AudioGlobal.Stop();
		yield return new WaitForSeconds(1.0f);
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;

		// End

		Game.GetBackupPlayer(player);

		// After Game.GetBackupPlayer the player object is hidden again while shots 4 and 5 play.
		player.gameObject.SetActive(false);

		cameraMatinees[4].camera.enabled = true;
		cameraMatinees[4].Play();
		FadeUI.In(fadeTime);

		PLAYER011.SetAnimation("Recuerden");
		PLAYER012.SetAnimation("Recuerden");

		lenght = Game.Sound2D("Personajes/Magolo/n1s1a3magolo", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);

		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[4].Stop();
		cameraMatinees[4].camera.enabled = false;

		cameraMatinees[5].camera.enabled = true;
		cameraMatinees[5].Play();
		FadeUI.In(fadeTime);

		// Cutscene music, stopped before the task, restarts for the last closing shot.
		AudioGlobal.Play(AudioGlobal.Clip.Matinee1);

		NPC05.SetAnimation("despedida");
		yield return null;
		NPC05.ResetAnimation("despedida");

		// Sound2D starts the clip before the one-frame yield, so the wait of lenght seconds begins
		// a frame after the clip itself.
		lenght = Game.Sound2D("Personajes/Papá Campesino/n1s1a2campesino", 1.0f, 1.0f);
		yield return null;
		NPC05.ResetAnimation("Chao");
		yield return new WaitForSeconds(lenght);

		NPC02.SetAnimation("despedida");
		yield return null;
		NPC02.ResetAnimation("despedida");

		lenght = Game.Sound2D("Personajes/Niño Campesino/n1s1a2ninio", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);

		AudioGlobal.Stop();

		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;

		cameraMatinees[5].Stop();
		cameraMatinees[5].camera.enabled = false;

		// Restore on a covered screen: matinee reference off, player on at the position saved
		// before the sequence, camera taken from Game's backup.
		playerMatineeReference.gameObject.SetActive(false);
		player.gameObject.SetActive(true);
		player.position = pos;

		Game.GetBackupCamera(Camera.main.transform);

		// The task item is switched off again, also only when assigned.
		if(itemEnabled) itemEnabled.SetActive(false);

		// Both NPCs get loop01 with the same one-frame set-and-reset pattern before the screen
		// fades back in.
		NPC05.SetAnimation("loop01");
		yield return null;
		NPC05.ResetAnimation("loop01");

		NPC02.SetAnimation("loop01");
		yield return null;
		NPC02.ResetAnimation("loop01");

		FadeUI.In(fadeTime);
		while(!FadeUI.IsDone) yield return null;

		// Music, unpaused gameplay and the standard HUD return only after the fade in has
		// finished.
		AudioGlobal.Play(AudioGlobal.Clip.General);

		Game.Paused = false;

		HUDPuntaje.Show();
		HUDTareas.Show(false);
		HUDBasuras.Show(false);
		HUDPanel.Show();

		// Completion is signalled through the static IsDone and Nivel1's flags; all five sequences
		// clear Nivel1.IsMatinee and Nivel1.Matinee whatever scene is loaded.
		IsDone = true;
		Nivel1.IsMatinee = false;
		Nivel1.Matinee = 0;
	}



	/// <summary>
	/// Sequence for Game.Nivel2, laid out like the Game.Nivel1 one with other clips; PLAYER011 and
	/// PLAYER012 receive head and body animation names plus SetMorph(0), and NPC01's animation is
	/// set without a following reset.
	/// </summary>
	IEnumerator IStartMatineeN2() {
		float fadeTime = 0.5f;
		float lenght = 0.0f;
		
		AudioGlobal.Stop();
		yield return new WaitForSeconds(1);
		
		HUDPuntaje.Hide();
		HUDTareas.Hide();
		HUDBasuras.Hide();
		HUDPanel.Hide();
		
		FadeUI.Out();
		while(!FadeUI.IsDone) yield return null;
		
		AudioGlobal.Play(AudioGlobal.Clip.Matinee1);
		
		Game.SetBackupPlayer(player);
		Game.SetBackupCamera(Camera.main.transform);
		
		Vector3 pos = player.position;
		Quaternion quat = player.rotation;
		
		Game.CopyFrom(player,playerCasaReference);
		player.gameObject.SetActive(false);
		playerMatineeReference.gameObject.SetActive(true);
		yield return null;
		
		cameraMatinees[0].camera.enabled = true;
		cameraMatinees[0].Play();
		FadeUI.In(fadeTime);
		
		PLAYER011.SetAnimation("n2s2mdl1magolo_head");
		PLAYER012.SetAnimation("n2s2mdl1magolo_body");
		PLAYER011.SetMorph(0);
		PLAYER012.SetMorph(0);
		
		lenght = Game.Sound2D("Personajes/Magolo/n2s1a1magolo", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[0].Stop();
		cameraMatinees[0].camera.enabled = false;
		
		cameraMatinees[1].camera.enabled = true;
		cameraMatinees[1].Play();
		FadeUI.In(fadeTime);
		
		NPC01.SetAnimation("apunta");
		
		lenght = Game.Sound2D("Personajes/Guía/n2s1a1guia", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[1].Stop();
		cameraMatinees[1].camera.enabled = false;
		
		cameraMatinees[2].camera.enabled = true;
		cameraMatinees[2].Play();
		FadeUI.In(fadeTime);
		
		PLAYER011.SetAnimation("n2s2mdl1magolo_head");
		PLAYER012.SetAnimation("n2s2mdl1magolo_body");
		PLAYER011.SetMorph(0);
		PLAYER012.SetMorph(0);

		lenght = Game.Sound2D("Personajes/Magolo/n2s1a2magolo", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[2].Stop();
		cameraMatinees[2].camera.enabled = false;
		
		cameraMatinees[3].camera.enabled = true;
		cameraMatinees[3].Play();
		FadeUI.In(fadeTime);
		
		NPC01.SetAnimation("apunta");
		
		lenght = Game.Sound2D("Personajes/Guía/n2s1a2guia", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[3].Stop();
		cameraMatinees[3].camera.enabled = false;

		cameraMatinees[4].camera.enabled = true;
		cameraMatinees[4].Play();
		FadeUI.In(fadeTime);

		// The last guide clip is started, but only one frame passes before the intro image
		// appears, so the clip plays under the image rather than being waited on.
		NPC01.SetAnimation("apunta");
		
		lenght = Game.Sound2D("Personajes/Guía/n2s1a3guia", 1.0f, 1.0f);
		yield return null;

		generarImagenInit.Apply();
		yield return new WaitForSeconds(1.0f);
		while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0) yield return null;
		
		Game.Sound2D(Game.SndValidate, 1.5f, 1.0f); yield return null;
		Game.Sound2D(Game.SndSlideIn, 1.0f, 1.0f);
		
		Transform tr = generarImagenInit.transform;
		foreach(Transform t in tr) {
			t.GetComponent<CanvasController>().DisableManual(t);
		}
		
		yield return null;
		
		AudioGlobal.Stop();
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		
		// Shot 4, opened before the intro image, is closed only here, after confirmation and the
		// fade out.
		cameraMatinees[4].Stop();
		cameraMatinees[4].camera.enabled = false;
		
		yield return new WaitForSeconds(1.0f);
		
		// The player is reactivated and the camera placed at the same fixed local offset used by
		// the other sequences.
		player.gameObject.SetActive(true);
		Camera.main.transform.localPosition = new Vector3(-0.1f,1.2f,-0.6f);
		
		FadeUI.In();
		while(!FadeUI.IsDone) yield return null;
		
		// Situacion 1
		AudioGlobal.Play(AudioGlobal.Clip.Situacion1);
		Game.Paused = false;
		HUDSituacion1.Show(true);
		HUDPuntaje.Show();
		HUDBombillos.Show(false);
		HUDElectricidad.Show(false);
		HUDGrifos.Show(false);
		HUDReciclaje.Show(false);
		// Same exit rule as the other sequences: 9 points or O held.
		while(EventoBombilla.Score < 9 && !Input.GetKey(KeyCode.O)) {yield return null;}
		
		yield return new WaitForSeconds(1.0f);
		
		Game.Paused = true;
		
		generarImagenEnd.Apply();
		yield return new WaitForSeconds(1.0f);
		while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0) yield return null;
		
		Game.Sound2D(Game.SndValidate, 1.5f, 1.0f); yield return null;
		Game.Sound2D(Game.SndSlideIn, 1.0f, 1.0f);
		
		tr = generarImagenEnd.transform;
		foreach(Transform t in tr) {
			t.GetComponent<CanvasController>().DisableManual(t);
		}
		HUDPuntaje.Hide();
		HUDBombillos.Hide();
		HUDElectricidad.Hide();
		HUDGrifos.Hide();
		HUDReciclaje.Hide();
		AudioGlobal.Stop();
		yield return new WaitForSeconds(1.0f);
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		
		// End
		
		Game.GetBackupPlayer(player);
		
		player.gameObject.SetActive(false);
		
		// Closing shots use camera 4 twice in a row, fully closed and reopened between the two
		// clips, before camera 5.
		cameraMatinees[4].camera.enabled = true;
		cameraMatinees[4].Play();
		FadeUI.In(fadeTime);
		
		PLAYER011.SetAnimation("n2s2mdl1magolo_head");
		PLAYER012.SetAnimation("n2s2mdl1magolo_body");
		PLAYER011.SetMorph(0);
		PLAYER012.SetMorph(0);
		
		lenght = Game.Sound2D("Personajes/Magolo/n2s1a3magolo", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[4].Stop();
		cameraMatinees[4].camera.enabled = false;
		
		cameraMatinees[4].camera.enabled = true;
		cameraMatinees[4].Play();
		FadeUI.In(fadeTime);
		
		NPC01.SetAnimation("apunta");
		
		lenght = Game.Sound2D("Personajes/Guía/n2s1a4guia", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[4].Stop();
		cameraMatinees[4].camera.enabled = false;
		
		cameraMatinees[5].camera.enabled = true;
		cameraMatinees[5].Play();
		FadeUI.In(fadeTime);
		
		// Music restarts only for the final shot on camera 5.
		AudioGlobal.Play(AudioGlobal.Clip.Matinee1);
		
		PLAYER011.SetAnimation("n2s2mdl1magolo_head");
		PLAYER012.SetAnimation("n2s2mdl1magolo_body");
		PLAYER011.SetMorph(0);
		PLAYER012.SetMorph(0);
		
		lenght = Game.Sound2D("Personajes/Magolo/n2s1a4magolo", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);
		
		AudioGlobal.Stop();
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		
		cameraMatinees[5].Stop();
		cameraMatinees[5].camera.enabled = false;
		
		playerMatineeReference.gameObject.SetActive(false);
		player.gameObject.SetActive(true);
		// The player returns to the position saved at the start; the camera is then taken from
		// Game's backup.
		player.position = pos;
		
		Game.GetBackupCamera(Camera.main.transform);
		
		FadeUI.In(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		
		AudioGlobal.Play(AudioGlobal.Clip.General);
		
		Game.Paused = false;
		
		HUDPuntaje.Show();
		HUDTareas.Show(false);
		HUDBasuras.Show(false);
		HUDPanel.Show();
		
		IsDone = true;
		Nivel1.IsMatinee = false;
		Nivel1.Matinee = 0;
	}



	/// <summary>
	/// Sequence for Game.Nivel3: opening shots on cameras 0 to 5 alternating PLAYER011/PLAYER012
	/// with NPC03 and NPC04, the task, then one closing shot on camera 5. The matinee reference is
	/// hidden for the task and shown again for the closing shot; position and rotation are both
	/// restored at the end.
	/// </summary>
	IEnumerator IStartMatineeN3() {
		float fadeTime = 0.5f;
		float lenght = 0.0f;
		
		AudioGlobal.Stop();
		yield return new WaitForSeconds(1);
		
		HUDPuntaje.Hide();
		HUDTareas.Hide();
		HUDBasuras.Hide();
		HUDPanel.Hide();
		
		FadeUI.Out();
		while(!FadeUI.IsDone) yield return null;
		
		AudioGlobal.Play(AudioGlobal.Clip.Matinee1);
		
		Game.SetBackupPlayer(player);
		Game.SetBackupCamera(Camera.main.transform);
		
		Vector3 pos = player.position;
		Quaternion quat = player.rotation;
		
		Game.CopyFrom(player,playerCasaReference);
		player.gameObject.SetActive(false);
		playerMatineeReference.gameObject.SetActive(true);
		yield return null;
		
		cameraMatinees[0].camera.enabled = true;
		cameraMatinees[0].Play();
		FadeUI.In(fadeTime);
		
		PLAYER011.SetAnimation("n2s2mdl1magolo_head");
		PLAYER012.SetAnimation("n2s2mdl1magolo_body");
		PLAYER011.SetMorph(0);
		PLAYER012.SetMorph(0);
		
		lenght = Game.Sound2D("Personajes/Magolo/n3s1a1magolo", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[0].Stop();
		cameraMatinees[0].camera.enabled = false;
		
		cameraMatinees[1].camera.enabled = true;
		cameraMatinees[1].Play();
		FadeUI.In(fadeTime);
		
		NPC03.SetAnimation("saludo");
		yield return null;
		NPC03.ResetAnimation("saludo");
		
		lenght = Game.Sound2D("Personajes/Madre Campesina/n3s1a1madre", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[1].Stop();
		cameraMatinees[1].camera.enabled = false;
		
		cameraMatinees[2].camera.enabled = true;
		cameraMatinees[2].Play();
		FadeUI.In(fadeTime);
		
		PLAYER011.SetAnimation("n2s2mdl1magolo_head");
		PLAYER012.SetAnimation("n2s2mdl1magolo_body");
		PLAYER011.SetMorph(0);
		PLAYER012.SetMorph(0);
		
		lenght = Game.Sound2D("Personajes/Magolo/n3s1a2magolo", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[2].Stop();
		cameraMatinees[2].camera.enabled = false;
		
		cameraMatinees[3].camera.enabled = true;
		cameraMatinees[3].Play();
		FadeUI.In(fadeTime);
		
		NPC03.SetAnimation("loop02");
		yield return null;
		NPC03.ResetAnimation("loop02");
		
		lenght = Game.Sound2D("Personajes/Madre Campesina/n3s1a2madre", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);

		// Camera 4 opens straight after the clip with no fade out in between; camera 3 keeps
		// running until it is stopped after the intro image.
		cameraMatinees[4].camera.enabled = true;
		cameraMatinees[4].Play();
		FadeUI.In(fadeTime);

		PLAYER011.SetAnimation("n2s2mdl1magolo_head");
		PLAYER012.SetAnimation("n2s2mdl1magolo_body");
		PLAYER011.SetMorph(0);
		PLAYER012.SetMorph(0);
		
		lenght = Game.Sound2D("Personajes/Magolo/n3s1a3magolo", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[4].Stop();
		cameraMatinees[4].camera.enabled = false;
		
		cameraMatinees[5].camera.enabled = true;
		cameraMatinees[5].Play();
		FadeUI.In(fadeTime);
		
		NPC04.SetAnimation("loop02");
		yield return null;
		NPC04.ResetAnimation("loop02");
		
		lenght = Game.Sound2D("Personajes/Niña Campesina/n3s1a1ninia", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);
		
		// Camera 5 is enabled and played again right after the NPC04 clip, again with no fade out
		// first.
		cameraMatinees[5].camera.enabled = true;
		cameraMatinees[5].Play();
		FadeUI.In(fadeTime);
		
		PLAYER011.SetAnimation("n2s2mdl1magolo_head");
		PLAYER012.SetAnimation("n2s2mdl1magolo_body");
		PLAYER011.SetMorph(0);
		PLAYER012.SetMorph(0);
		
		lenght = Game.Sound2D("Personajes/Magolo/n3s1a4magolo", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[5].Stop();
		cameraMatinees[5].camera.enabled = false;

		// All shots here are closed and the screen faded out when the intro image is applied.
		generarImagenInit.Apply();
		yield return new WaitForSeconds(1.0f);
		while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0) yield return null;
		
		Game.Sound2D(Game.SndValidate, 1.5f, 1.0f); yield return null;
		Game.Sound2D(Game.SndSlideIn, 1.0f, 1.0f);
		
		Transform tr = generarImagenInit.transform;
		foreach(Transform t in tr) {
			t.GetComponent<CanvasController>().DisableManual(t);
		}
		
		yield return null;
		
		AudioGlobal.Stop();
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		// Camera 3, enabled since the opening, is stopped now.
		cameraMatinees[3].Stop();
		cameraMatinees[3].camera.enabled = false;
		
		yield return new WaitForSeconds(1.0f);
		
		// In this sequence the matinee reference is hidden when the player takes over for the
		// task.
		playerMatineeReference.gameObject.SetActive(false);
		player.gameObject.SetActive(true);
		Camera.main.transform.localPosition = new Vector3(-0.1f,1.2f,-0.6f);
		
		FadeUI.In();
		while(!FadeUI.IsDone) yield return null;
		
		// Situacion 1
		AudioGlobal.Play(AudioGlobal.Clip.Situacion1);
		Game.Paused = false;
		HUDSituacion1.Show(true);
		HUDPuntaje.Show();
		HUDBombillos.Show(false);
		HUDElectricidad.Show(false);
		HUDGrifos.Show(false);
		HUDReciclaje.Show(false);
		while(EventoBombilla.Score < 9 && !Input.GetKey(KeyCode.O)) {yield return null;}
		
		yield return new WaitForSeconds(1.0f);
		
		Game.Paused = true;
		
		generarImagenEnd.Apply();
		yield return new WaitForSeconds(1.0f);
		while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0) yield return null;
		
		Game.Sound2D(Game.SndValidate, 1.5f, 1.0f); yield return null;
		Game.Sound2D(Game.SndSlideIn, 1.0f, 1.0f);
		
		tr = generarImagenEnd.transform;
		foreach(Transform t in tr) {
			t.GetComponent<CanvasController>().DisableManual(t);
		}
		HUDPuntaje.Hide();
		HUDBombillos.Hide();
		HUDElectricidad.Hide();
		HUDGrifos.Hide();
		HUDReciclaje.Hide();
		AudioGlobal.Stop();
		yield return new WaitForSeconds(1.0f);
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		
		// End

		playerMatineeReference.gameObject.SetActive(true);

		// A single closing shot on camera 5 holds both farewells, each clip waited on in full.
		cameraMatinees[5].camera.enabled = true;
		cameraMatinees[5].Play();
		FadeUI.In(fadeTime);

		AudioGlobal.Play(AudioGlobal.Clip.Matinee1);

		NPC03.SetAnimation("despedida");
		yield return null;
		NPC03.ResetAnimation("despedida");
		
		lenght = Game.Sound2D("Personajes/Niña Campesina/n3s1a2ninia", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);
		
		NPC04.SetAnimation("despedida");
		yield return null;
		NPC04.ResetAnimation("despedida");
		
		lenght = Game.Sound2D("Personajes/Niña Campesina/n3s1a1vaca", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);
		
		AudioGlobal.Stop();

		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;

		cameraMatinees[5].Stop();
		cameraMatinees[5].camera.enabled = false;

		playerMatineeReference.gameObject.SetActive(false);
		player.gameObject.SetActive(true);
		// Position and rotation saved at the start are both written back before the camera backup
		// is applied.
		player.position = pos;
		player.rotation = quat;

		Game.GetBackupCamera(Camera.main.transform);
		
		FadeUI.In(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		
		AudioGlobal.Play(AudioGlobal.Clip.General);
		
		Game.Paused = false;
		
		HUDPuntaje.Show();
		HUDTareas.Show(false);
		HUDBasuras.Show(false);
		HUDPanel.Show();
		
		IsDone = true;
		Nivel1.IsMatinee = false;
		Nivel1.Matinee = 0;
	}



	/// <summary>
	/// Sequence for Game.Nivel4: two opening shots on cameras 0 and 2, the intro image, the task
	/// and the end image, with no closing shots; gameplay is restored right after the end image
	/// fades out.
	/// </summary>
	IEnumerator IStartMatineeN4() {
		float fadeTime = 0.5f;
		float lenght = 0.0f;
		
		AudioGlobal.Stop();
		yield return new WaitForSeconds(1);
		
		HUDPuntaje.Hide();
		HUDTareas.Hide();
		HUDBasuras.Hide();
		HUDPanel.Hide();
		
		FadeUI.Out();
		while(!FadeUI.IsDone) yield return null;
		
		AudioGlobal.Play(AudioGlobal.Clip.Matinee1);
		
		Game.SetBackupPlayer(player);
		Game.SetBackupCamera(Camera.main.transform);
		
		Vector3 pos = player.position;
		Quaternion quat = player.rotation;
		
		Game.CopyFrom(player,playerCasaReference);
		player.gameObject.SetActive(false);
		playerMatineeReference.gameObject.SetActive(true);
		yield return null;
		
		cameraMatinees[0].camera.enabled = true;
		cameraMatinees[0].Play();
		FadeUI.In(fadeTime);
		
		PLAYER011.SetAnimation("n2s2mdl1magolo_head");
		PLAYER012.SetAnimation("n2s2mdl1magolo_body");
		PLAYER011.SetMorph(0);
		PLAYER012.SetMorph(0);
		
		lenght = Game.Sound2D("Personajes/Magolo/n4s1a1magolo", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[0].Stop();
		cameraMatinees[0].camera.enabled = false;

		// The second shot uses camera 2; camera 1 is not opened in this sequence.
		cameraMatinees[2].camera.enabled = true;
		cameraMatinees[2].Play();
		FadeUI.In(fadeTime);

		PLAYER011.SetAnimation("n2s2mdl1magolo_head");
		PLAYER012.SetAnimation("n2s2mdl1magolo_body");
		PLAYER011.SetMorph(0);
		PLAYER012.SetMorph(0);
		
		lenght = Game.Sound2D("Personajes/Magolo/n4s1a2magolo", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[2].Stop();
		cameraMatinees[2].camera.enabled = false;

		// One frame after shot 2 closes, the intro image is applied on the covered screen.
		yield return null;

		generarImagenInit.Apply();
		yield return new WaitForSeconds(1.0f);
		while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0) yield return null;
		
		Game.Sound2D(Game.SndValidate, 1.5f, 1.0f); yield return null;
		Game.Sound2D(Game.SndSlideIn, 1.0f, 1.0f);
		
		Transform tr = generarImagenInit.transform;
		foreach(Transform t in tr) {
			t.GetComponent<CanvasController>().DisableManual(t);
		}
		
		yield return null;
		
		AudioGlobal.Stop();
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[3].Stop();
		cameraMatinees[3].camera.enabled = false;
		
		yield return new WaitForSeconds(1.0f);
		
		// Player on and matinee reference off before the task; the reference stays off through the
		// restore.
		player.gameObject.SetActive(true);
		playerMatineeReference.gameObject.SetActive(false);
		Camera.main.transform.localPosition = new Vector3(-0.1f,1.2f,-0.6f);
		
		FadeUI.In();
		while(!FadeUI.IsDone) yield return null;
		
		// Situacion 1
		AudioGlobal.Play(AudioGlobal.Clip.Situacion1);
		Game.Paused = false;
		HUDSituacion1.Show(true);
		HUDPuntaje.Show();
		HUDBombillos.Show(false);
		HUDElectricidad.Show(false);
		HUDGrifos.Show(false);
		HUDReciclaje.Show(false);
		while(EventoBombilla.Score < 9 && !Input.GetKey(KeyCode.O)) {yield return null;}
		
		yield return new WaitForSeconds(1.0f);
		
		Game.Paused = true;
		
		generarImagenEnd.Apply();
		yield return new WaitForSeconds(1.0f);
		while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0) yield return null;
		
		Game.Sound2D(Game.SndValidate, 1.5f, 1.0f); yield return null;
		Game.Sound2D(Game.SndSlideIn, 1.0f, 1.0f);
		
		tr = generarImagenEnd.transform;
		foreach(Transform t in tr) {
			t.GetComponent<CanvasController>().DisableManual(t);
		}
		HUDPuntaje.Hide();
		HUDBombillos.Hide();
		HUDElectricidad.Hide();
		HUDGrifos.Hide();
		HUDReciclaje.Hide();
		AudioGlobal.Stop();
		yield return new WaitForSeconds(1.0f);
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		
		// End

		playerMatineeReference.gameObject.SetActive(false);
		// Position and rotation saved at the start are restored directly after the end image.
		player.gameObject.SetActive(true);
		player.position = pos;
		player.rotation = quat;
		
		Game.GetBackupCamera(Camera.main.transform);
		
		FadeUI.In(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		
		AudioGlobal.Play(AudioGlobal.Clip.General);
		
		Game.Paused = false;
		
		HUDPuntaje.Show();
		HUDTareas.Show(false);
		HUDBasuras.Show(false);
		HUDPanel.Show();
		
		IsDone = true;
		Nivel1.IsMatinee = false;
		Nivel1.Matinee = 0;
	}



	/// <summary>
	/// Sequence for Game.Nivel5, following the Game.Nivel3 shot order and voice clips but animating
	/// NPC05 and NPC02; the matinee reference stays active through the task, and the closing shot
	/// on camera 5 comes straight after the end image.
	/// </summary>
	IEnumerator IStartMatineeN5() {
		float fadeTime = 0.5f;
		float lenght = 0.0f;
		
		AudioGlobal.Stop();
		yield return new WaitForSeconds(1);
		
		HUDPuntaje.Hide();
		HUDTareas.Hide();
		HUDBasuras.Hide();
		HUDPanel.Hide();
		
		FadeUI.Out();
		while(!FadeUI.IsDone) yield return null;
		
		AudioGlobal.Play(AudioGlobal.Clip.Matinee1);
		
		Game.SetBackupPlayer(player);
		Game.SetBackupCamera(Camera.main.transform);
		
		Vector3 pos = player.position;
		Quaternion quat = player.rotation;
		
		Game.CopyFrom(player,playerCasaReference);
		player.gameObject.SetActive(false);
		playerMatineeReference.gameObject.SetActive(true);
		yield return null;
		
		cameraMatinees[0].camera.enabled = true;
		cameraMatinees[0].Play();
		FadeUI.In(fadeTime);
		
		PLAYER011.SetAnimation("n2s2mdl1magolo_head");
		PLAYER012.SetAnimation("n2s2mdl1magolo_body");
		PLAYER011.SetMorph(0);
		PLAYER012.SetMorph(0);
		
		lenght = Game.Sound2D("Personajes/Magolo/n3s1a1magolo", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[0].Stop();
		cameraMatinees[0].camera.enabled = false;
		
		cameraMatinees[1].camera.enabled = true;
		cameraMatinees[1].Play();
		FadeUI.In(fadeTime);
		
		// The clip starts in the same frame as the gesture; the reset comes one frame later, and
		// the hold covers the clip length from there.
		NPC05.SetAnimation("Hola");
		lenght = Game.Sound2D("Personajes/Madre Campesina/n3s1a1madre", 1.0f, 1.0f);
		yield return null;
		NPC05.ResetAnimation("Hola");
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[1].Stop();
		cameraMatinees[1].camera.enabled = false;
		
		cameraMatinees[2].camera.enabled = true;
		cameraMatinees[2].Play();
		FadeUI.In(fadeTime);
		
		PLAYER011.SetAnimation("n2s2mdl1magolo_head");
		PLAYER012.SetAnimation("n2s2mdl1magolo_body");
		PLAYER011.SetMorph(0);
		PLAYER012.SetMorph(0);
		
		lenght = Game.Sound2D("Personajes/Magolo/n3s1a2magolo", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[2].Stop();
		cameraMatinees[2].camera.enabled = false;
		
		cameraMatinees[3].camera.enabled = true;
		cameraMatinees[3].Play();
		FadeUI.In(fadeTime);
		
		NPC05.SetAnimation("SiMagolo");
		lenght = Game.Sound2D("Personajes/Madre Campesina/n3s1a2madre", 1.0f, 1.0f);
		yield return null;
		NPC05.ResetAnimation("SiMagolo");
		yield return new WaitForSeconds(lenght);
		
		// As in the Game.Nivel3 sequence, camera 4 opens without a fade out and camera 3 keeps
		// running until after the intro image.
		cameraMatinees[4].camera.enabled = true;
		cameraMatinees[4].Play();
		FadeUI.In(fadeTime);
		
		PLAYER011.SetAnimation("n2s2mdl1magolo_head");
		PLAYER012.SetAnimation("n2s2mdl1magolo_body");
		PLAYER011.SetMorph(0);
		PLAYER012.SetMorph(0);
		
		lenght = Game.Sound2D("Personajes/Magolo/n3s1a3magolo", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[4].Stop();
		cameraMatinees[4].camera.enabled = false;
		
		cameraMatinees[5].camera.enabled = true;
		cameraMatinees[5].Play();
		FadeUI.In(fadeTime);
		
		NPC05.SetAnimation("SiMagolo");
		lenght = Game.Sound2D("Personajes/Niña Campesina/n3s1a1ninia", 1.0f, 1.0f);
		yield return null;
		NPC05.ResetAnimation("SiMagolo");
		yield return new WaitForSeconds(lenght);

		// Camera 5 is enabled and played again with no fade out before it.
		cameraMatinees[5].camera.enabled = true;
		cameraMatinees[5].Play();
		FadeUI.In(fadeTime);
		
		PLAYER011.SetAnimation("n2s2mdl1magolo_head");
		PLAYER012.SetAnimation("n2s2mdl1magolo_body");
		PLAYER011.SetMorph(0);
		PLAYER012.SetMorph(0);
		
		lenght = Game.Sound2D("Personajes/Magolo/n3s1a4magolo", 1.0f, 1.0f);
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		cameraMatinees[5].Stop();
		cameraMatinees[5].camera.enabled = false;
		
		generarImagenInit.Apply();
		yield return new WaitForSeconds(1.0f);
		while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0) yield return null;
		
		Game.Sound2D(Game.SndValidate, 1.5f, 1.0f); yield return null;
		Game.Sound2D(Game.SndSlideIn, 1.0f, 1.0f);
		
		Transform tr = generarImagenInit.transform;
		foreach(Transform t in tr) {
			t.GetComponent<CanvasController>().DisableManual(t);
		}
		
		yield return null;
		
		AudioGlobal.Stop();
		
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		
		cameraMatinees[3].Stop();
		cameraMatinees[3].camera.enabled = false;
		
		yield return new WaitForSeconds(1.0f);
		
		player.gameObject.SetActive(true);
		Camera.main.transform.localPosition = new Vector3(-0.1f,1.2f,-0.6f);
		
		FadeUI.In();
		while(!FadeUI.IsDone) yield return null;
		
		// Situacion 1
		AudioGlobal.Play(AudioGlobal.Clip.Situacion1);
		Game.Paused = false;
		HUDSituacion1.Show(true);
		HUDPuntaje.Show();
		HUDBombillos.Show(false);
		HUDElectricidad.Show(false);
		HUDGrifos.Show(false);
		HUDReciclaje.Show(false);
		// Same 9-point or O-key exit as the other sequences.
		while(EventoBombilla.Score < 9 && !Input.GetKey(KeyCode.O)) {
			yield return null;
		}

		yield return new WaitForSeconds(1.0f);
		
		Game.Paused = true;
		
		generarImagenEnd.Apply();
		yield return new WaitForSeconds(1.0f);
		while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0) yield return null;
		
		Game.Sound2D(Game.SndValidate, 1.5f, 1.0f); yield return null;
		Game.Sound2D(Game.SndSlideIn, 1.0f, 1.0f);
		
		tr = generarImagenEnd.transform;
		foreach(Transform t in tr) {
			t.GetComponent<CanvasController>().DisableManual(t);
		}
		HUDPuntaje.Hide();
		HUDBombillos.Hide();
		HUDElectricidad.Hide();
		HUDGrifos.Hide();
		HUDReciclaje.Hide();
		AudioGlobal.Stop();
		yield return new WaitForSeconds(1.0f);
		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		
		// The closing shot opens directly after the end image's fade out, with the matinee
		// reference still active from the opening.
		cameraMatinees[5].camera.enabled = true;
		cameraMatinees[5].Play();
		FadeUI.In(fadeTime);
		
		AudioGlobal.Play(AudioGlobal.Clip.Matinee1);
		
		NPC05.SetAnimation("Chao");
		lenght = Game.Sound2D("Personajes/Niña Campesina/n3s1a2ninia", 1.0f, 1.0f);
		yield return null;
		NPC05.ResetAnimation("Chao");
		yield return new WaitForSeconds(lenght);
		
		// NPC02 gets the same set, one frame, reset pattern before its clip is waited on.
		NPC02.SetAnimation("Chao");
		lenght = Game.Sound2D("Personajes/Niña Campesina/n3s1a1vaca", 1.0f, 1.0f);
		yield return null;
		NPC02.ResetAnimation("Chao");
		yield return new WaitForSeconds(lenght);
		
		AudioGlobal.Stop();

		FadeUI.Out(fadeTime);
		while(!FadeUI.IsDone) yield return null;

		cameraMatinees[5].Stop();
		cameraMatinees[5].camera.enabled = false;

		// End
		
		playerMatineeReference.gameObject.SetActive(false);
		player.gameObject.SetActive(true);
		// Position and rotation saved at the start are written back, followed by the camera
		// backup.
		player.position = pos;
		player.rotation = quat;
		
		Game.GetBackupCamera(Camera.main.transform);
		
		FadeUI.In(fadeTime);
		while(!FadeUI.IsDone) yield return null;
		
		AudioGlobal.Play(AudioGlobal.Clip.General);
		
		Game.Paused = false;
		
		HUDPuntaje.Show();
		HUDTareas.Show(false);
		HUDBasuras.Show(false);
		HUDPanel.Show();
		
		IsDone = true;
		Nivel1.IsMatinee = false;
		Nivel1.Matinee = 0;
	}
}
