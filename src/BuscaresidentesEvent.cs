/*
 * Runs a one-time popup when the player walks into this trigger. Entering disables this collider
 * and the paired one on the other side, hides the punto azul, and starts IShow. IShow pauses the
 * game, hides the HUD and fades in a background and an aviso image that wobbles as it settles. It
 * then waits for the C key or a touch, restores the HUD, activates the residentes, resumes play
 * and fades the popup out. IsVisible is static, so every instance shares it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using EllaTia;

public class BuscaresidentesEvent : MonoBehaviour {
    public PuntoAzulController puntoAzulController;
    public Collider puntoAzulColliderParent;
    public Collider otherSideCollider;
    public Image background;
    public Image aviso;
    public Sprite sprite;
    /// <summary>
    /// Each entry is activated once the player dismisses the popup.
    /// </summary>
    public Transform[] residentes;

    /// <summary>
    /// Seconds each fade lasts; the wobble's clock runs at twice this rate, because its elapsed
    /// time is divided by time / 2.
    /// </summary>
    public float time = 1;

    private static bool _isVisible = false;
    public static bool IsVisible {
        get { return BuscaresidentesEvent._isVisible; }
        set { BuscaresidentesEvent._isVisible = value; }
    }

    /// <summary>
    /// False from the start of IShow until three seconds after the popup has fully faded out.
    /// </summary>
    private bool _isDone = true;
    public bool IsDone {
        get { return this._isDone; }
        set { this._isDone = value; }
    }

    private void Start() {

    }

    private void Update() {

    }

    /// <summary>
    /// Disabling both colliders keeps a second entry, from either side, from starting the popup
    /// again.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
        if (Game.Paused) return;
        if (other.tag == "Player") {
			base.collider.enabled = false;
			this.otherSideCollider.enabled = false;
            this.Show();
            this.puntoAzulController.Hide();
        }
    }

    public void Show() {
        StartCoroutine(this.IShow());
    }

    private IEnumerator IShow() {
        IsVisible = true;
        this.IsDone = false;
        Game.Paused = true;
        HUDTareas.Hide();
        HUDPuntaje.Hide();
        HUDBasuras.Hide();
        HUDPanel.Hide();
        Game.Sound2D("slide_in", 1, 1);
        // Global audio is paused only after the end of the frame, after the slide_in sound has
        // been started.
        yield return new WaitForEndOfFrame();
        AudioGlobal.Pause();
        this.aviso.sprite = this.sprite;
        this.background.enabled = true;
        this.aviso.enabled = true;
        {
            float t = 0;
            float dtime = Time.time;
            while (t < 1) {
                // Scaling t by 5 makes colour and opacity reach their targets at a fifth of time,
                // because Lerp clamps above 1. With time = 1 that is after 0.2 s.
                float ta = 5 * t;
                this.background.color = Color.Lerp(Game.ColorBlackAlphaZero, Game.ColorOpacity, ta);
                this.aviso.color = Color.Lerp(Game.ColorAlphaZero, Color.white, ta);
                this.aviso.rectTransform.localScale = Vector3.Lerp(this.aviso.rectTransform.localScale, Vector3.one, ta);
                t = (Time.time - dtime) / time;
                // The scale is 1 + 0.05·e^(−5·st)·sin(10π·st). With time = 1, st runs from 0 to 2
                // during the fade, giving 10 swings. By st = 1 the amplitude is about 0.0003.
                float st = (Time.time - dtime) / (time / 2);
                float A = .05f;
                float a = 5;
                float b = 10 * Mathf.PI;
                float exp = Mathf.Exp(-a * st);
                float sin = Mathf.Sin(b * st);
                Vector3 func = A * exp * sin * Vector3.one;
                this.aviso.rectTransform.localScale = Vector3.one + func;
                yield return null;
            }
        }
        // Polled every frame, so holding C or keeping a finger down passes straight through.
        while (!Input.GetKey(KeyCode.C) && Input.touchCount == 0) {
            yield return null;
        }
        HUDPuntaje.Show();
        HUDTareas.Show(false);
        HUDBasuras.Show(false);
        HUDPanel.Show();
        Game.Sound2D("h2o", 1, 1);
        for (int i = 0; i < this.residentes.Length; i++) {
            this.residentes[i].gameObject.SetActive(true);
        }
        Game.Paused = false;
        IsVisible = false;
		AudioGlobal.Play(AudioGlobal.Clip.General);
		Nivel1.IsMatinee = true;
		Nivel1.Matinee = 1;
        // Turns off the punto azul parent collider so that trigger cannot react after this event.
        this.puntoAzulColliderParent.enabled = false;
        Game.Sound2D(Game.SndSlideOut, 1, 1);
        yield return null;
        {
            float t = 0;
            float dtime = Time.time;
            // The fade-out is linear over time seconds. Lerping from the current scale each frame
            // shrinks it faster than linear.
            while (t < 1) {
                t = (Time.time - dtime) / time;
                this.background.color = Color.Lerp(Game.ColorOpacity, Game.ColorBlackAlphaZero, t);
                this.aviso.color = Color.Lerp(Color.white, Game.ColorAlphaZero, t);
                this.aviso.rectTransform.localScale = Vector3.Lerp(this.aviso.rectTransform.localScale, Vector3.zero, t);
                yield return null;
            }
            // Snaps to the final values and turns the images off so they stop drawing.
            this.aviso.rectTransform.localScale = Vector3.zero;
            this.background.enabled = false;
            this.aviso.enabled = false;
        }
        // IsDone stays false for three more seconds after the popup is gone.
        yield return new WaitForSeconds(3);
        this.IsDone = true;
    }
}
