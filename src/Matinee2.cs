/*
 * Runs a scripted cutscene for the current level around a task phase, then hands control back to
 * normal play. Init resets the shared EventoBombilla.Score and starts one of five coroutines,
 * chosen by the loaded scene's name. Each coroutine hides the HUD, stores the player and camera
 * through EllaTia.Game, swaps the tagged player for playerMatineeReference, and steps through
 * cameraMatinees by index, one shot at a time, between FadeUI fades. It then unpauses play until
 * Score reaches 9, shows an end image that waits for the C key or a touch, plays closing shots,
 * and restores the player, camera, HUD and level flags. Start must run before Init, since every
 * coroutine uses the cached player.
 */
using UnityEngine;
using System.Collections;

public class Matinee2 : MonoBehaviour
{
    /// <summary>
    /// Passed as the second argument to EllaTia.Game.CopyFrom, together with the gameplay player,
    /// just before that player is hidden for the cutscene.
    /// </summary>
    public Transform playerCasaReference;
    /// <summary>
    /// Shown in the gameplay player's place during the camera shots, and switched off again when
    /// the gameplay player returns.
    /// </summary>
    public Transform playerMatineeReference;
	
	/// <summary>
	/// Its Apply runs after the opening shots. Each of its direct children must carry a
	/// CanvasController, which is disabled once the C key or a touch is seen.
	/// </summary>
	public GenerarImagen generarImagenInit;
	/// <summary>
	/// Applied once Score reaches 9 and play is paused again. Its children are dismissed the same
	/// way as the intro image's, through CanvasController.DisableManual.
	/// </summary>
	public GenerarImagen generarImagenEnd;
	
	/// <summary>
	/// Optional. Only the level 1 coroutine touches it: that coroutine switches it on for the task
	/// phase and off again after the closing shots, and skips both steps when it is null.
	/// </summary>
	public GameObject itemEnabled;
	
	/// <summary>
	/// Shots are addressed by position. Levels 1, 2 and 5 read entries 0 to 6, level 3 reads 0 to 5
	/// and level 4 reads 0 to 4. A shorter array throws IndexOutOfRangeException mid-cutscene,
	/// which ends the coroutine with the HUD still hidden.
	/// </summary>
	public CameraMatinee[] cameraMatinees;
	
	/// <summary>
	/// Cached in Start from the object tagged Player. If no such object exists,
	/// FindGameObjectWithTag returns null and reading transform throws there.
	/// </summary>
	private Transform player;
	
	/// <summary>
	/// Static, so one value is shared by every Matinee2 instance and keeps its value across scene
	/// loads until something writes it.
	/// </summary>
	private static bool _isDone = false;
	public static bool IsDone
	{
		get{return _isDone;}
		set{_isDone = value;}
	}

	void Start ()
	{
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	void Update ()
	{
	}
	
	/// <summary>
	/// Returns at once. The chosen coroutine runs over many frames on this component, so
	/// deactivating or destroying its GameObject stops the cutscene partway through.
	/// </summary>
	public void Init()
	{
		// Reset first because each task phase waits for Score to reach 9. A value of 9 or more
		// left over from earlier play would end that phase the moment it began.
		EventoBombilla.Score = 0;
		// Matched by exact scene name against the five EllaTia.Game level names. Any other scene
		// starts nothing, though Score has already been set to 0.
		if (Application.loadedLevelName == EllaTia.Game.Nivel1)
			StartCoroutine(IStartMatineeN1());
		else if (Application.loadedLevelName == EllaTia.Game.Nivel2)
			StartCoroutine(IStartMatineeN2());
		else if (Application.loadedLevelName == EllaTia.Game.Nivel3)
			StartCoroutine(IStartMatineeN3());
		else if (Application.loadedLevelName == EllaTia.Game.Nivel4)
			StartCoroutine(IStartMatineeN4());
		else if (Application.loadedLevelName == EllaTia.Game.Nivel5)
			StartCoroutine(IStartMatineeN5());
	}
	
	/// <summary>
	/// Level 1: four opening shots on cameras 0 to 3, the intro image, a task phase with the litter
	/// panels, the end image, then three closing shots on cameras 4 to 6. The first three opening
	/// shots last as long as their voice clips; shot 3 and all closing shots wait for the camera's
	/// own time.
	/// </summary>
	IEnumerator IStartMatineeN1()
	{
		float fadeTime = 0.5f;
		
		// Receives the duration Sound2D returns, so a shot holds exactly as long as its voice
		// line. For example, a clip reporting 3.2 seconds keeps camera 0 on screen for 3.2 seconds
		// before the 0.5 second fade out starts.
		float length = 0f;
		
		AudioGlobal.Stop();
		
		// The music stops, then one second passes before the HUD goes and the screen fades, so the
		// gameplay view stays briefly in silence.
		yield return new WaitForSeconds(1f);
		
		HUDPuntaje.Hide();
		
		HUDTareas.Hide();
		HUDBasuras.Hide();
		
		HUDPanel.Hide();
		
		// No duration is given here, so FadeUI uses its own default. The while loop polls IsDone
		// once a frame, and nothing below runs until FadeUI reports it is done.
		FadeUI.Out();
		
		while(!FadeUI.IsDone)
			yield return null;
		
		// The NPC animations and turns are set while the screen is dark.
		NPC06.SetAnimation("loop01");
		NPC07.SetAnimation("loop01");

        NPC06.Rotate();
        NPC07.Rotate();

		AudioGlobal.Play(AudioGlobal.Clip.Matinee1);
				
		// Stores the gameplay player and camera so GetBackupPlayer and GetBackupCamera can put them
		// back.
		EllaTia.Game.SetBackupPlayer(player);
		EllaTia.Game.SetBackupCamera(Camera.main.transform);
		
		// pos is written back to the player after the closing shots. Level 3 is the only coroutine
		// that also writes quat back.
		Vector3 pos = player.position;
        Quaternion quat = player.rotation;
		
		// Runs while the player is still active, immediately before it is deactivated.
		EllaTia.Game.CopyFrom(player, playerCasaReference);
        player.gameObject.SetActive(false);

        playerMatineeReference.gameObject.SetActive(true);
		
		// One frame passes between swapping in playerMatineeReference and enabling the first
		// shot's camera.
		yield return null;
		
        // Every shot follows the same order: enable its camera, Play it, fade in, start the
        // animation and voice, wait, fade out and wait for the fade, then Stop and disable the
        // camera before the next one is enabled. This keeps a single matinee camera running at a
        // time.
        cameraMatinees[0].camera.enabled = true;
		cameraMatinees[0].Play();
		
		FadeUI.In(fadeTime);
		
		PLAYER011.SetAnimation("Hola");
		PLAYER012.SetAnimation("Hola");
		
		length = EllaTia.Game.Sound2D("Personajes/Magolo/n1s2a1magolo");
		
		yield return new WaitForSeconds(length);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;
		
        cameraMatinees[0].Stop();
        cameraMatinees[0].camera.enabled = false;

        cameraMatinees[1].camera.enabled = true;
		cameraMatinees[1].Play();
		
		FadeUI.In(fadeTime);
		
		// The name is set, one frame is yielded, and the same name is reset, so it stays set for
		// exactly one frame. The same pattern recurs for every NPC below, except NPC12.
		NPC07.SetAnimation("saludo");
		
		yield return null;
		
		NPC07.ResetAnimation("saludo");
		
		length = EllaTia.Game.Sound2D("Personajes/Mujer Extranjera/n1s2a1extranjera");
		
		yield return new WaitForSeconds(length);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[1].Stop();
		cameraMatinees[1].camera.enabled = false;

        cameraMatinees[2].camera.enabled = true;
		cameraMatinees[2].Play();
		
		FadeUI.In(fadeTime);
		
		PLAYER011.SetAnimation("Ayuda");
		PLAYER012.SetAnimation("Ayuda");
		
		length = EllaTia.Game.Sound2D("Personajes/Magolo/n1s2a2magolo");
		
		yield return new WaitForSeconds(length);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;
		
        cameraMatinees[2].Stop();
        cameraMatinees[2].camera.enabled = false;

        cameraMatinees[3].camera.enabled = true;
		cameraMatinees[3].Play();
		
		FadeUI.In(fadeTime);
		
		NPC06.SetAnimation("loop02");
		
		yield return null;
		
		NPC06.ResetAnimation("loop02");
		
		// The returned length is discarded. This shot lasts cameraMatinees[3].time instead, so the
		// camera track, not the clip, decides when the intro image appears.
		EllaTia.Game.Sound2D("Personajes/Hombre Extranjero/n1s2a1extranjero");
		
		yield return new WaitForSeconds(cameraMatinees[3].time);
		
		// The intro image appears while camera 3 is still running. Input is ignored for the next
		// second, so a touch or C press that is already in progress when the image appears does
		// not dismiss it at once.
		generarImagenInit.Apply();
		
		yield return new WaitForSeconds(1f);
		
		// GetKey tests whether C is held, not whether it was freshly pressed, and any touch count
		// above zero also passes. With neither, the loop waits indefinitely.
		while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0)
			yield return null;
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndValidate, 1.5f);
		
		yield return null;
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndSlideIn);
		
		// foreach over a Transform visits only its direct children. Each child needs a
		// CanvasController, or GetComponent returns null and DisableManual throws, halting the
		// cutscene.
		Transform tr = generarImagenInit.transform;
		foreach(Transform t in tr)
			t.GetComponent<CanvasController>().DisableManual(t);
		
		yield return null;
		
		// The intro music is cut before the fade to gameplay.
		AudioGlobal.Stop();
		
		FadeUI.Out(fadeTime);
		
		while(!FadeUI.IsDone)
			yield return null;
		
        cameraMatinees[3].Stop();
        cameraMatinees[3].camera.enabled = false;
		
		// One second passes on a dark screen before the gameplay player is swapped back in.
		yield return new WaitForSeconds(1f);

        player.gameObject.SetActive(true);

        playerMatineeReference.gameObject.SetActive(false);

        if (itemEnabled)
            itemEnabled.SetActive(true);

        FadeUI.In();
		
        while(!FadeUI.IsDone)
        yield return null;
		
		// Play resumes in this order: task music, unpause, then the score panel and the four
		// litter task panels.
		AudioGlobal.Play(AudioGlobal.Clip.Situacion1);
		EllaTia.Game.Paused = false;
		
		HUDPuntaje.Show();
		
		HUDSituacion2.Show(true);
		
		HUDBolsas.Show(false);
		HUDBotellas.Show(false);
		HUDDesperdicios.Show(false);
		HUDLatas.Show(false);
		
		// Polled once a frame. Other code must raise EventoBombilla.Score to 9 or more; until it
		// does, the coroutine stays here while the game runs. Once Score is 9, the loop exits on
		// the next check and one more second of play passes before the pause.
		while(EventoBombilla.Score < 9)
			yield return null;
		
		yield return new WaitForSeconds(1f);
		
		// The game is paused again before the end image is applied, and it stays paused through
		// the closing shots.
		EllaTia.Game.Paused = true;
		
		generarImagenEnd.Apply();
		
		yield return new WaitForSeconds(1f);
		
		while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0)
			yield return null;
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndValidate, 1.5f);
		
		yield return null;
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndSlideIn);
		
		tr = generarImagenEnd.transform;
		foreach(Transform t in tr)
			t.GetComponent<CanvasController>().DisableManual(t);
		
		// Only the litter panels are hidden here. HUDPuntaje keeps its state in this level, while
		// levels 3 and 4 hide it as well.
		HUDBolsas.Hide();
		HUDBotellas.Hide();
		HUDDesperdicios.Hide();
		HUDLatas.Hide();
		
		AudioGlobal.Stop();
		
		yield return new WaitForSeconds(1f);
		
		FadeUI.Out(fadeTime);
		
		while(!FadeUI.IsDone)
			yield return null;

        // EllaTia.Game applies the values stored at the start onto player. The player is then
        // hidden and playerMatineeReference is shown again for the closing shots.
        EllaTia.Game.GetBackupPlayer(player);

        player.gameObject.SetActive(false);
        playerMatineeReference.gameObject.SetActive(true);

        player.gameObject.SetActive(false);
		
        // Closing shots 4 to 6 each last their camera's time rather than the length of the voice
        // clip.
        cameraMatinees[4].camera.enabled = true;
		cameraMatinees[4].Play();
		
		FadeUI.In(fadeTime);
		
		PLAYER011.SetAnimation("Recuerden");
		PLAYER012.SetAnimation("Recuerden");
		
		EllaTia.Game.Sound2D("Personajes/Magolo/n1s2a3magolo");
		
		yield return new WaitForSeconds(cameraMatinees[4].time);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[4].Stop();
        cameraMatinees[4].camera.enabled = false;

        cameraMatinees[5].camera.enabled = true;
		cameraMatinees[5].Play();
		
		FadeUI.In(fadeTime);
		
		// The closing music starts with shot 5 and is started again for shot 6. It is stopped
		// after shot 6, before the final fade.
		AudioGlobal.Play(AudioGlobal.Clip.Matinee2);
		
		NPC07.SetAnimation("despedida");
		
		yield return null;
		
		NPC07.ResetAnimation("despedida");
		
		EllaTia.Game.Sound2D("Personajes/Mujer Extranjera/n1s2a2extranjera");
		
		yield return new WaitForSeconds(cameraMatinees[5].time);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[5].Stop();
        cameraMatinees[5].camera.enabled = false;

        cameraMatinees[6].camera.enabled = true;
		cameraMatinees[6].Play();
		
		FadeUI.In(fadeTime);
		
		AudioGlobal.Play(AudioGlobal.Clip.Matinee2);
		
		NPC06.SetAnimation("despedida");
		
		yield return null;
		
		NPC06.ResetAnimation("despedida");
		
		EllaTia.Game.Sound2D("Personajes/Hombre Extranjero/n1s2a2extranjero");
		
		yield return new WaitForSeconds(cameraMatinees[6].time);
		
		AudioGlobal.Stop();
		
		FadeUI.Out(fadeTime);
		
        while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[6].Stop();
        cameraMatinees[6].camera.enabled = false;

        // The cutscene object goes away, and the gameplay player returns to the position saved
        // before the cutscene. After that, the camera takes its stored backup.
        playerMatineeReference.gameObject.SetActive(false);
        player.gameObject.SetActive(true);

        player.position = pos;
		
		EllaTia.Game.GetBackupCamera(Camera.main.transform);
		
		// Switched off again here, so itemEnabled is on only for the task phase.
		if (itemEnabled)
            itemEnabled.SetActive(false);
		
		FadeUI.In(fadeTime);
		
        while(!FadeUI.IsDone)
        yield return null;
		
		// Back to normal play: general music, unpause, and the HUD panels hidden at the start are
		// shown again.
		AudioGlobal.Play(AudioGlobal.Clip.General);
		EllaTia.Game.Paused = false;
		
		HUDPuntaje.Show();
		
		HUDTareas.Show(false);
		HUDBasuras.Show(false);
		
		HUDPanel.Show();
		
		// Each of the five coroutines ends with these same three writes, whichever level is
		// loaded: Matinee1.IsDone becomes true and the Nivel1 matinee fields are cleared.
		Matinee1.IsDone = true;
		
		EllaTia.Nivel1.IsMatinee = false;
		EllaTia.Nivel1.Matinee = 0;
	}
	
	/// <summary>
	/// Same structure as level 1, but with different NPC animation names and no use of itemEnabled.
	/// Every shot here is timed by its camera's time; Sound2D's return value is never read. NPC06
	/// and NPC07 turn one frame after the player swap rather than before the music.
	/// </summary>
	IEnumerator IStartMatineeN2()
	{
		float fadeTime = 0.5f;
		
		AudioGlobal.Stop();
		
		yield return new WaitForSeconds(1f);
		
		HUDPuntaje.Hide();
		
		HUDTareas.Hide();
		HUDBasuras.Hide();
		
		HUDPanel.Hide();
		
		FadeUI.Out();
		
		while(!FadeUI.IsDone)
			yield return null;
					
		AudioGlobal.Play(AudioGlobal.Clip.Matinee1);
				
		EllaTia.Game.SetBackupPlayer(player);
		EllaTia.Game.SetBackupCamera(Camera.main.transform);
		
		Vector3 pos = player.position;
        Quaternion quat = player.rotation;
		
		EllaTia.Game.CopyFrom(player, playerCasaReference);
        player.gameObject.SetActive(false);

        playerMatineeReference.gameObject.SetActive(true);
		
		yield return null;

        NPC06.Rotate();
        NPC07.Rotate();

        cameraMatinees[0].camera.enabled = true;
		cameraMatinees[0].Play();
		
		FadeUI.In(fadeTime);
		
		PLAYER011.SetAnimation("Hola");
		PLAYER012.SetAnimation("Hola");

        // The clip's length does not affect timing here; the wait below uses the camera's time.
        EllaTia.Game.Sound2D("Personajes/Magolo/n1s2a1magolo");
		
		yield return new WaitForSeconds(cameraMatinees[0].time);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[0].Stop();
        cameraMatinees[0].camera.enabled = false;

        cameraMatinees[1].camera.enabled = true;
		cameraMatinees[1].Play();
		
		FadeUI.In(fadeTime);
		
		NPC07.SetAnimation("Hola");

        EllaTia.Game.Sound2D("Personajes/Mujer Extranjera/n1s2a1extranjera");
		
		yield return null;
		
		NPC07.ResetAnimation("Hola");
		
		yield return new WaitForSeconds(cameraMatinees[1].time);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[1].Stop();
        cameraMatinees[1].camera.enabled = false;

        cameraMatinees[2].camera.enabled = true;
		cameraMatinees[2].Play();
		
		FadeUI.In(fadeTime);
		
		PLAYER011.SetAnimation("Ayuda");
		PLAYER012.SetAnimation("Ayuda");

        EllaTia.Game.Sound2D("Personajes/Magolo/n1s2a2magolo");
		
		yield return new WaitForSeconds(cameraMatinees[2].time);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;
		
        cameraMatinees[2].Stop();
        cameraMatinees[2].camera.enabled = false;

        cameraMatinees[3].camera.enabled = true;
		cameraMatinees[3].Play();
		
		FadeUI.In(fadeTime);
		
		NPC06.SetAnimation("SiMagolo");

        EllaTia.Game.Sound2D("Personajes/Hombre Extranjero/n1s2a1extranjero");
		
		yield return null;
		
		NPC06.ResetAnimation("SiMagolo");
		
		yield return new WaitForSeconds(cameraMatinees[3].time);
		
		generarImagenInit.Apply();
		
		yield return new WaitForSeconds(1f);
		
		while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0)
			yield return null;
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndValidate, 1.5f);
		
		yield return null;
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndSlideIn);
		
		Transform tr = generarImagenInit.transform;
		foreach(Transform t in tr)
			t.GetComponent<CanvasController>().DisableManual(t);
		
		yield return null;
		
		AudioGlobal.Stop();
		
		FadeUI.Out(fadeTime);
		
		while(!FadeUI.IsDone)
			yield return null;
		
        cameraMatinees[3].Stop();
        cameraMatinees[3].camera.enabled = false;
		
		yield return new WaitForSeconds(1f);
		
        player.gameObject.SetActive(true);

        playerMatineeReference.gameObject.SetActive(false);
		
        FadeUI.In();
		
        while(!FadeUI.IsDone)
        yield return null;
		
		AudioGlobal.Play(AudioGlobal.Clip.Situacion1);
		EllaTia.Game.Paused = false;
		
		HUDPuntaje.Show();
		
		HUDSituacion2.Show(true);
		
		HUDBolsas.Show(false);
		HUDBotellas.Show(false);
		HUDDesperdicios.Show(false);
		HUDLatas.Show(false);
		
		while(EventoBombilla.Score < 9)
			yield return null;
		
		yield return new WaitForSeconds(1f);
		
		EllaTia.Game.Paused = true;
		
		generarImagenEnd.Apply();
		
		yield return new WaitForSeconds(1f);
		
		while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0)
			yield return null;
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndValidate, 1.5f);
		
		yield return null;
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndSlideIn);
		
		tr = generarImagenEnd.transform;
		foreach(Transform t in tr)
			t.GetComponent<CanvasController>().DisableManual(t);
		
		HUDBolsas.Hide();
		HUDBotellas.Hide();
		HUDDesperdicios.Hide();
		HUDLatas.Hide();
		
		AudioGlobal.Stop();
		
		yield return new WaitForSeconds(1f);
		
		FadeUI.Out(fadeTime);
		
		while(!FadeUI.IsDone)
			yield return null;

          // The backup values go back onto player before it is hidden for the closing shots, as in
          // level 1.
          EllaTia.Game.GetBackupPlayer(player);

          player.gameObject.SetActive(false);
          playerMatineeReference.gameObject.SetActive(true);

          player.gameObject.SetActive(false);
		
        cameraMatinees[4].camera.enabled = true;
		cameraMatinees[4].Play();
		
		FadeUI.In(fadeTime);
		
		PLAYER011.SetAnimation("Recuerden");
		PLAYER012.SetAnimation("Recuerden");
		
		EllaTia.Game.Sound2D("Personajes/Magolo/n1s2a3magolo");
		
		yield return new WaitForSeconds(cameraMatinees[4].time);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[4].Stop();
        cameraMatinees[4].camera.enabled = false;

        cameraMatinees[5].camera.enabled = true;
		cameraMatinees[5].Play();
		
		FadeUI.In(fadeTime);
		
		AudioGlobal.Play(AudioGlobal.Clip.Matinee2);
		
		NPC07.SetAnimation("Chao");
		
		EllaTia.Game.Sound2D("Personajes/Mujer Extranjera/n1s2a2extranjera");

        yield return null;
		
		NPC07.ResetAnimation("Chao");
		
		yield return new WaitForSeconds(cameraMatinees[5].time);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[5].Stop();
        cameraMatinees[5].camera.enabled = false;

        cameraMatinees[6].camera.enabled = true;
		cameraMatinees[6].Play();
		
		FadeUI.In(fadeTime);
		
		AudioGlobal.Play(AudioGlobal.Clip.Matinee2);
		
		NPC06.SetAnimation("Chao");

        EllaTia.Game.Sound2D("Personajes/Hombre Extranjero/n1s2a2extranjero");
		
		yield return null;
		
		NPC06.ResetAnimation("Chao");
		
		yield return new WaitForSeconds(cameraMatinees[6].time);
		
		AudioGlobal.Stop();
		
		FadeUI.Out(fadeTime);
		
		while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[6].Stop();
        cameraMatinees[6].camera.enabled = false;

        playerMatineeReference.gameObject.SetActive(false);
        player.gameObject.SetActive(true);
        // Only the position is written back; the player keeps whatever rotation it has at this
        // point.
        player.position = pos;
		
        EllaTia.Game.GetBackupCamera(Camera.main.transform);
		
		FadeUI.In(fadeTime);
		
        while(!FadeUI.IsDone)
        yield return null;
		
		AudioGlobal.Play(AudioGlobal.Clip.General);
		EllaTia.Game.Paused = false;
		
		HUDPuntaje.Show();
		
		HUDTareas.Show(false);
		HUDBasuras.Show(false);
		
		HUDPanel.Show();
		
		Matinee1.IsDone = true;
		
		EllaTia.Nivel1.IsMatinee = false;
		EllaTia.Nivel1.Matinee = 0;
	}
	
	/// <summary>
	/// Level 3 cutscene. It uses the light-and-energy task panels instead of the litter ones.
	/// </summary>
	IEnumerator IStartMatineeN3()
	{
		float fadeTime = 0.5f;
		
		// lenght carries each voice clip's reported duration into the wait that follows it. Every
		// timed shot in this coroutine uses it rather than camera time.
		float lenght = 0f;
		
		AudioGlobal.Stop();
		
		yield return new WaitForSeconds(1f);
		
		HUDPuntaje.Hide();
		
		HUDTareas.Hide();
		HUDBasuras.Hide();
		
		HUDPanel.Hide();
		
		FadeUI.Out();
		
		while(!FadeUI.IsDone)
			yield return null;
		
		AudioGlobal.Play(AudioGlobal.Clip.Matinee1);
				
		EllaTia.Game.SetBackupPlayer(player);
		EllaTia.Game.SetBackupCamera(Camera.main.transform);
		
		Vector3 pos = player.position;
        Quaternion quat = player.rotation;
		
		EllaTia.Game.CopyFrom(player, playerCasaReference);
        player.gameObject.SetActive(false);

        playerMatineeReference.gameObject.SetActive(true);
		
		yield return null;
		
        cameraMatinees[0].camera.enabled = true;
		cameraMatinees[0].Play();
		
		FadeUI.In(fadeTime);

        // Before each of Magolo's lines, the player pair gets separate head and body animations
        // plus SetMorph(0).
        PLAYER011.SetAnimation("n2s2mdl1magolo_head");
        PLAYER012.SetAnimation("n2s2mdl1magolo_body");

        PLAYER011.SetMorph(0);
        PLAYER012.SetMorph(0);

		lenght = EllaTia.Game.Sound2D("Personajes/Magolo/n3s1a1magolo");
		
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[0].Stop();
        cameraMatinees[0].camera.enabled = false;

        cameraMatinees[1].camera.enabled = true;
		cameraMatinees[1].Play();
		
		FadeUI.In(fadeTime);
		
		NPC05.SetAnimation("Hola");

        lenght = EllaTia.Game.Sound2D("Personajes/Madre Campesina/n3s1a1madre");

        yield return null;
		
		NPC05.ResetAnimation("Hola");
		
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[1].Stop();
        cameraMatinees[1].camera.enabled = false;

        cameraMatinees[2].camera.enabled = true;
		cameraMatinees[2].Play();
		
		FadeUI.In(fadeTime);

        PLAYER011.SetAnimation("n2s2mdl1magolo_head");
        PLAYER012.SetAnimation("n2s2mdl1magolo_body");

        PLAYER011.SetMorph(0);
        PLAYER012.SetMorph(0);

        lenght = EllaTia.Game.Sound2D("Personajes/Magolo/n3s1a2magolo");
		
        yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[2].Stop();
        cameraMatinees[2].camera.enabled = false;

        cameraMatinees[3].camera.enabled = true;
		cameraMatinees[3].Play();
		
		FadeUI.In(fadeTime);
		
		NPC05.SetAnimation("SiMagolo");

        lenght = EllaTia.Game.Sound2D("Personajes/Madre Campesina/n3s1a2madre");
		
		yield return null;
		
		NPC05.ResetAnimation("SiMagolo");
		
		yield return new WaitForSeconds(lenght);
		
        // Camera 3 is neither faded nor stopped before camera 4 starts. It keeps running until its
        // Stop after the intro image.
        cameraMatinees[4].camera.enabled = true;
		cameraMatinees[4].Play();
		
		FadeUI.In(fadeTime);

        PLAYER011.SetAnimation("n2s2mdl1magolo_head");
        PLAYER012.SetAnimation("n2s2mdl1magolo_body");

        PLAYER011.SetMorph(0);
        PLAYER012.SetMorph(0);

        lenght = EllaTia.Game.Sound2D("Personajes/Magolo/n3s1a3magolo");
		
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[4].Stop();
        cameraMatinees[4].camera.enabled = false;

        cameraMatinees[5].camera.enabled = true;
		cameraMatinees[5].Play();
		
		FadeUI.In(fadeTime);
		
		NPC05.SetAnimation("SiMagolo");

        lenght = EllaTia.Game.Sound2D("Personajes/Niña Campesina/n3s1a1ninia");
		
		yield return null;
		
		NPC05.ResetAnimation("SiMagolo");
		
		yield return new WaitForSeconds(lenght);

        // Camera 5 is still enabled from the previous shot when it is enabled and played again for
        // Magolo's next line.
        cameraMatinees[5].camera.enabled = true;
		cameraMatinees[5].Play();
		
		FadeUI.In(fadeTime);

        PLAYER011.SetAnimation("n2s2mdl1magolo_head");
        PLAYER012.SetAnimation("n2s2mdl1magolo_body");

        PLAYER011.SetMorph(0);
        PLAYER012.SetMorph(0);

        lenght = EllaTia.Game.Sound2D("Personajes/Magolo/n3s1a4magolo");
		
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[5].Stop();
        cameraMatinees[5].camera.enabled = false;
		
		// The intro image follows the last opening shot, once camera 5 has been stopped.
		generarImagenInit.Apply();
		
		yield return new WaitForSeconds(1f);
		
		while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0)
			yield return null;
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndValidate, 1.5f);
		
		yield return null;
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndSlideIn);
		
		Transform tr = generarImagenInit.transform;
		foreach(Transform t in tr)
			t.GetComponent<CanvasController>().DisableManual(t);
		
		yield return null;
		
		AudioGlobal.Stop();
		
		FadeUI.Out(fadeTime);
		
		while(!FadeUI.IsDone)
			yield return null;
		
        cameraMatinees[3].Stop();
        cameraMatinees[3].camera.enabled = false;
		
		yield return new WaitForSeconds(1f);

        // Only the player is switched on. playerMatineeReference stays active through the task
        // phase and is switched off after the closing shot.
        player.gameObject.SetActive(true);

        // localPosition is relative to the camera's parent, so this places the main camera at a
        // fixed offset from whatever it is attached to, before the fade in.
        Camera.main.transform.localPosition = new Vector3(-0.1f, 1.2f, -0.6f);

        FadeUI.In();
		
        while(!FadeUI.IsDone)
        yield return null;
		
		AudioGlobal.Play(AudioGlobal.Clip.Situacion1);
		EllaTia.Game.Paused = false;
		
		// Energy task panels replace the litter ones; the same Score of 9 ends the phase.
		HUDSituacion1.Show(true);
		
		HUDPuntaje.Show();
		
		HUDBombillos.Show(false);
		HUDElectricidad.Show(false);
		HUDGrifos.Show(false);
		HUDReciclaje.Show(false);
		
		while(EventoBombilla.Score < 9)
			yield return null;
		
		yield return new WaitForSeconds(1f);
		
		EllaTia.Game.Paused = true;
		
		generarImagenEnd.Apply();
		
		yield return new WaitForSeconds(1f);

        while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0)
			yield return null;
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndValidate, 1.5f);
		
		yield return null;
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndSlideIn);
		
		tr = generarImagenEnd.transform;
		foreach(Transform t in tr)
			t.GetComponent<CanvasController>().DisableManual(t);
		
		// Unlike levels 1, 2 and 5, the score panel is hidden here as well.
		HUDPuntaje.Hide();
		
		HUDBombillos.Hide();
		HUDElectricidad.Hide();
		HUDGrifos.Hide();
		HUDReciclaje.Hide();
		
		AudioGlobal.Stop();
		
		yield return new WaitForSeconds(1f);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
            yield return null;

        // One closing shot on camera 5 carries two voice lines in turn, and each is waited for by
        // its clip's length. GetBackupPlayer is not called before this shot.
        cameraMatinees[5].camera.enabled = true;
		cameraMatinees[5].Play();
		
		FadeUI.In(fadeTime);
		
		AudioGlobal.Play(AudioGlobal.Clip.Matinee1);
		
		NPC05.SetAnimation("Chao");
		
        lenght = EllaTia.Game.Sound2D("Personajes/Niña Campesina/n3s1a2ninia");

        yield return null;
		
		NPC05.ResetAnimation("Chao");
		
		yield return new WaitForSeconds(lenght);

        NPC02.SetAnimation("Chao");

        lenght = EllaTia.Game.Sound2D("Personajes/Niña Campesina/n3s1a1vaca");

        yield return null;
		
		NPC02.ResetAnimation("Chao");
		
		yield return new WaitForSeconds(lenght);
		
		AudioGlobal.Stop();
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[5].Stop();
        cameraMatinees[5].camera.enabled = false;

        playerMatineeReference.gameObject.SetActive(false);
        player.gameObject.SetActive(true);


        // The player gets back the position and turn taken before the cutscene. The camera comes
        // back from its stored backup after them.
        player.position = pos;
        player.rotation = quat;
		
		EllaTia.Game.GetBackupCamera(Camera.main.transform);
		
		FadeUI.In(fadeTime);
		
        while(!FadeUI.IsDone)
        yield return null;
		
		AudioGlobal.Play(AudioGlobal.Clip.General);
		EllaTia.Game.Paused = false;
		
		HUDPuntaje.Show();
		
		HUDTareas.Show(false);
		HUDBasuras.Show(false);
		
		HUDPanel.Show();
		
		Matinee1.IsDone = true;
		
		EllaTia.Nivel1.IsMatinee = false;
		EllaTia.Nivel1.Matinee = 0;
	}
	
	/// <summary>
	/// Level 4: five opening shots on cameras 0 to 4, alternating Magolo and NPC12, then the intro
	/// image, the energy task phase, the end image, and one closing shot that reuses camera 4.
	/// Every spoken shot waits for its clip's reported length, except the last opening one.
	/// </summary>
	IEnumerator IStartMatineeN4()
	{
		float fadeTime = 0.5f;
		
		float lenght = 0f;
		
		AudioGlobal.Stop();
		
		yield return new WaitForSeconds(1f);
		
		HUDPuntaje.Hide();
		
		HUDTareas.Hide();
		HUDBasuras.Hide();
		
		HUDPanel.Hide();
		
		FadeUI.Out();
		
		while(!FadeUI.IsDone)
			yield return null;
		
		AudioGlobal.Play(AudioGlobal.Clip.Matinee1);
				
		EllaTia.Game.SetBackupPlayer(player);
		EllaTia.Game.SetBackupCamera(Camera.main.transform);
		
		Vector3 pos = player.position;
        Quaternion quat = player.rotation;
		
		EllaTia.Game.CopyFrom(player, playerCasaReference);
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

        lenght = EllaTia.Game.Sound2D("Personajes/Magolo/n4s1a1magolo");
		
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[0].Stop();
        cameraMatinees[0].camera.enabled = false;

        cameraMatinees[1].camera.enabled = true;
		cameraMatinees[1].Play();
		
		FadeUI.In(fadeTime);
		
		// NPC12's animation is set with no ResetAnimation afterwards, unlike the one-frame set and
		// reset used for the other NPCs.
		NPC12.SetAnimation("apunta");

        lenght = EllaTia.Game.Sound2D("Personajes/Vecino/n4s1a1vecino");
		
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[1].Stop();
        cameraMatinees[1].camera.enabled = false;

        cameraMatinees[2].camera.enabled = true;
		cameraMatinees[2].Play();
		
		FadeUI.In(fadeTime);

        PLAYER011.SetAnimation("n2s2mdl1magolo_head");
        PLAYER012.SetAnimation("n2s2mdl1magolo_body");

        PLAYER011.SetMorph(0);
        PLAYER012.SetMorph(0);

        lenght = EllaTia.Game.Sound2D("Personajes/Magolo/n4s1a2magolo");
		
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[2].Stop();
        cameraMatinees[2].camera.enabled = false;

        cameraMatinees[3].camera.enabled = true;
		cameraMatinees[3].Play();
		
		FadeUI.In(fadeTime);
		
		NPC12.SetAnimation("apunta");
		
		lenght = EllaTia.Game.Sound2D("Personajes/Vecino/n4s1a2vecino");
		
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[3].Stop();
        cameraMatinees[3].camera.enabled = false;

        cameraMatinees[4].camera.enabled = true;
		cameraMatinees[4].Play();
		
		FadeUI.In(fadeTime);
		
		NPC12.SetAnimation("apunta");
		
		// This clip's length is stored but not waited on. One frame later the intro image is
		// applied, while the line has only just started.
		lenght = EllaTia.Game.Sound2D("Personajes/Vecino/n4s1a3vecino");

        yield return null;
		
		generarImagenInit.Apply();
		
		yield return new WaitForSeconds(1f);
		
		while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0)
			yield return null;
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndValidate, 1.5f);
		
		yield return null;
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndSlideIn);
		
		Transform tr = generarImagenInit.transform;
		foreach(Transform t in tr)
			t.GetComponent<CanvasController>().DisableManual(t);
		
		yield return null;
		
		AudioGlobal.Stop();
		
		FadeUI.Out(fadeTime);
		
		while(!FadeUI.IsDone)
			yield return null;
		
        cameraMatinees[4].Stop();
        cameraMatinees[4].camera.enabled = false;
		
		yield return new WaitForSeconds(1f);

        player.gameObject.SetActive(true);

        // The same fixed local camera offset used in level 3.
        Camera.main.transform.localPosition = new Vector3(-0.1f, 1.2f, -0.6f);
		
        FadeUI.In();
		
        while(!FadeUI.IsDone)
        yield return null;
		
		AudioGlobal.Play(AudioGlobal.Clip.Situacion1);
		EllaTia.Game.Paused = false;
		
		HUDSituacion1.Show(true);
		
		HUDPuntaje.Show();
		
		HUDBombillos.Show(false);
		HUDElectricidad.Show(false);
		HUDGrifos.Show(false);
		HUDReciclaje.Show(false);
		
		while(EventoBombilla.Score < 9)
			yield return null;
		
		yield return new WaitForSeconds(1f);
		
		EllaTia.Game.Paused = true;
		
		generarImagenEnd.Apply();
		
		yield return new WaitForSeconds(1f);
		
		while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0)
			yield return null;
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndValidate, 1.5f);
		
		yield return null;
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndSlideIn);
		
		tr = generarImagenEnd.transform;
		foreach(Transform t in tr)
			t.GetComponent<CanvasController>().DisableManual(t);
		
		HUDPuntaje.Hide();
		
		HUDBombillos.Hide();
		HUDElectricidad.Hide();
		HUDGrifos.Hide();
		HUDReciclaje.Hide();
		
		AudioGlobal.Stop();
		
		yield return new WaitForSeconds(1f);
		
		FadeUI.Out(fadeTime);
		
		while(!FadeUI.IsDone)
        yield return null;

          // The backup values go back onto player, and it is hidden again. playerMatineeReference
          // was never switched off in this coroutine, so it is already showing for the closing
          // shot.
          EllaTia.Game.GetBackupPlayer(player);
          player.gameObject.SetActive(false);
		
        // Camera 4 is reused for the single closing shot.
        cameraMatinees[4].camera.enabled = true;
		cameraMatinees[4].Play();
		
		FadeUI.In(fadeTime);
		
		NPC12.SetAnimation("apunta");
		
		lenght = EllaTia.Game.Sound2D("Personajes/Vecino/n2s1a3vecino");
		
		yield return new WaitForSeconds(lenght);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[4].Stop();
        cameraMatinees[4].camera.enabled = false;

        playerMatineeReference.gameObject.SetActive(false);
        player.gameObject.SetActive(true);
		
        // Only the position is restored, as in levels 1, 2 and 5.
        player.position = pos;
		
		EllaTia.Game.GetBackupCamera(Camera.main.transform);
		
		FadeUI.In(fadeTime);
		
        while(!FadeUI.IsDone)
        yield return null;
		
		AudioGlobal.Play(AudioGlobal.Clip.General);
		EllaTia.Game.Paused = false;
		
		HUDPuntaje.Show();
		
		HUDTareas.Show(false);
		HUDBasuras.Show(false);
		
		HUDPanel.Show();
		
		Matinee1.IsDone = true;
		
		EllaTia.Nivel1.IsMatinee = false;
		EllaTia.Nivel1.Matinee = 0;
	}
	
	/// <summary>
	/// Plays the same sequence as level 2, step for step: the same cameras, animation names, voice
	/// file paths, litter task phase and closing shots.
	/// </summary>
	IEnumerator IStartMatineeN5()
	{
		float fadeTime = 0.5f;
		
		AudioGlobal.Stop();
		
		yield return new WaitForSeconds(1f);
		
		HUDPuntaje.Hide();
		
		HUDTareas.Hide();
		HUDBasuras.Hide();
		
		HUDPanel.Hide();
		
		FadeUI.Out();
		
		while(!FadeUI.IsDone)
			yield return null;
		
		AudioGlobal.Play(AudioGlobal.Clip.Matinee1);
				
		EllaTia.Game.SetBackupPlayer(player);
		EllaTia.Game.SetBackupCamera(Camera.main.transform);
		
		Vector3 pos = player.position;
        Quaternion quat = player.rotation;
		
		EllaTia.Game.CopyFrom(player, playerCasaReference);
        player.gameObject.SetActive(false);

        playerMatineeReference.gameObject.SetActive(true);
		
		yield return null;

        NPC06.Rotate();
        NPC07.Rotate();

        cameraMatinees[0].camera.enabled = true;
		cameraMatinees[0].Play();
		
		FadeUI.In(fadeTime);
		
		PLAYER011.SetAnimation("Hola");
		PLAYER012.SetAnimation("Hola");

        EllaTia.Game.Sound2D("Personajes/Magolo/n1s2a1magolo");
		
		yield return new WaitForSeconds(cameraMatinees[0].time);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[0].Stop();
        cameraMatinees[0].camera.enabled = false;

        cameraMatinees[1].camera.enabled = true;
		cameraMatinees[1].Play();
		
		FadeUI.In(fadeTime);

        NPC07.SetAnimation("Hola");

        EllaTia.Game.Sound2D("Personajes/Mujer Extranjera/n1s2a1extranjera");
		
		yield return null;
		
		NPC07.ResetAnimation("Hola");
		
        yield return new WaitForSeconds(cameraMatinees[1].time);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[1].Stop();
        cameraMatinees[1].camera.enabled = false;

        cameraMatinees[2].camera.enabled = true;
		cameraMatinees[2].Play();
		
		FadeUI.In(fadeTime);
		
		PLAYER011.SetAnimation("Ayuda");
		PLAYER012.SetAnimation("Ayuda");

        EllaTia.Game.Sound2D("Personajes/Magolo/n1s2a2magolo");
		
		yield return new WaitForSeconds(cameraMatinees[2].time);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;
		
        cameraMatinees[2].Stop();
        cameraMatinees[2].camera.enabled = false;

        cameraMatinees[3].camera.enabled = true;
		cameraMatinees[3].Play();
		
		FadeUI.In(fadeTime);
		
		NPC06.SetAnimation("SiMagolo");

        EllaTia.Game.Sound2D("Personajes/Hombre Extranjero/n1s2a1extranjero");
       
		yield return null;
		
		NPC06.ResetAnimation("SiMagolo");
		
		yield return new WaitForSeconds(cameraMatinees[3].time);
		
		generarImagenInit.Apply();
		
		yield return new WaitForSeconds(1f);
		
		while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0)
			yield return null;
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndValidate, 1.5f);
		
		yield return null;
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndSlideIn);
		
		Transform tr = generarImagenInit.transform;
		foreach(Transform t in tr)
			t.GetComponent<CanvasController>().DisableManual(t);
		
		yield return null;
		
		AudioGlobal.Stop();
		
		FadeUI.Out(fadeTime);
		
		while(!FadeUI.IsDone)
			yield return null;
		
        cameraMatinees[3].Stop();
        cameraMatinees[3].camera.enabled = false;
		
		yield return new WaitForSeconds(1f);

        player.gameObject.SetActive(true);

        playerMatineeReference.gameObject.SetActive(false);

        FadeUI.In();
		
        while(!FadeUI.IsDone)
        yield return null;
		
		AudioGlobal.Play(AudioGlobal.Clip.Situacion1);
		EllaTia.Game.Paused = false;
		
		HUDPuntaje.Show();
		
		HUDSituacion2.Show(true);
		
		HUDBolsas.Show(false);
		HUDBotellas.Show(false);
		HUDDesperdicios.Show(false);
		HUDLatas.Show(false);
		
		// As in the other levels, play continues until Score reaches 9.
		while(EventoBombilla.Score < 9)
			yield return null;
		
		yield return new WaitForSeconds(1f);
		
		EllaTia.Game.Paused = true;
		
		generarImagenEnd.Apply();
		
		yield return new WaitForSeconds(1f);
		
		while(!Input.GetKey(KeyCode.C) && Input.touchCount == 0)
			yield return null;
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndValidate, 1.5f);
		
		yield return null;
		
		EllaTia.Game.Sound2D(EllaTia.Game.SndSlideIn);
		
		tr = generarImagenEnd.transform;
		foreach(Transform t in tr)
			t.GetComponent<CanvasController>().DisableManual(t);
		
		HUDBolsas.Hide();
		HUDBotellas.Hide();
		HUDDesperdicios.Hide();
		HUDLatas.Hide();
		
		AudioGlobal.Stop();
		
		yield return new WaitForSeconds(1f);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;

          EllaTia.Game.GetBackupPlayer(player);

          player.gameObject.SetActive(false);
          playerMatineeReference.gameObject.SetActive(true);

          player.gameObject.SetActive(false);
		
        cameraMatinees[4].camera.enabled = true;
		cameraMatinees[4].Play();
		
		FadeUI.In(fadeTime);
		
		PLAYER011.SetAnimation("Recuerden");
		PLAYER012.SetAnimation("Recuerden");
		
		EllaTia.Game.Sound2D("Personajes/Magolo/n1s2a3magolo");
		
		yield return new WaitForSeconds(cameraMatinees[4].time);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
            yield return null;

        cameraMatinees[4].Stop();
        cameraMatinees[4].camera.enabled = false;

        cameraMatinees[5].camera.enabled = true;
		cameraMatinees[5].Play();
		
		FadeUI.In(fadeTime);
		
		AudioGlobal.Play(AudioGlobal.Clip.Matinee2);
		
		NPC07.SetAnimation("Chao");

        EllaTia.Game.Sound2D("Personajes/Mujer Extranjera/n1s2a2extranjera");
		
		yield return null;
		
		NPC07.ResetAnimation("Chao");
		
		yield return new WaitForSeconds(cameraMatinees[5].time);
		
		FadeUI.Out(fadeTime);

        while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[5].Stop();
        cameraMatinees[5].camera.enabled = false;

        cameraMatinees[6].camera.enabled = true;
		cameraMatinees[6].Play();
		
		FadeUI.In(fadeTime);
		
		AudioGlobal.Play(AudioGlobal.Clip.Matinee2);
		
		NPC06.SetAnimation("Chao");

        EllaTia.Game.Sound2D("Personajes/Hombre Extranjero/n1s2a2extranjero");
		
		yield return null;
		
		NPC06.ResetAnimation("Chao");
		
		yield return new WaitForSeconds(cameraMatinees[6].time);
		
		AudioGlobal.Stop();
		
		FadeUI.Out(fadeTime);
		
		while(!FadeUI.IsDone)
        yield return null;

        cameraMatinees[6].Stop();
        cameraMatinees[6].camera.enabled = false;

            playerMatineeReference.gameObject.SetActive(false);
            player.gameObject.SetActive(true);

        player.position = pos;
		
        EllaTia.Game.GetBackupCamera(Camera.main.transform);
		
		FadeUI.In(fadeTime);
		
        while(!FadeUI.IsDone)
        yield return null;
		
		AudioGlobal.Play(AudioGlobal.Clip.General);
		EllaTia.Game.Paused = false;
		
		HUDPuntaje.Show();
		
		HUDTareas.Show(false);
		HUDBasuras.Show(false);
		
		HUDPanel.Show();
		
		// The same closing writes as the other four coroutines.
		Matinee1.IsDone = true;
		
		EllaTia.Nivel1.IsMatinee = false;
		EllaTia.Nivel1.Matinee = 0;
	}
}
