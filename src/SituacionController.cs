/*
 * Slides a GUITexture notice in and out from Update. Show records the time and moves the notice
 * from a to b over 0.5 s, then bounces it vertically around b with a decaying sine. Hide moves it
 * back from b to a over 0.5 s. One second after Hide it disables the notice, clears its texture
 * and resets both flags. IsVisible is static and reflects the last Show or Hide.
 */
using UnityEngine;
using EllaTia;

public class SituacionController : MonoBehaviour {
    private static bool _isVisible = false;
    public static bool IsVisible {
        get { return SituacionController._isVisible; }
        set { SituacionController._isVisible = value; }
    }
    public GUITexture aviso;
    public Transform a, b;

    private void Start() {

    }

    private bool _show;
    private bool _hide;
    private float dtime;
    private float stime;
    private void Update() {
        if (_show) {
            float t = (Time.time - this.dtime) / 0.5f;
            if (t < 1) {
                this.aviso.transform.localPosition = Vector3.Lerp(this.a.localPosition, this.b.localPosition, t);
                // stime is refreshed on every slide frame, so the bounce's clock starts at zero
                // when the slide ends.
                this.stime = Time.time;
            } else {
                float st = Time.time - this.stime;
                float A = .08f;
                float B = 5;
                // 12.566371 is 4π, two oscillations per second; exp(-5st) shrinks the amplitude to
                // under 1% after one second.
                float c = 12.566371f;
                float exp = Mathf.Exp(-B * st);
                float sin = Mathf.Sin(c * st);
                Vector3 func = A * exp * sin * new Vector3(0, 1, 0);
                // Only half of the y term is used, so the peak offset is 0.04. Example: at st =
                // 0.125 s, sin(π/2) = 1 and e^(−0.625) ≈ 0.54, giving an offset of about 0.021.
                this.aviso.transform.localPosition = this.b.localPosition + new Vector3(0, func.y / 2, 0);
            }
        }

        if (_hide) {
            float t = (Time.time - this.dtime) / 0.5f;
            // Lerp clamps at t = 1, so the notice rests at a from 0.5 s. Cleanup waits until t >
            // 2, one second after Hide.
            this.aviso.transform.localPosition = Vector3.Lerp(this.b.localPosition, this.a.localPosition, t);
            if (t > 2) {
                this.aviso.enabled = false;
                this.aviso.texture = null;
                this._hide = false;
                this._show = false;
            }
        }
    }

    public void Show() {
        IsVisible = true;
        this.aviso.enabled = true;
        this._hide = false;
        this._show = true;
        Game.Sound2D(Game.SndSlideOut, 1, 1);
        // Restarts the slide clock, so calling Show mid-animation begins the slide again from a.
        this.dtime = Time.time;
    }

    public void Hide() {
        IsVisible = false;
        this._show = false;
        this._hide = true;
        Game.Sound2D("slide_out", 1, 1);
        // The return slide always starts from b, wherever the notice currently is.
        this.dtime = Time.time;
    }
}
