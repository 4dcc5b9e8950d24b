/*
 * Plays a scripted cutscene when this component is enabled, which happens only after Start has
 * run. It moves the main camera between reference views and plays named clips on the cutscene
 * players and others, each with a voice clip, waiting for each clip's length. It then shows the
 * infographic, waits for C or a touch, fades to the HUDSituacion2 situation and enables
 * casaSetting. It blocks until HUDSituacion2.IsDone comes back true, then plays the closing lines.
 * Finally it destroys the cutscene players, restores the backed-up player and HUD, and unpauses.
 */
using System.Collections;
using UnityEngine;
using EllaTia;

public class Matinee2Controller : MonoBehaviour {
    public CasaSetting casaSetting;
    public Transform player;
    public Transform cameraMain, cameraPlayer, cameraOther, cameraLateral;
    /// <summary>
    /// Indices 0 to 4 are read, so at least five clips are needed. Index 3 plays twice.
    /// </summary>
    public AudioClip[] matineeSceneAudioClips;
    public AudioClip[] matineeFinAudioClips;

    /// <summary>
    /// players are destroyed at the end. others is indexed at 0 and 1, so it needs at least two
    /// entries.
    /// </summary>
    public Transform[] players, others;

    /// <summary>
    /// OnEnable runs before Start on the first enable, so this flag stays false then and the
    /// cutscene does not start on scene load.
    /// </summary>
    private bool isBegin;

    private float fieldOfView = 60;
    
    /// <summary>
    /// Disables itself at once, so only a later enable, from MatineeSetting, triggers OnEnable with
    /// isBegin set.
    /// </summary>
    private void Start() {
        this.isBegin = true;
        this.enabled = false;
    }

	private IEnumerator IStart() {
        yield return null;
        this.fieldOfView = this.cameraMain.camera.fieldOfView;
        // The main camera takes the cameraPlayer view. The following yield lets one frame pass
        // before the animations start.
        this.cameraMain.CopyFrom(this.cameraPlayer);
        yield return null;
        for (int i = 0; i < this.players.Length; i++) {
            this.players[i].animation.Play("buenosdias");
        }
        Game.Sound2D(this.matineeSceneAudioClips[0], 1, 0.9f);
        // Every wait uses players[0]'s clip length, so all players' clips are assumed to be as
        // long as the first.
        yield return new WaitForSeconds(this.players[0].animation["buenosdias"].length);
        for (int i = 0; i < this.players.Length; i++) {
            this.players[i].animation.Play("espacio1");
        }
        this.cameraMain.CopyFrom(this.cameraOther);
        yield return null;
        // Only others[0] greets here; others[1] answers later with tienesrazon.
        this.others[0].animation.Play("holamagolo");
        Game.Sound2D(this.matineeSceneAudioClips[1], 1, 0.9f);
        yield return new WaitForSeconds(this.others[0].animation["holamagolo"].length);
        this.cameraMain.CopyFrom(this.cameraLateral);
        yield return null;
        for (int i = 0; i < this.players.Length; i++) {
            this.players[i].animation.Play("ayudar");
        }
        Game.Sound2D(this.matineeSceneAudioClips[2], 1, 0.7f);
        yield return new WaitForSeconds(this.players[0].animation["ayudar"].length);
        for (int i = 0; i < this.players.Length; i++) {
            this.players[i].animation.Play("espacio2");
        }
        this.cameraMain.CopyFrom(this.cameraOther);
        yield return null;
        this.others[1].animation.Play("tienesrazon");
        Game.Sound2D(this.matineeSceneAudioClips[3], 1, 0.9f);
        yield return new WaitForSeconds(this.others[1].animation["tienesrazon"].length);
        // The infographic appears 1.5 s after the last line, and input is not polled until 1.5 s
        // after that.
        yield return new WaitForSeconds(1.5f);
        GetComponent<MatineeInfogramas>().Show();
        yield return new WaitForSeconds(1.5f);
        while (!Input.GetKey(KeyCode.C) && Input.touchCount == 0) {
            yield return null;
        }
        Game.Sound2D("mouse_over", 1, 1);
        AudioGlobal.Stop();
        FadeUI.Out();
        // MatineeInfogramas must sit on this same GameObject; GetComponent returning null would
        // throw here.
        GetComponent<MatineeInfogramas>().Hide();
        while (!FadeUI.IsDone) {
            yield return null;
        }
        yield return new WaitForSeconds(2);
        HUDPuntaje.Show();
        HUDSituacion2.Show(true);
        HUDBombillos.Show(false);
        HUDGrifos.Show(false);
        HUDElectricidad.Show(false);
        HUDReciclaje.Show(false);
        // Enabling casaSetting while the screen is black lets the house situation be set up before
        // FadeUI.In.
        this.casaSetting.enabled = true;
        FadeUI.In();
        while (!FadeUI.IsDone) {
            yield return null;
        }
		AudioGlobal.Play(AudioGlobal.Clip.Matinee1);
        // Reset to false first, so the loop waits until other code sets it true when the situation
        // is finished.
        HUDSituacion2.IsDone = false;
        while (!HUDSituacion2.IsDone) {
            yield return null;
        }
        yield return new WaitForSeconds(1);
        this.cameraMain.CopyFrom(this.cameraOther);
        FadeUI.In();
        while (!FadeUI.IsDone) {
            yield return null;
        }
        // The game stays paused through the closing lines until the very end of the coroutine.
        Game.Paused = true;
        for (int i = 0; i < this.players.Length; i++) {
            this.players[i].animation.Play("recuerden");
        }
        Game.Sound2D(this.matineeSceneAudioClips[4], 1, 0.9f);
        yield return new WaitForSeconds(this.players[0].animation["recuerden"].length);
        this.cameraMain.CopyFrom(this.cameraOther);
        yield return null;
        this.others[0].animation.Play("simagolo");
        this.others[1].animation.Play("simagolo");
        Game.Sound2D(this.matineeSceneAudioClips[3], 1, 0.9f);
        yield return new WaitForSeconds(this.others[0].animation["simagolo"].length);
        FadeUI.Out();
        while (!FadeUI.IsDone) {
            yield return null;
        }
        for (int i = 0; i < this.players.Length; i++) {
            // Destroys the cutscene players, then restores the real player and camera saved by
            // Game.SetBackupPlayer. Gravity is turned back on and kinematic turned off so physics
            // moves the player again.
            Destroy(this.players[i].gameObject);
        }
        Game.GetBackupPlayer(this.player, this.cameraMain);
        this.player.rigidbody.useGravity = true;
        this.player.rigidbody.isKinematic = false;
        FadeUI.In();
        while (!FadeUI.IsDone) {
            yield return null;
        }
		AudioGlobal.Play(AudioGlobal.Clip.General);
        HUDPuntaje.Show();
        HUDTareas.Show(false);
        HUDBasuras.Show(false);
        HUDPanel.Show();
        // HUDPanel.Show is called again after three frames.
        for (int i = 0; i < 3; i++) {
            yield return null;
        }
        HUDPanel.Show();
        // isBegin stays true, so enabling this component again would replay the whole cutscene.
        this.enabled = false;
        Game.Paused = false;
        Game.Freeze = false;
    }

    private void OnEnable() {
        if (!this.isBegin) return;
        StartCoroutine(this.IStart());
    }
}
