/*
 * Init pauses the game and disables this collider so the minigame starts once. The coroutine hides
 * the HUD panels, waits three frames and fades out while stopping global music. It then waits for
 * the fade plus two seconds before calling MinijuegoSetting.Init.
 */
using System.Collections;
using UnityEngine;
using EllaTia;

/// <summary>
/// Trigger start of a minigame: hides the HUD, fades out, then starts MinijuegoSetting.
/// </summary>
public class MinijuegoSelection : MonoBehaviour {
    public enum Scene {
        Concentrese = 0,
        Fin,
    };
    public Scene scene;
    public MinijuegoSetting minijuegoSetting;

    public void Init() {
        Game.Paused = true;
        this.collider.enabled = false;
        StartCoroutine(this.IMinijuegoStart());
    }

    private IEnumerator IMinijuegoStart() {
        HUDPuntaje.Hide();
        HUDTareas.Hide();
        HUDBasuras.Hide();
        HUDPanel.Hide();
        // Three frames pass after the HUD hide calls before the fade begins.
        for (int i = 0; i < 3; i++) {
            yield return null;
        }
        FadeUI.Out();
		AudioGlobal.Stop();
        while (!FadeUI.IsDone) {
            yield return null;
        }
        // Two extra seconds on black before the minigame is set up.
        yield return new WaitForSeconds(2);
        this.minijuegoSetting.Init();
    }
}
