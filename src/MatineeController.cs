/*
 * Plays the first scripted cutscene when enabled after Start, switching the main camera among
 * reference views. It plays named clips on every player and every other, each with a voice clip
 * and a wait of the clip's length. After the infographic and a C or touch, it fades to the
 * HUDSituacion1 situation with casaSetting enabled. It waits for HUDSituacion1.IsDone, plays a
 * closing line, destroys the cutscene players, restores the backed-up player and HUD, and
 * unpauses. Unlike Matinee2Controller, all others animate together and there is no final reply
 * from them.
 */
using System.Collections;
using UnityEngine;
using EllaTia;

public class MatineeController : MonoBehaviour {
    public CasaSetting casaSetting;
    public Transform player;
    public Transform cameraMain, cameraPlayer, cameraOther, cameraLateral;
    /// <summary>
    /// Indices 0 to 4 are read, so at least five clips are required.
    /// </summary>
    public AudioClip[] matineeSceneAudioClips;
    public AudioClip[] matineeFinAudioClips;

    /// <summary>
    /// Waits use players[0] and others[0], so each array needs at least one entry, and the others'
    /// clips are timed by the first.
    /// </summary>
    public Transform[] players, others;

    /// <summary>
    /// Starts false, so the OnEnable that Unity calls before Start is ignored. Start then sets it
    /// and disables the component.
    /// </summary>
    private bool isBegin;

    private float fieldOfView = 60;
    
    private void Start() {
        this.isBegin = true;
        this.enabled = false;
    }

	private IEnumerator IStart() {
        yield return null;
        this.fieldOfView = this.cameraMain.camera.fieldOfView;
        // The main camera takes the cameraPlayer view; the yield lets one frame pass before the
        // first clip plays.
        this.cameraMain.CopyFrom(this.cameraPlayer);
        yield return null;
        for (int i = 0; i < this.players.Length; i++) {
            this.players[i].animation.Play("buenosdias");
        }
        Game.Sound2D(this.matineeSceneAudioClips[0], 1, 0.9f);
        yield return new WaitForSeconds(this.players[0].animation["buenosdias"].length);
        for (int i = 0; i < this.players.Length; i++) {
            this.players[i].animation.Play("espacio1");
        }
        this.cameraMain.CopyFrom(this.cameraOther);
        yield return null;
        for (int i = 0; i < this.others.Length; i++) {
            this.others[i].animation.Play("holamagolo");
        }
        Game.Sound2D(this.matineeSceneAudioClips[1], 1, 0.9f);
        yield return new WaitForSeconds(this.others[0].animation["holamagolo"].length);
        // Returns every other to espacio1 after the greeting, before the view changes to the
        // lateral camera.
        for (int i = 0; i < this.others.Length; i++) {
            this.others[i].animation.Play("espacio1");
        }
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
        for (int i = 0; i < this.others.Length; i++) {
            this.others[i].animation.Play("chaomagolo");
        }
        Game.Sound2D(this.matineeSceneAudioClips[3], 1, 0.9f);
        yield return new WaitForSeconds(this.others[0].animation["chaomagolo"].length);
        yield return new WaitForSeconds(1.5f);
        // The infographic comes 1.5 s after the farewell. The C or touch wait begins another 1.5 s
        // later and is polled every frame.
        GetComponent<MatineeInfogramas>().Show();
        yield return new WaitForSeconds(1.5f);
        while (!Input.GetKey(KeyCode.C) && Input.touchCount == 0) {
            yield return null;
        }
        Game.Sound2D(Game.SndMouseOver, 1, 1);
        AudioGlobal.Stop();
        FadeUI.Out();
        // Requires a MatineeInfogramas component on this GameObject.
        GetComponent<MatineeInfogramas>().Hide();
        while (!FadeUI.IsDone) {
            yield return null;
        }
        // Two seconds on black before HUDSituacion1 and its counters are shown and the house
        // setting is enabled.
        yield return new WaitForSeconds(2);
        HUDPuntaje.Show();
        HUDSituacion1.Show(true);
        HUDBombillos.Show(false);
        HUDGrifos.Show(false);
        HUDElectricidad.Show(false);
        HUDReciclaje.Show(false);
        this.casaSetting.enabled = true;
        FadeUI.In();
        while (!FadeUI.IsDone) {
            yield return null;
        }
		AudioGlobal.Play(AudioGlobal.Clip.Matinee1);
        // Cleared first so the loop waits until other code reports the situation done.
        HUDSituacion1.IsDone = false;
        while (!HUDSituacion1.IsDone) {
            yield return null;
        }
        yield return new WaitForSeconds(1);
        this.cameraMain.CopyFrom(this.cameraOther);
        FadeUI.In();
        while (!FadeUI.IsDone) {
            yield return null;
        }
        // Paused for the closing recuerden line; released only after the player and HUD are
        // restored.
        Game.Paused = true;
        for (int i = 0; i < this.players.Length; i++) {
            this.players[i].animation.Play("recuerden");
        }
        Game.Sound2D(this.matineeSceneAudioClips[4], 1, 0.9f);
        yield return new WaitForSeconds(this.players[0].animation["recuerden"].length);
        FadeUI.Out();
        while (!FadeUI.IsDone) {
            yield return null;
        }
        for (int i = 0; i < this.players.Length; i++) {
            // Destroys the cutscene players. GetBackupPlayer restores the player and camera stored
            // by MatineeSelection, and physics is turned back on.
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
        // Disabling leaves isBegin true, so a later enable would run the cutscene again.
        this.enabled = false;
        Game.Paused = false;
        Game.Freeze = false;
    }

    private void OnEnable() {
        if (!this.isBegin) return;
        StartCoroutine(this.IStart());
    }
}
