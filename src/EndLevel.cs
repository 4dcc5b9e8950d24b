/*
 * Shows an end-of-level infographic over a dark background and waits for the player to dismiss it
 * before calling EOL.Play. Show sets the sprite, marks IsVisible and clears IsDone, then starts
 * IShow. IShow pauses the game, hides the HUD and fades the music down. It then fades the images
 * in with a damped bounce on their scale. Nothing in this class sets IsDone back to true, so
 * EndLevelController's IsDone check passes at most once unless another caller resets it.
 */
using UnityEngine;
using System.Collections;

using EllaTia;
using UnityEngine.UI;

public class EndLevel : MonoBehaviour
{
    public Image background;
    public Image infograma;

    private bool _isDone = true;
    public bool IsDone{ 
        get{ return _isDone; }
        set{ _isDone = value; }
    }

    public AudioClip aclip;
    static bool _isVisible = false;
    public static bool IsVisible{
        get{ return _isVisible; }
        set{ _isVisible = value; }
    }

    public float time = 1f;

    // Use this for initialization
    void Start ()
    {
    }
    
    // Update is called once per frame
    void Update ()
    {
    }

    public void Show(Sprite sprite)
    {
        IsVisible = true;
        TouchController.Visible(false);

        IsDone = false;
        infograma.sprite = sprite;
        StartCoroutine(IShow());
        Game.Sound2D(Game.SndSlideOut, 1f, 1f);
    }

    IEnumerator IShow()
    {
        Game.Paused = true;

        // In Nivel0 the HUD is hidden only once InfogramaIntroCollider.IsDone is true.
        if(Application.loadedLevelName == Game.Nivel0)
        {
            if(InfogramaIntroCollider.IsDone)
            {
                HUDTareas.Hide();
                HUDPuntaje.Hide();
                HUDBasuras.Hide();
                HUDPanel.Hide();
            }
        }
        else
        {
            HUDTareas.Hide();
            HUDPuntaje.Hide();
            HUDBasuras.Hide();
            HUDPanel.Hide();
        }

        Game.Sound2D(Game.SndSlideIn, 1f, 1f);
        yield return new WaitForEndOfFrame();
        AudioGlobal.Pause();

        background.enabled = true;
        infograma.enabled = true;

        yield return new WaitForSeconds(2f);
        Game.Sound2D(aclip, 1f, 1f);

        float t = 0f;
        float dtime = Time.time;

        while(t < 1f)
        {
            t = (Time.time - dtime) / time;

            // Runs five times faster than t, so the colors are fully faded in after a fifth of
            // time; Color.Lerp clamps anything past 1.
            float ta = 5f * t;

            background.color = Color.Lerp(Game.ColorBlackAlphaZero, Game.ColorOpacity, ta);
            infograma.color = Color.Lerp(Game.ColorAlphaZero, Color.white, ta);
            infograma.rectTransform.localScale = Vector3.Lerp(infograma.rectTransform.localScale, Vector3.one, ta);

            //Gravity Animation
            float tb = (Time.time - dtime) / (time / 2.0f);
            // Scale is 1 + 0.05·e^(-5tb)·sin(10π tb), with tb running twice as fast as t; the
            // swing bound starts at 0.05 and shrinks to about 0.0003 by tb 1.
            float A = 0.05f;
            float e = Mathf.Exp(-5f * tb);
            float sin = Mathf.Sin(10f * Mathf.PI * tb);

            Vector3 func  =  A * e * sin * Vector3.one;
            infograma.rectTransform.localScale = Vector3.one + func;

            yield return null;
        }

        yield return new WaitForSeconds(1f);
        
        // Waits for all touches to lift so a touch still held does not count, then after 1 s for
        // the C key or a new touch.
        while(Input.touchCount > 0)
        {
            yield return null;
        }

        yield return new WaitForSeconds(1f);
        
        while( ! Input.GetKey(KeyCode.C)  && Input.touchCount == 0)
        {
            yield return null;
        }

        Game.Sound2D(Game.SndValidate, 1f, 1f);

        EOL.Play();
    }
}
