/*
 * Shows a full-screen infographic over a dimmed background. Show pauses the game and
 * AudioController, then fades the image in with a small scale wobble. Hide fades it out over one
 * second, resumes audio, unpauses the game and sets IsDone. IsVisible is static and true from Show
 * until the fade-out ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using EllaTia;

public class MatineeInfogramas : MonoBehaviour {
    public Image background;
    public Image infograma;
    public Sprite sprite;

    private static bool _isVisible = false;
    public static bool IsVisible {
        get { return MatineeInfogramas._isVisible; }
        set { MatineeInfogramas._isVisible = value; }
    }

    /// <summary>
    /// Read by the IShow loop; Hide clears it to cut the fade-in short.
    /// </summary>
    private bool _show;
    private bool _hide;
    private bool _isDone = true;
    public bool IsDone {
        get { return this._isDone; }
        set { this._isDone = value; }
    }

    private void Start() {
    }
    
    private void Update() {
    }
    
    public void Show() {
        IsVisible = true;
        this._hide = false;
        this._show = true;
        this.IsDone = false;
        // The sprite is reassigned on every Show, so the serialized sprite wins over anything set
        // elsewhere.
        this.infograma.sprite = this.sprite;
        StartCoroutine(this.IShow());
        Game.Sound2D("slide_in", 1, 1);
    }
    
    public void Hide() {
        this._show = false;
        this._hide = true;
        StartCoroutine(this.IHide());
        Game.Sound2D("slide_out", 1, 1);
    }

    private IEnumerator IShow() {
        Game.Paused = true;
        AudioController.Pause();
        this.background.enabled = true;
        this.infograma.enabled = true;
        {
            float t = 0;
            float dtime = Time.time;
            // Hide lowers _show, which ends the fade-in so it does not fight the fade-out.
            while (t < 1 && this._show) {
                // Nominally a 3 s fade, but ta = 5t makes colour reach full opacity at 0.6 s. The
                // loop still runs until 3 s unless Hide interrupts it.
                t = (Time.time - dtime) / 3;
                float ta = 5 * t;
                this.background.color = Color.Lerp(Game.ColorBlackAlphaZero, Game.ColorOpacity, ta);
                this.infograma.color = Color.Lerp(Game.ColorAlphaZero, Color.white, ta);
                this.infograma.rectTransform.localScale = Vector3.Lerp(this.infograma.rectTransform.localScale, Vector3.one, ta);
                // The wobble's clock is elapsed / 2. At 2 s of elapsed time st = 1, and the
                // amplitude has fallen from 0.05 to about 0.0003.
                float st = (Time.time - dtime) / 2;
                float A = .05f;
                float a = 5;
                float b = 10 * Mathf.PI;
                float exp = Mathf.Exp(-a * st);
                float sin = Mathf.Sin(b * st);
                Vector3 func = A * exp * sin * Vector3.one;
                this.infograma.rectTransform.localScale = Vector3.one + func;
                yield return null;
            }
        }
        // _show stays true for one more second after the fade-in ends.
        yield return new WaitForSeconds(1);
        this._show = false;
    }

    private IEnumerator IHide() {
        // Audio resumes as soon as the fade-out starts, not when it ends.
        AudioController.Resume();
        {
            float t = 0;
            float dtime = Time.time;
            while (t < 1) {
                t = (Time.time - dtime) / 1;
                this.background.color = Color.Lerp(Game.ColorOpacity, Game.ColorBlackAlphaZero, t);
                this.infograma.color = Color.Lerp(Color.white, Game.ColorAlphaZero, t);
                this.infograma.rectTransform.localScale = Vector3.Lerp(this.infograma.rectTransform.localScale, Vector3.zero, t);
                yield return null;
            }
            // Snaps to zero scale and hides both images once the one-second fade has passed.
            this.infograma.rectTransform.localScale = Vector3.zero;
            this.background.enabled = false;
            this.infograma.enabled = false;
        }
        // IsDone turns true only after the fade-out, so callers waiting on it see the screen
        // already clear.
        Game.Paused = false;
        this.IsDone = true;
        IsVisible = false;
        yield return new WaitForSeconds(2);
        this._hide = false;
    }
}
