/*
 * Begins a matinee: Init pauses the game, disables this collider so it fires once, and starts a
 * coroutine. The coroutine stops global music, fades out and, after two seconds, activates the
 * matinee player. It backs up the real player and camera, hides the HUD and enables
 * matineeSetting, which stages the cutscene.
 */
using System.Collections;
using UnityEngine;
using EllaTia;

public class MatineeSelection : MonoBehaviour {
    public MatineeSetting matineeSetting;
    public Transform player, playerMatinee;
    public Transform camera;

    public void Init() {
        Game.Paused = true;
        this.collider.enabled = false;
        StartCoroutine(this.IManiteeStart());
    }

    private IEnumerator IManiteeStart() {
		AudioGlobal.Stop();
        yield return null;
        yield return new WaitForSeconds(.5f);
        FadeUI.Out();
        // A fixed two-second wait stands in for polling FadeUI.IsDone.
        yield return new WaitForSeconds(2);
        this.playerMatinee.gameObject.SetActive(true);
        Game.SetBackupPlayer(this.player, this.camera);
        HUDTareas.Hide();
        HUDPuntaje.Hide();
        HUDBasuras.Hide();
        this.matineeSetting.enabled = true;
    }
}
