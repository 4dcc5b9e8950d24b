/*
 * Plays scripted cutscenes for each level and situation, some of which wrap a timed collection
 * game. Init picks one sequence coroutine from the loaded level name and the situation number.
 * Each sequence runs its steps one after another: it starts a step with StartCoroutine, then polls
 * the shared isComplete flag, which the start, shot and game steps set false on entry and true
 * when they finish. A typical run is IStartMatinees (fade out, back up and hide the player, show
 * magolo), then alternating ISetPlayer and ISetNPC shots, each on its own cameraMatinees entry.
 * Some sequences then run IStartGame, which hands control back until a score target is met. Each
 * sequence ends with IEndMatinees, which restores the player, HUD and static flags, and every fade
 * is followed by polling FadeUI.IsDone.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EllaTia;

public class Matinees : MonoBehaviour
{
    /// <summary>
    /// Used only through GetHashCode, which for an int-backed enum returns the member's numeric
    /// value. CharcterView.Camera3.GetHashCode() is therefore 3, the same as passing the literal 3
    /// as a cameraMatinees index.
    /// </summary>
    private enum CharcterView
    {
        Camera0, Camera1, Camera2, Camera3, Camera4, Camera5, Camera6, Camera7, Camera8, Camera9, Camera10
    }

    private enum NPCS
    {
        Campesino = 0,
        Ninio = 1,
        Gringa = 0, Gringo = 1,
        Guia = 0,
        Cazador = 0, Campesina = 0, Ninia = 1,
        Cocinero = 0,
        Vecino = 0,
        Empleado = 0, Jefe = 1,
        Habitante = 0
    }

    /// <summary>
    /// Fraction of a clip's length that each shot holds for. The camera track's time and the wait
    /// are both ka × length, so a 10 s clip or sound holds the shot for 9 s before the 0.5 s
    /// fade-out starts.
    /// </summary>
    private const float ka = 0.9f;
	/// <summary>
	/// Passed to Game.CopyFrom together with the player when the cutscene starts. In Nivel5 it is
	/// also the pose that IEndMatinees(int) gives the player instead of the backup.
	/// </summary>
	public Transform playerCasaReference;
    /// <summary>
    /// Image applied by IStartGame before play begins. Dismissing it calls DisableManual on every
    /// direct child, so each child needs a CanvasController.
    /// </summary>
    public GenerarImagen generarImagenInit;
    /// <summary>
    /// Image applied once the score target is met, and directly by ILoopMatineesN2S2. Its children
    /// follow the same CanvasController rule as generarImagenInit.
    /// </summary>
    public GenerarImagen generarImagenEnd;
    /// <summary>
    /// Turned on when play starts and off at the end. IEndMatinees() checks it for null, but
    /// IEndMatinees(int) dereferences it directly, so sequences ending there need it assigned.
    /// </summary>
    public GameObject itemEnabled;
    /// <summary>
    /// Activated by Init and deactivated by either IEndMatinees. ILoopMatineesN3S2 also repositions
    /// it mid-sequence.
    /// </summary>
    public GameObject matineeGameObject;
    /// <summary>
    /// Read only by IEndMatinees(int), which deactivates each non-null entry.
    /// </summary>
    public GameObject[] cercaDeResidentes;
    /// <summary>
    /// Shown in place of the player while shots play. Its MCT component plays each ISetPlayer clip
    /// and returns the length that sets the shot's duration.
    /// </summary>
    public Transform magolo;
    /// <summary>
    /// Sequences index this directly (0 and 1) and switch the whole array on and off around
    /// IStartGame. The loops have no null check, so every entry must be assigned.
    /// </summary>
    public Transform[] npcs;
    /// <summary>
    /// One entry per shot index, and each entry must have a camera. The Nivel1 sequences use index
    /// 9, so those instances need at least ten entries.
    /// </summary>
    public CameraMatinee[] cameraMatinees;
    private Transform player;
    /// <summary>
    /// Player pose captured in IStartMatinees before Game.CopyFrom runs. IEndMatinees therefore
    /// returns the player to where it stood when the cutscene began, which undoes later changes
    /// such as the 180° turn in ILoopMatineesN1S2.
    /// </summary>
    private Vector3 backupPosition;
    private Quaternion backupRotation;
    /// <summary>
    /// Static, so every Matinees in the scene shares it. Init clears it and the end steps set it.
    /// </summary>
    private static bool _isDone = false;
    /// <summary>
    /// Static. Init resets it to 0, and every sequence except ILoopMatineesN2S3 and
    /// ILoopMatineesN5S1 then writes 1 or 2.
    /// </summary>
    private static int _index;
    public static bool IsDone { get { return _isDone; } set { _isDone = value; } }
    public static int Index { get { return _index; } set { _index = value; } }
    /// <summary>
    /// Handshake between a sequence and the step it started. It works because StartCoroutine runs a
    /// step up to its first yield immediately, so the step's isComplete = false is already in place
    /// when the sequence first tests the flag. A step that cleared the flag only after a yield
    /// would let the sequence move on at once.
    /// </summary>
    private bool isComplete;

    private void Start()
    {
        // The player is looked up by tag once. The start, game and end steps dereference it, so a
        // Player-tagged object must exist when Start runs.
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    public void Init(int situacion)
    {
        // These flags are set before the level check. A level or situation that matches no branch
        // therefore still marks the cutscene as running and activates the set, but starts no
        // sequence.
        Nivel1.IsMatinee = true;
        Matinees.IsDone = false;
        Matinees.Index = 0;
        // The LimiteSituacion component, if present, stays enabled until IEndMatinees disables it.
        if (GetComponent<LimiteSituacion>())
            GetComponent<LimiteSituacion>().Enable();
        if (matineeGameObject)
            matineeGameObject.SetActive(true);
        // Each branch maps situation numbers to a sequence coroutine. Other numbers fall through,
        // and nothing is started.
        if (Application.loadedLevelName == Game.Nivel1)
        {
            switch (situacion)
            {
                case 1: StartCoroutine(ILoopMatineesN1S1()); break;
                case 2: StartCoroutine(ILoopMatineesN1S2()); break;
            }
        }
        else if (Application.loadedLevelName == Game.Nivel2)
        {
            switch (situacion)
            {
                case 1: StartCoroutine(ILoopMatineesN2S1()); break;
                case 2: StartCoroutine(ILoopMatineesN2S2()); break;
                case 3: StartCoroutine(ILoopMatineesN2S3()); break;
            }
        }
        else if (Application.loadedLevelName == Game.Nivel3)
        {
            switch (situacion)
            {
                case 1: StartCoroutine(ILoopMatineesN3S1()); break;
                case 2: StartCoroutine(ILoopMatineesN3S2()); break;
            }
        }
        else if (Application.loadedLevelName == Game.Nivel4)
        {
            switch (situacion)
            {
                case 1: StartCoroutine(ILoopMatineesN4S1()); break;
                case 2: StartCoroutine(ILoopMatineesN4S2()); break;
            }
        }
        else if (Application.loadedLevelName == Game.Nivel5)
        {
            switch (situacion)
            {
                case 1:
                    // This object's name needs at least three dot-separated parts, or nameParts[2]
                    // throws. A third part containing an uppercase A, as in "x.y.S1A", selects the
                    // N5S1a sequence, because Contains is case-sensitive.
                    string[] nameParts = this.name.Split('.');
                    if (nameParts[2].Contains("A")) StartCoroutine(ILoopMatineesN5S1a()); else StartCoroutine(ILoopMatineesN5S1());
                    break;
                case 2: StartCoroutine(ILoopMatineesN5S2()); break;
                case 3: StartCoroutine(ILoopMatineesN5S3()); break;
            }
        }
    }

    /// <summary>
    /// Hands the scene from the player to magolo behind a fade-out; the step ends with the screen
    /// still dark.
    /// </summary>
    private IEnumerator IStartMatinees()
    {
        isComplete = false;
        AudioGlobal.Stop();
        // Music stops first, and a full second passes before the HUD hides and the fade-out
        // begins.
        yield return new WaitForSeconds(1f);
        HUD.Hide();
        FadeUI.Out();
        while (!FadeUI.IsDone)
            yield return null;
        TouchController.Visible(false);
        // Outside Nivel4 the Caminos paths are removed here. In Nivel4 they are kept, and
        // IEndMatinees deletes them right after re-adding them.
        if (Application.loadedLevelName != Game.Nivel4)
        {
            Caminos caminos = GetComponent<Caminos>();
            if (caminos)
                caminos.Delete();
        }
        // The backups are taken before Game.CopyFrom, so the saved pose is the one the player had
        // when the cutscene was triggered.
        Game.SetBackupPlayer(player);
        Game.SetBackupCamera(Camera.main.transform);
        backupPosition = player.position;
        backupRotation = player.rotation;
		Game.CopyFrom(player, playerCasaReference);
        player.gameObject.SetActive(false);
        // magolo appears only after the player is hidden, and both changes happen while the screen
        // is faded out.
        magolo.gameObject.SetActive(true);
        isComplete = true;
    }

    /// <summary>
    /// One shot of magolo. The character argument is not read; the clip comes from magolo's MCT,
    /// and the length it returns drives both the camera's time and the wait.
    /// </summary>
    private IEnumerator ISetPlayer(Transform character, int morph, string nameloop, int cameraIndex)
    {
        isComplete = false;
        float fadeTime = 0.5f;
        float length = 0f;
        // The camera is enabled and playing before the fade-in, so the shot is already framed when
        // the screen appears.
        cameraMatinees[cameraIndex].camera.enabled = true;
        cameraMatinees[cameraIndex].Play();
        length = magolo.GetComponent<MCT>().Play(nameloop, morph);
        // For example, a clip of 4 s sets the camera's time to 3.6 s.
        cameraMatinees[cameraIndex].time = ka * length;
        FadeUI.In(fadeTime);
        while (!FadeUI.IsDone)
            yield return null;
        // The wait starts only after the fade-in reports done, so the fade-in time is added on top
        // of the ka × length hold.
        yield return new WaitForSeconds(ka * length);
        FadeUI.Out(fadeTime);
        while (!FadeUI.IsDone)
            yield return null;
        // The camera is stopped and disabled only after the fade-out, so the cut happens on a dark
        // screen.
        cameraMatinees[cameraIndex].Stop();
        cameraMatinees[cameraIndex].camera.enabled = false;
        isComplete = true;
    }

    /// <summary>
    /// Same flow as the single-loop shot, but MCT receives separate head and body loop names; the
    /// Nivel5 phone shots use this form.
    /// </summary>
    private IEnumerator ISetPlayer(Transform character, int morph, string nameloopHead, string nameloopBody, int cameraIndex)
    {
        isComplete = false;
        float fadeTime = 0.5f;
        float length = 0f;
        cameraMatinees[cameraIndex].camera.enabled = true;
        cameraMatinees[cameraIndex].Play();
        length = magolo.GetComponent<MCT>().Play(nameloopHead, nameloopBody, morph);
        cameraMatinees[cameraIndex].time = ka * length;
        FadeUI.In(fadeTime);
        while (!FadeUI.IsDone)
            yield return null;
        yield return new WaitForSeconds(ka * length);
        FadeUI.Out(fadeTime);
        while (!FadeUI.IsDone)
            yield return null;
        cameraMatinees[cameraIndex].Stop();
        cameraMatinees[cameraIndex].camera.enabled = false;
        isComplete = true;
    }

    private IEnumerator ISetPlayer(Transform character, int morph, string nameloop, int cameraIndex, bool opacity)
    {
        isComplete = false;
        float fadeTime = 0.5f;
        float length = 0f;
        cameraMatinees[cameraIndex].camera.enabled = true;
        cameraMatinees[cameraIndex].Play();
        length = magolo.GetComponent<MCT>().Play(nameloop, morph);
        cameraMatinees[cameraIndex].time = ka * length;
        FadeUI.In(fadeTime);
        while (!FadeUI.IsDone)
            yield return null;
        yield return new WaitForSeconds(ka * length);
        if (!opacity)
        {
            FadeUI.Out(fadeTime);
            while (!FadeUI.IsDone)
                yield return null;
            cameraMatinees[cameraIndex].Stop();
            cameraMatinees[cameraIndex].camera.enabled = false;
        }
        isComplete = true;
    }

    /// <summary>
    /// One spoken NPC line. The NPC is activated and animated before the fade-in, its sound starts
    /// only once the fade-in is done, and lip sync runs for ka × the sound's length.
    /// </summary>
    private IEnumerator ISetNPC(Transform character, int lipsyncIndex, string nameanimation, string nameaudio, int cameraIndex)
    {
        isComplete = false;
        float fadeTime = 0.5f;
        float length = 0f;
        cameraMatinees[cameraIndex].camera.enabled = true;
        cameraMatinees[cameraIndex].Play();
        // With a null character the camera and sound still play; only the activation, animation
        // and lip sync are skipped.
        if (character)
        {
            character.gameObject.SetActive(true);
            character.GetComponent<NPC>().SetAnimation(nameanimation);
        }
        FadeUI.In(fadeTime);
        while (!FadeUI.IsDone)
            yield return null;
        // Sound2D returns the clip length, so the camera's time is set here, after the camera
        // began playing before the fade-in.
        length = Game.Sound2D("Matinees/" + nameaudio, 1f, 1f);
        cameraMatinees[cameraIndex].time = ka * length;
        // Lip sync starts one frame after the sound rather than in the same frame.
        yield return null;
        if (character)
            character.GetComponent<NPC>().SetLipsync(lipsyncIndex);
        // Lip sync is reset after ka × length, so the last tenth of the sound's length passes
        // without it. For a 5 s line, the reset comes at 4.5 s.
        yield return new WaitForSeconds(ka * length);
        if (character)
            character.GetComponent<NPC>().ResetLipsync(lipsyncIndex);
        FadeUI.Out(fadeTime);
        while (!FadeUI.IsDone)
            yield return null;
        cameraMatinees[cameraIndex].Stop();
        cameraMatinees[cameraIndex].camera.enabled = false;
        isComplete = true;
    }

    /// <summary>
    /// Variant that can leave the shot on screen. Sequences pass true just before IStartGame, which
    /// then stops the camera it is given. This is why the camera index passed to IStartGame matches
    /// the last shot, as in shot 3 followed by IStartGame with Camera3. Before any other step the
    /// sequence stops that camera itself.
    /// </summary>
    private IEnumerator ISetNPC(Transform character, int lipsyncIndex, string nameanimation, string nameaudio, int cameraIndex, bool opacity)
    {
        isComplete = false;
        float fadeTime = 0.5f;
        float length = 0f;
        cameraMatinees[cameraIndex].camera.enabled = true;
        cameraMatinees[cameraIndex].Play();
        if (character)
        {
            character.gameObject.SetActive(true);
            character.GetComponent<NPC>().SetAnimation(nameanimation);
        }
        FadeUI.In(fadeTime);
        while (!FadeUI.IsDone)
            yield return null;
        length = Game.Sound2D("Matinees/" + nameaudio, 1f, 1f);
        cameraMatinees[cameraIndex].time = ka * length;
        yield return null;
        if (character)
            character.GetComponent<NPC>().SetLipsync(lipsyncIndex);
        yield return new WaitForSeconds(ka * length);
        if (character)
            character.GetComponent<NPC>().ResetLipsync(lipsyncIndex);
        // Lip sync is reset in both modes; only the fade-out and the camera stop depend on
        // opacity.
        if (!opacity)
        {
            FadeUI.Out(fadeTime);
            while (!FadeUI.IsDone)
                yield return null;
            cameraMatinees[cameraIndex].Stop();
            cameraMatinees[cameraIndex].camera.enabled = false;
        }
        isComplete = true;
    }

    /// <summary>
    /// Play phase between the opening and closing shots. It shows the intro image, waits for C or a
    /// touch, swaps magolo for the player, and blocks until EventoBombilla.Score reaches
    /// maximumitems. It then shows the end image and swaps back. The HUD set follows the loaded
    /// level: Nivel1 and Nivel2 each get their own set, and other levels get only HUDPuntaje.
    /// </summary>
    private IEnumerator IStartGame(int maximumitems, int cameraindex)
    {
        isComplete = false;
        float fadeTime = 0.5f;
        generarImagenInit.Apply();
        // The image stays for at least 1 s. After that, C held down or any touch dismisses it,
        // because GetKey reads the held state rather than a fresh press.
        yield return new WaitForSeconds(1f);
        while (!Input.GetKey(KeyCode.C) && (Input.touchCount == 0))
            yield return null;
        // The validate and slide sounds are one frame apart.
        Game.Sound2D(Game.SndValidate, 1.5f, 1f);
        yield return null;
        Game.Sound2D(Game.SndSlideIn, 1f, 1f);
        Transform tr = generarImagenInit.transform;
        // Iterating a Transform visits only its direct children. Each one must carry a
        // CanvasController, or GetComponent yields null.
        foreach (Transform t in tr)
            t.GetComponent<CanvasController>().DisableManual(t);
        yield return null;
        AudioGlobal.Stop();
        FadeUI.Out(fadeTime);
        while (!FadeUI.IsDone)
            yield return null;
        // NPCs are hidden for the play phase; sequences that show closing lines switch the array
        // back on afterwards.
        for (int i = 0; i < this.npcs.Length; i++)
            this.npcs[i].gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        cameraMatinees[cameraindex].Stop();
        cameraMatinees[cameraindex].camera.enabled = false;
        yield return new WaitForSeconds(1f);
        magolo.gameObject.SetActive(false);
        player.gameObject.SetActive(true);
        if (itemEnabled)
            itemEnabled.SetActive(true);
        TouchController.Visible(true);
        // A fixed local offset for the main camera during play, applied while the screen is still
        // dark.
        Camera.main.transform.localPosition = new Vector3(-0.1f, 1.2f, -0.6f);
        FadeUI.In();
        while (!FadeUI.IsDone)
            yield return null;
        AudioGlobal.Play(AudioGlobal.Clip.Situacion1);
        // The game is unpaused only after the fade-in completes.
        Game.Paused = false;
		HUDPuntaje.Show ();
        if (Application.loadedLevelName == Game.Nivel1)
        {
            HUDSituacion1.Show(true);
            HUDBombillos.Show(false);
            HUDElectricidad.Show(false);
            HUDGrifos.Show(false);
            HUDReciclaje.Show(false);
        }
        else if (Application.loadedLevelName == Game.Nivel2)
        {
            HUDSituacion2.Show(true);
            HUDBolsas.Show(false);
            HUDBotellas.Show(false);
            HUDDesperdicios.Show(false);
            HUDLatas.Show(false);
        }
        // Score is reset just before the wait, so earlier points don't count toward the target.
        // The loop exits as soon as Score is at or above maximumitems; with 9, it ends the first
        // frame Score is 9 or more.
        EventoBombilla.Score = 0;
        yield return new WaitForSeconds(0.5f);
        while (EventoBombilla.Score < maximumitems)
            yield return null;
        yield return new WaitForSeconds(1f);
        // The game is paused again 1 s after the target is met, before the end image is applied.
        Game.Paused = true;
        generarImagenEnd.Apply();
        yield return new WaitForSeconds(1f);
        while (!Input.GetKey(KeyCode.C) && (Input.touchCount == 0))
            yield return null;
        Game.Sound2D(Game.SndValidate, 1.5f, 1f);
        yield return null;
        Game.Sound2D(Game.SndSlideIn, 1f, 1f);
        tr = generarImagenEnd.transform;
        foreach (Transform t in tr)
            t.GetComponent<CanvasController>().DisableManual(t);
        // Every HUD family is hidden here, whichever level or situation showed it.
        HUDPanel.Hide();
		HUDPuntaje.Hide ();
        HUDBombillos.Hide();
        HUDElectricidad.Hide();
        HUDGrifos.Hide();
        HUDReciclaje.Hide();
        HUDBolsas.Hide();
        HUDBotellas.Hide();
        HUDDesperdicios.Hide();
        HUDLatas.Hide();
        AudioGlobal.Stop();
        yield return new WaitForSeconds(1f);
        FadeUI.Out(fadeTime);
        while (!FadeUI.IsDone)
            yield return null;
        // The step ends with magolo visible, the player hidden and the screen dark, so the next
        // shot's fade-in reveals the closing scene.
        magolo.gameObject.SetActive(true);
        player.gameObject.SetActive(false);
        isComplete = true;
    }

    /// <summary>
    /// Same flow as the two-argument version, with three differences. The HUD set follows
    /// situacion: 1 or 2 select a set, and any other value shows none, not even HUDPuntaje. The
    /// score wait starts without the extra 0.5 s. Touch controls are hidden again at the end.
    /// </summary>
    private IEnumerator IStartGame(int maximumitems, int cameraindex, int situacion)
    {
        isComplete = false;
        float fadeTime = 0.5f;
        generarImagenInit.Apply();
        yield return new WaitForSeconds(1f);
        while (!Input.GetKey(KeyCode.C) && (Input.touchCount == 0))
            yield return null;
        Game.Sound2D(Game.SndValidate, 1.5f, 1f);
        yield return null;
        Game.Sound2D(Game.SndSlideIn, 1f, 1f);
        Transform tr = generarImagenInit.transform;
        foreach (Transform t in tr)
            t.GetComponent<CanvasController>().DisableManual(t);
        yield return null;
        AudioGlobal.Stop();
        FadeUI.Out(fadeTime);
        while (!FadeUI.IsDone)
            yield return null;
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < this.npcs.Length; i++)
            this.npcs[i].gameObject.SetActive(false);
        cameraMatinees[cameraindex].Stop();
        cameraMatinees[cameraindex].camera.enabled = false;
        yield return new WaitForSeconds(1f);
        magolo.gameObject.SetActive(false);
        player.gameObject.SetActive(true);
        if (itemEnabled)
            itemEnabled.SetActive(true);
        TouchController.Visible(true);
        Camera.main.transform.localPosition = new Vector3(-0.1f, 1.2f, -0.6f);
        Debug.Log("FIRST PERSON CAMERA");
        FadeUI.In();
        while (!FadeUI.IsDone)
            yield return null;
        AudioGlobal.Play(AudioGlobal.Clip.Situacion1);
        Game.Paused = false;
        if (situacion == 1)
        {
            HUDSituacion1.Show(true);
            HUDPuntaje.Show();
            HUDBombillos.Show(false);
            HUDElectricidad.Show(false);
            HUDGrifos.Show(false);
            HUDReciclaje.Show(false);
        }
        else if (situacion == 2)
        {
            HUDSituacion2.Show(true);
            HUDPuntaje.Show();
            HUDBolsas.Show(false);
            HUDBotellas.Show(false);
            HUDDesperdicios.Show(false);
            HUDLatas.Show(false);
        }
        // The score loop begins in the same frame as the reset, so the target counts only points
        // scored from here on.
        EventoBombilla.Score = 0;
        while (EventoBombilla.Score < maximumitems)
            yield return null;
        yield return new WaitForSeconds(1f);
        Game.Paused = true;
        generarImagenEnd.Apply();
        yield return new WaitForSeconds(1f);
        while (!Input.GetKey(KeyCode.C) && (Input.touchCount == 0))
            yield return null;
        Game.Sound2D(Game.SndValidate, 1.5f, 1f);
        yield return null;
        Game.Sound2D(Game.SndSlideIn, 1f, 1f);
        tr = generarImagenEnd.transform;
        foreach (Transform t in tr)
            t.GetComponent<CanvasController>().DisableManual(t);
        HUDPanel.Hide();
        HUDPuntaje.Hide();
        HUDBombillos.Hide();
        HUDElectricidad.Hide();
        HUDGrifos.Hide();
        HUDReciclaje.Hide();
        HUDBolsas.Hide();
        HUDBotellas.Hide();
        HUDDesperdicios.Hide();
        HUDLatas.Hide();
        AudioGlobal.Stop();
        yield return new WaitForSeconds(1f);
        FadeUI.Out(fadeTime);
        while (!FadeUI.IsDone)
            yield return null;
        magolo.gameObject.SetActive(true);
        player.gameObject.SetActive(false);
        TouchController.Visible(false);
        isComplete = true;
    }

    private IEnumerator ILoopNoGame5(int cameraindex)
    {
        isComplete = false;
        float fadeTime = 0.5f;
        Game.Sound2D(Game.SndValidate, 1.5f, 1f);
        yield return null;
        Game.Sound2D(Game.SndSlideIn, 1f, 1f);
        Transform tr = generarImagenInit.transform;
        foreach (Transform t in tr)
            t.GetComponent<CanvasController>().DisableManual(t);
        yield return null;
        AudioGlobal.Stop();
        FadeUI.Out(fadeTime);
        while (!FadeUI.IsDone)
            yield return null;
        cameraMatinees[cameraindex].Stop();
        cameraMatinees[cameraindex].camera.enabled = false;
        yield return new WaitForSeconds(1f);
        magolo.gameObject.SetActive(false);
        player.gameObject.SetActive(true);
        if (itemEnabled)
            itemEnabled.SetActive(true);
        FadeUI.In();
        while (!FadeUI.IsDone)
            yield return null;
        AudioGlobal.Play(AudioGlobal.Clip.Situacion1);
        Game.Paused = false;
    }

    private IEnumerator ILoopNoGame(int cameraindex)
    {
        isComplete = false;
        float fadeTime = 0.5f;
        Game.Sound2D(Game.SndValidate, 1.5f, 1f);
        yield return null;
        Game.Sound2D(Game.SndSlideIn, 1f, 1f);
        Transform tr = generarImagenInit.transform;
        foreach (Transform t in tr)
            t.GetComponent<CanvasController>().DisableManual(t);
        yield return null;
        AudioGlobal.Stop();
        FadeUI.Out(fadeTime);
        while (!FadeUI.IsDone)
            yield return null;
        cameraMatinees[cameraindex].Stop();
        cameraMatinees[cameraindex].camera.enabled = false;
        yield return new WaitForSeconds(1f);
        magolo.gameObject.SetActive(false);
        player.gameObject.SetActive(true);
        if (itemEnabled)
            itemEnabled.SetActive(true);
        FadeUI.In();
        while (!FadeUI.IsDone)
            yield return null;
        AudioGlobal.Play(AudioGlobal.Clip.Situacion1);
        Game.Paused = false;
        HUDSituacion1.Show(true);
		HUDPuntaje.Show ();
        HUDBombillos.Show(false);
        HUDElectricidad.Show(false);
        HUDGrifos.Show(false);
        HUDReciclaje.Show(false);
    }

    /// <summary>
    /// Returns control to the player. It re-adds the paths, hides magolo, and restores the player
    /// pose and main camera backed up by IStartMatinees. It then fades in with general music, the
    /// main HUD and touch controls, and sets the static flags other code reads.
    /// </summary>
    private IEnumerator IEndMatinees()
    {
        isComplete = false;
        float fadeTime = 0.5f;
        Caminos caminos = GetComponent<Caminos>();
        if (caminos)
        {
            // Caminos.Add runs in every level. In Nivel4, where IStartMatinees kept the paths,
            // they are deleted right after the add.
            caminos.Add();
            if (Application.loadedLevelName == Game.Nivel4)
                caminos.Delete();
        }
        magolo.gameObject.SetActive(false);
        player.gameObject.SetActive(true);
        player.position = backupPosition;
        player.rotation = backupRotation;
        // The camera transform comes back from the backup Game stored in IStartMatinees; this
        // undoes the first-person offset IStartGame set.
        Game.GetBackupCamera(Camera.main.transform);
        if (itemEnabled)
            itemEnabled.SetActive(false);
        if (matineeGameObject)
            matineeGameObject.SetActive(false);
        FadeUI.In(fadeTime);
        while (!FadeUI.IsDone)
            yield return null;
        AudioGlobal.Play(AudioGlobal.Clip.General);
        Game.Paused = false;
        HUDPuntaje.Show();
        HUDTareas.Show(false);
        HUDBasuras.Show(false);
        HUDPanel.Show();
        TouchController.Visible(true);
        if (GetComponent<LimiteSituacion>())
            GetComponent<LimiteSituacion>().Disable();
        // These flags change only after the fade-in and HUD restore, so code waiting on them sees
        // the cutscene end once the player is back in view.
        Matinees.IsDone = true;
        Matinee1.IsDone = true;
        Nivel1.IsMatinee = false;
        Nivel1.Matinee = 0;
        Matinees.IsDone = true;
        isComplete = false;

    }

    /// <summary>
    /// Ending used by ILoopMatineesN1S2. Beyond the plain ending, it hides cercaDeResidentes and
    /// all NPCs and hides the item HUDs of the given situation. In Nivel5 it places the player at
    /// playerCasaReference and leaves the main camera as it is.
    /// </summary>
    private IEnumerator IEndMatinees(int situacion)
    {
        isComplete = false;
        float fadeTime = 0.5f;
        Caminos caminos = GetComponent<Caminos>();
        if (caminos)
        {
            caminos.Add();
            if (Application.loadedLevelName == Game.Nivel4)
                caminos.Delete();
        }
        magolo.gameObject.SetActive(false);
        player.gameObject.SetActive(true);
        // In Nivel5 the backup pose is ignored, and Game.GetBackupCamera is not called.
        if (Application.loadedLevelName == Game.Nivel5)
        {
            player.position = playerCasaReference.position;
            player.rotation = playerCasaReference.rotation;
        }
        else
        {
            player.position = backupPosition;
            player.rotation = backupRotation;
            Game.GetBackupCamera(Camera.main.transform);
        }
        itemEnabled.SetActive(false);
        if (matineeGameObject) matineeGameObject.SetActive(false);
        for (int i = 0; i < cercaDeResidentes.Length; i++)
            if (cercaDeResidentes[i]) cercaDeResidentes[i].SetActive(false);
        for (int i = 0; i < npcs.Length; i++)
            npcs[i].gameObject.SetActive(false);
        FadeUI.In(fadeTime);
        while (!FadeUI.IsDone)
            yield return null;
        AudioGlobal.Play(AudioGlobal.Clip.General);
        Game.Paused = false;
        // Situation 1 hides the first item HUD family and 2 the second; other values hide neither.
        if (situacion == 1)
        {
            HUDBombillos.Hide();
            HUDElectricidad.Hide();
            HUDGrifos.Hide();
            HUDReciclaje.Hide();
        }
        else if (situacion == 2)
        {
            HUDBolsas.Hide();
            HUDBotellas.Hide();
            HUDDesperdicios.Hide();
            HUDLatas.Hide();
        }
		HUDPuntaje.Show ();
        HUDTareas.Show(false);
        HUDBasuras.Show(false);
        HUDPanel.Show();
        TouchController.Visible(true);
        if (GetComponent<LimiteSituacion>())
            GetComponent<LimiteSituacion>().Disable();
        Matinees.IsDone = true;
        Matinee1.IsDone = true;
        Nivel1.IsMatinee = false;
        Nivel1.Matinee = 0;
        isComplete = false;
    }

    /// <summary>
    /// Nivel1 situation 1. Four alternating shots on cameras 0–3 lead into a 9-point game, followed
    /// by three closing shots on cameras 7–9 and the ending.
    /// </summary>
    private IEnumerator ILoopMatineesN1S1()
    {
        // Index is written before IStartMatinees starts, so it reads 1 for the whole cutscene.
        Index = 1;
        StartCoroutine(IStartMatinees());
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetPlayer(magolo, 0, "n2s2mdl1", 0));
        while (!isComplete)
            yield return null;
        // The second argument is the NPC's lip-sync index. The last two are the animation played
        // and the sound, which is loaded from under "Matinees/".
        StartCoroutine(ISetNPC(npcs[0], 0, "loop02", "n1s1a1campesino", 1));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetPlayer(magolo, 1, "n2s2mdl2", 2));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[1], 0, "loop02", "n1s1a1ninio", 3, true));
        while (!isComplete)
            yield return null;
        // Camera3 gives index 3, the camera the preceding opacity shot left running. Because this
        // is the two-argument IStartGame, the HUD follows the level.
        StartCoroutine(IStartGame(9, CharcterView.Camera3.GetHashCode()));
        while (!isComplete)
            yield return null;
        // IStartGame left every NPC inactive, so they are switched back on before the closing
        // shots.
        for (int i = 0; i < npcs.Length; i++) npcs[i].gameObject.SetActive(true);
        StartCoroutine(ISetPlayer(magolo, 2, "n2s2mdl3", 7));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[0], 1, "loop02", "n1s1a2campesino", 8));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[1], 1, "despedida", "n1s1a2ninio", 9));
        while (!isComplete)
            yield return null;
        // HUDTareas.Index is set just before the ending runs.
        HUDTareas.Index = 1;
        StartCoroutine(IEndMatinees());
        while (!isComplete)
            yield return null;
    }

    /// <summary>
    /// Nivel1 situation 2. The structure matches situation 1, but the NPCs are turned around, the
    /// game target is 25, and the int ending is used.
    /// </summary>
    private IEnumerator ILoopMatineesN1S2()
    {
        Index = 2;
        StartCoroutine(IStartMatinees());
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetPlayer(magolo, 0, "n2s2mdl1", 0));
        while (!isComplete)
            yield return null;
        // Both NPCs turn 180° before the first line, and the second NPC starts loop01 now, so it
        // is already animating when shot 3 shows it.
        npcs[0].GetComponent<NPC>().Rotate(180f * Vector3.up);
        npcs[1].GetComponent<NPC>().Rotate(180f * Vector3.up);
        npcs[1].GetComponent<NPC>().SetAnimation("loop01");
        StartCoroutine(ISetNPC(npcs[0], 0, "saludo", "n1s2a1extranjera", 1));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetPlayer(magolo, 1, "n2s2mdl2", 2));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[1], 0, "loop02", "n1s2a1extranjero", 3, true));
        while (!isComplete)
            yield return null;
        // The player is inactive at this point, so the turn takes effect when IStartGame
        // reactivates it. IEndMatinees(2) later restores the backed-up rotation, because this is
        // not Nivel5.
        player.rotation *= Quaternion.Euler(180f * Vector3.up);
        // Index 3 from Camera3. Passing situation 2 selects the second HUD set, even though this
        // is Nivel1.
        StartCoroutine(IStartGame(25, CharcterView.Camera3.GetHashCode(), 2));
        while (!isComplete)
            yield return null;
        for (int i = 0; i < npcs.Length; i++) npcs[i].gameObject.SetActive(true);
        StartCoroutine(ISetPlayer(magolo, 2, "n2s2mdl3", 7));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[0], 1, "loop02", "n1s2a2extranjera", 8));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[1], 1, "loop02", "n1s2a2extranjero", 9));
        while (!isComplete)
            yield return null;
        HUDTareas.Index = 2;
        // The int overload also hides the situation-2 item HUDs, cercaDeResidentes and the NPCs.
        StartCoroutine(IEndMatinees(2));
        while (!isComplete)
            yield return null;
    }

    /// <summary>
    /// Nivel2 situation 1. A single NPC speaks three lines around magolo's shots, then a 13-point
    /// game and two closing shots follow.
    /// </summary>
    private IEnumerator ILoopMatineesN2S1()
    {
        Index = 1;
        StartCoroutine(IStartMatinees());
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetPlayer(magolo, 0, "n2s2mdl1", 0));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[0], 0, "loop02", "n2s1a1guia", 1));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetPlayer(magolo, 1, "n2s2mdl2", 2));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[0], 1, "loop02", "n2s1a2guia", 3, true));
        while (!isComplete)
            yield return null;
        // Two opacity shots in a row: shot 3's camera stops as shot 4's comes on, and IStartGame
        // stops camera 4.
        cameraMatinees[3].Stop();
        cameraMatinees[3].camera.enabled = false;
        StartCoroutine(ISetNPC(npcs[0], 2, "loop02", "n2s1a3guia", 4, true));
        while (!isComplete)
            yield return null;
        // Camera4 gives index 4, the camera left running by shot 4.
        StartCoroutine(IStartGame(13, CharcterView.Camera4.GetHashCode(), 1));
        while (!isComplete)
            yield return null;
        // NPCs come back on for the closing shots on cameras 7 and 8.
        for (int i = 0; i < npcs.Length; i++) npcs[i].gameObject.SetActive(true);
        StartCoroutine(ISetPlayer(magolo, 2, "n2s2mdl3", 7));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[0], 3, "loop02", "n2s1a4guia", 8));
        while (!isComplete)
            yield return null;
        HUDTareas.Index = 1;
        StartCoroutine(IEndMatinees());
        while (!isComplete)
            yield return null;
    }

    /// <summary>
    /// Nivel2 situation 2 has no play phase. After two pairs of shots, the end image is shown
    /// directly and 100 points are added.
    /// </summary>
    private IEnumerator ILoopMatineesN2S2()
    {
        Index = 2;
        StartCoroutine(IStartMatinees());
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetPlayer(magolo, 0, "n2s2mdl1", 0));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[0], 0, "loop02", "n2s2a1cazador", 1));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetPlayer(magolo, 1, "n2s2mdl2", 2));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[0], 1, "loop01", "n2s2a2cazador", 3, true));
        while (!isComplete)
            yield return null;
        // Shot 3 ran with opacity, so its camera is stopped here before shot 4 takes over.
        cameraMatinees[3].Stop();
        cameraMatinees[3].camera.enabled = false;
        StartCoroutine(ISetPlayer(magolo, 2, "n2s2mdl2", 4));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[0], 2, "loop01", "n2s2a3cazador", 5, true));
        while (!isComplete)
            yield return null;
        // Same dismissal pattern as IStartGame's end image: at least 1 s, then C held down or any
        // touch.
        generarImagenEnd.Apply();
        yield return new WaitForSeconds(1f);
        while (!Input.GetKey(KeyCode.C) && (Input.touchCount == 0))
            yield return null;
        Game.Sound2D(Game.SndValidate, 1.5f, 1f);
        yield return null;
        Game.Sound2D(Game.SndSlideIn, 1f, 1f);
        Transform tr = generarImagenEnd.transform;
        foreach (Transform t in tr)
            t.GetComponent<CanvasController>().DisableManual(t);
        // The 100 points are added after the image is dismissed and before the ending's fade-in.
        HUDPuntaje.Add(100);
        Debug.Log("PUNTAJE SITUACIÓN N2S2");
        // Camera 5 was left running by the last opacity shot. It is stopped only after the image
        // is dismissed, so the shot stays behind the image until then.
        cameraMatinees[5].Stop();
        cameraMatinees[5].camera.enabled = false;
        HUDTareas.Index = 2;
        StartCoroutine(IEndMatinees());
        while (!isComplete)
            yield return null;
    }

    /// <summary>
    /// Nivel2 situation 3. It leaves Index at 0 from Init, runs a 20-point game with the
    /// situation-2 HUD on camera 2, and ends with HUDTareas.Index at -1.
    /// </summary>
    private IEnumerator ILoopMatineesN2S3()
    {
        StartCoroutine(IStartMatinees());
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetPlayer(magolo, 0, "n2s2mdl1", 0));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[0], 0, "loop02", "n2s3a1guia", 1));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetPlayer(magolo, 1, "n2s2mdl2", 2));
        while (!isComplete)
            yield return null;
        StartCoroutine(IStartGame(20, CharcterView.Camera2.GetHashCode(), 2));
        while (!isComplete)
            yield return null;
        for (int i = 0; i < npcs.Length; i++) npcs[i].gameObject.SetActive(true);
        HUDTareas.Index = -1;
        StartCoroutine(IEndMatinees());
        while (!isComplete)
            yield return null;
    }

    /// <summary>
    /// Nivel3 situation 1. Two NPCs alternate with magolo on cameras 0–6, a 25-point game follows,
    /// and the second NPC's closing line ends the sequence.
    /// </summary>
    private IEnumerator ILoopMatineesN3S1()
    {
        Index = 1;
        StartCoroutine(IStartMatinees());
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetPlayer(magolo, 0, "n2s2mdl1", 0));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[0], 0, "loop02", "n3s1a1madre", 1));
        while (!isComplete)
            yield return null;
        // Autos.Run is called between the first NPC line and magolo's second shot, while the
        // screen is dark.
        Autos.Run();
        StartCoroutine(ISetPlayer(magolo, 1, "n2s2mdl2", 2));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[0], 1, "loop02", "n3s1a2madre", 3, true));
        while (!isComplete)
            yield return null;
        cameraMatinees[3].Stop();
        cameraMatinees[3].camera.enabled = false;
        StartCoroutine(ISetPlayer(magolo, 2, "n2s2mdl2", 4));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[1], 0, "loop02", "n3s1a1ninia", 5, true));
        while (!isComplete)
            yield return null;
        cameraMatinees[5].Stop();
        cameraMatinees[5].camera.enabled = false;
        StartCoroutine(ISetPlayer(magolo, 3, "n2s2mdl2", 6));
        while (!isComplete)
            yield return null;
        // Passes the literal 6, the same camera the shot before it used.
        StartCoroutine(IStartGame(25, 6, 1));
        while (!isComplete)
            yield return null;
        for (int i = 0; i < npcs.Length; i++) npcs[i].gameObject.SetActive(true);
        // The closing line uses opacity. The sequence then stops camera 7 itself, and IEndMatinees
        // fades in over it.
        StartCoroutine(ISetNPC(npcs[1], 1, "loop02", "n3s1a2ninia", 7, true));
        while (!isComplete)
            yield return null;
        cameraMatinees[7].Stop();
        cameraMatinees[7].camera.enabled = false;
        HUDTareas.Index = 1;
        StartCoroutine(IEndMatinees());
        while (!isComplete)
            yield return null;
    }

    /// <summary>
    /// Nivel3 situation 2. After the first three shots, the set and characters are repositioned,
    /// two more shots play, then a 9-point game and one closing line.
    /// </summary>
    private IEnumerator ILoopMatineesN3S2()
    {
        Index = 2;
        StartCoroutine(IStartMatinees());
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetPlayer(magolo, 0, "n2s2mdl1", 0));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[0], 0, "loop02", "n3s2a1cocinero", 1));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetPlayer(magolo, 1, "n2s2mdl2", 2));
        while (!isComplete)
            yield return null;
        // Before shot 3, the set is moved by localPosition, while the NPC and magolo are moved to
        // world positions; the next shots on cameras 3 and 4 play with them there.
        if (matineeGameObject)
            matineeGameObject.transform.localPosition = new Vector3(182.7f, -0.4f, -116.11f);
        if (npcs[0])
            npcs[0].position = new Vector3(180.3558f, 0.07f, -117.7141f);
        magolo.position = new Vector3(182.8052f, -0.0112f, -114.8867f);
        StartCoroutine(ISetPlayer(magolo, 2, "n2s2mdl1", 3));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[0], 1, "loop02", "n3s2a2cocinero", 4));
        while (!isComplete)
            yield return null;
        StartCoroutine(IStartGame(9, CharcterView.Camera4.GetHashCode(), 2));
        while (!isComplete)
            yield return null;
        for (int i = 0; i < npcs.Length; i++) npcs[i].gameObject.SetActive(true);
        // The closing line uses camera 7; cameras 5 and 6 play no part in this sequence.
        StartCoroutine(ISetNPC(npcs[0], 2, "loop02", "n3s2a3cocinero", 7));
        while (!isComplete)
            yield return null;
        HUDTareas.Index = 2;
        StartCoroutine(IEndMatinees());
        while (!isComplete)
            yield return null;
    }

    /// <summary>
    /// Nivel4 situation 1 has only magolo's shots on cameras 0 and 1, with no NPC lines, then a
    /// 20-point game with the situation-1 HUD.
    /// </summary>
    private IEnumerator ILoopMatineesN4S1()
    {
        Index = 1;
        StartCoroutine(IStartMatinees());
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetPlayer(magolo, 0, "n2s2mdl1", 0));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetPlayer(magolo, 1, "n2s2mdl1", 1));
        while (!isComplete)
            yield return null;
        StartCoroutine(IStartGame(20, 1, 1));
        while (!isComplete)
            yield return null;
        HUDTareas.Index = 1;
        StartCoroutine(IEndMatinees());
        while (!isComplete)
            yield return null;
    }

    /// <summary>
    /// Nivel4 situation 2. One NPC speaks three lines between magolo's shots, then a 21-point game
    /// with the situation-2 HUD runs.
    /// </summary>
    private IEnumerator ILoopMatineesN4S2()
    {
        Index = 2;
        StartCoroutine(IStartMatinees());
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetPlayer(magolo, 0, "n2s2mdl1", 0));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[0], 0, "loop02", "n4s1a1vecino", 1));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetPlayer(magolo, 1, "n2s2mdl2", 2));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[0], 1, "loop02", "n4s1a2vecino", 3, true));
        while (!isComplete)
            yield return null;
        cameraMatinees[3].Stop();
        cameraMatinees[3].camera.enabled = false;
        StartCoroutine(ISetPlayer(magolo, 2, "n2s2mdl2", 4));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[0], 2, "loop02", "n4s3a1vecino", 5, true));
        while (!isComplete)
            yield return null;
        // Camera 5, the camera the preceding opacity shot left running.
        StartCoroutine(IStartGame(21, 5, 2));
        while (!isComplete)
            yield return null;
        for (int i = 0; i < npcs.Length; i++) npcs[i].gameObject.SetActive(true);
        HUDTareas.Index = 2;
        StartCoroutine(IEndMatinees());
        while (!isComplete)
            yield return null;
    }

    /// <summary>
    /// Nivel5 situation 1. It leaves Index at 0, has no play phase, and ends with HUDTareas.Index
    /// at -1.
    /// </summary>
    private IEnumerator ILoopMatineesN5S1()
    {
        StartCoroutine(IStartMatinees());
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetPlayer(magolo, 0, "n2s2mdl1magolo_head", 0));
        while (!isComplete)
            yield return null;
        // Shots 1 and 3 use the head/body overload, pairing magolo's head loop with a separate
        // body loop.
        StartCoroutine(ISetPlayer(magolo, 1, "n2s2mdl2magolo_head", "celContesta", 1));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[0], 0, "loop02", "n5s1a1celhabitante", 2));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetPlayer(magolo, 2, "n2s2mdl3magolo_head", "celCuelga", 3));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[0], 1, "loop02", "n5s1a2celhabitante", 4));
        while (!isComplete)
            yield return null;
        HUDTareas.Index = -1;
        StartCoroutine(IEndMatinees());
        while (!isComplete)
            yield return null;
    }

    /// <summary>
    /// Nivel5 situation 1, chosen by Init when the object name's third part contains "A".
    /// </summary>
    private IEnumerator ILoopMatineesN5S1a()
    {
        Index = 1;
        StartCoroutine(IStartMatinees());
        while (!isComplete)
            yield return null;
        // The screen is faded in directly and the game paused. magolo's head clip then plays for
        // its full length, not ka × length, with no camera matinee and no isComplete handshake.
        FadeUI.In();
        Game.Paused = true;
        float length = magolo.GetComponent<MCT>().Play("n2s2mdl1magolo_head", 0);
        yield return new WaitForSeconds(length);
        StartCoroutine(ISetNPC(npcs[0], 0, "loop02", "n5s1a3celhabitante", 0));
        while (!isComplete)
            yield return null;
        // Morph 3 with the celLoop body loop, on camera 1.
        StartCoroutine(ISetPlayer(magolo, 3, "n2s2mdl3magolo_head", "celLoop", 1));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[0], 1, "loop02", "n5s1a4celhabitante", 2));
        while (!isComplete)
            yield return null;
        HUDTareas.Index = 1;
        StartCoroutine(IEndMatinees());
        while (!isComplete)
            yield return null;
    }

    /// <summary>
    /// Nivel5 situation 2. Two NPCs trade lines with magolo on cameras 0–7, then a 9-point game
    /// with the situation-1 HUD ends the cutscene, with no closing shots.
    /// </summary>
    private IEnumerator ILoopMatineesN5S2()
    {
        Index = 2;
        StartCoroutine(IStartMatinees());
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetPlayer(magolo, 0, "n2s2mdl1", 0));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[0], 0, "loop02", "n5s2a1empleado", 1));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetPlayer(magolo, 1, "n2s2mdl2", 2));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[1], 0, "loop02", "n5s2a1duenio", 3, true));
        while (!isComplete)
            yield return null;
        cameraMatinees[3].Stop();
        cameraMatinees[3].camera.enabled = false;
        StartCoroutine(ISetPlayer(magolo, 2, "n2s2mdl3", 4));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[1], 1, "loop02", "n5s2a2duenio", 5, true));
        while (!isComplete)
            yield return null;
        cameraMatinees[5].Stop();
        cameraMatinees[5].camera.enabled = false;
        StartCoroutine(ISetPlayer(magolo, 3, "n2s2mdl4", 6));
        while (!isComplete)
            yield return null;
        StartCoroutine(ISetNPC(npcs[1], 2, "loop02", "n5s2a3duenio", 7, true));
        while (!isComplete)
            yield return null;
        // NPCs are switched off before IStartGame and again after it, so they stay hidden through
        // the ending.
        for (int i = 0; i < npcs.Length; i++) npcs[i].gameObject.SetActive(false);
        // Camera 7, the camera left running by the last opacity shot.
        StartCoroutine(IStartGame(9, 7, 1));
        while (!isComplete)
            yield return null;
        for (int i = 0; i < npcs.Length; i++) npcs[i].gameObject.SetActive(false);
        HUDTareas.Index = 2;
        StartCoroutine(IEndMatinees());
        while (!isComplete)
            yield return null;
    }

    /// <summary>
    /// Nivel5 situation 3 goes straight from IStartMatinees into a 20-point game with the
    /// situation-2 HUD; no shots play in this sequence.
    /// </summary>
    private IEnumerator ILoopMatineesN5S3()
    {
        Index = 2;
        StartCoroutine(IStartMatinees());
        while (!isComplete)
            yield return null;
        for (int i = 0; i < npcs.Length; i++) npcs[i].gameObject.SetActive(false);
        // Camera0 gives index 0, the camera IStartGame stops when play begins.
        StartCoroutine(IStartGame(20, CharcterView.Camera0.GetHashCode(), 2));
        while (!isComplete)
            yield return null;
        for (int i = 0; i < npcs.Length; i++) npcs[i].gameObject.SetActive(false);
        HUDTareas.Index = 2;
        StartCoroutine(IEndMatinees());
        while (!isComplete)
            yield return null;
    }
}
