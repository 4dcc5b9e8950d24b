/*
 * Fades arrays of UI images in and out by animating only their alpha, in coroutines started on
 * this component. Show and Hide guard the coroutines with a flag that records the last request, so
 * callers can invoke them every frame and only a change starts a fade. A second pair of overloads
 * does the same for images gated by a completes array, with its own flag and a faster fade-out. A
 * fade-out waits three frames before it starts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HUDControl : MonoBehaviour
{
    bool _enabled;
    bool _show;
    bool _showComplete;

    void Start()
    {

    }

    void Update()
    {

    }

    public void Show(Image[] images)
    {
        if (_show)
        {
            return;
        }

        // A fade-out still running stops at its next step once _show is set, so a quick Show after
        // Hide is not undone.
        StartCoroutine(IFadeIn(images));

        _show = true;
    }

    public void Hide(Image[] images)
    {
        if (_show == false)
        {
            return;
        }

        StartCoroutine(IFadeOut(images));

        _show = false;
    }

    IEnumerator IFadeIn(Image[] images)
    {
        float t = 0;
        // Elapsed time drives the fade: t is seconds since the start, and Color.Lerp clamps it, so
        // alpha reaches 1 after one second while the loop runs on until 1.2 seconds.
        float dtime = Time.time;

        while (t < 1.2F)
        {
            for (int i = 0; i < images.Length; i++)
            {
                images[i].enabled = true;

                // Both ends reuse the current color channels, so only alpha changes.
                Color tempA = new Color(images[i].color.r, images[i].color.g, images[i].color.b, 0F);
                Color tempB = new Color(images[i].color.r, images[i].color.g, images[i].color.b, 1F);

                images[i].color = Color.Lerp(tempA, tempB, t);
            }

            // t is updated after painting, so the first frame sets alpha to 0.
            t = (Time.time - dtime) / 1F;
            yield return null;
        }
    }

    IEnumerator IFadeOut(Image[] images)
    {
        int i = 0;
        while (i < 3)
        {
            yield return null;
            i++;
        }

        float t = 0;
        float dtime = Time.time;

        while (t < 1.2F)
        {
            if (_show)
            {
                yield break;
            }

            for (int i2 = 0; i2 < images.Length; i2++)
            {
                Color tempA = new Color(images[i2].color.r, images[i2].color.g, images[i2].color.b, 1F);
                Color tempB = new Color(images[i2].color.r, images[i2].color.g, images[i2].color.b, 0F);

                images[i2].color = Color.Lerp(tempA, tempB, t);
            }

            t = (Time.time - dtime) / 1F;
            yield return null;
        }

        for (int i3 = 0; i3 < images.Length; i3++)
        {
            // Disabling after the fade leaves the images off until the next fade-in enables them.
            images[i3].enabled = false;
        }
    }

    public void Show(Image[] images, bool[] completes)
    {
        if (_showComplete)
        {
            return;
        }

        StartCoroutine(IFadeIn(images, completes));

        _showComplete = true;
    }

    public void Hide(Image[] images, bool[] completes)
    {
        if (_showComplete == false)
        {
            return;
        }

        StartCoroutine(IFadeOut(images, completes));

        _showComplete = false;
    }

    IEnumerator IFadeIn(Image[] images, bool[] completes)
    {
        float t = 0;
        float dtime = Time.time;

        while (t < 1.2F)
        {
            for (int i = 0; i < images.Length; i++)
            {
                // Only images whose completes entry is true are enabled, so completes needs at
                // least as many entries as images.
                images[i].enabled = completes[i];

                Color tempA = new Color(images[i].color.r, images[i].color.g, images[i].color.b, 0F);
                Color tempB = new Color(images[i].color.r, images[i].color.g, images[i].color.b, 1F);

                images[i].color = Color.Lerp(tempA, tempB, t);
            }

            t = (Time.time - dtime) / 1F;
            yield return null;
        }
    }

    IEnumerator IFadeOut(Image[] images, bool[] completes)
    {
        int i = 0;
        while (i < 3)
        {
            yield return null;
            i++;
        }

        float t = 0;
        float dtime = Time.time;

        while (t < 1.2F)
        {
            if (_showComplete)
            {
                yield break;
            }

            for (int i2 = 0; i2 < images.Length; i2++)
            {
                Color tempA = new Color(images[i2].color.r, images[i2].color.g, images[i2].color.b, 1F);
                Color tempB = new Color(images[i2].color.r, images[i2].color.g, images[i2].color.b, 0F);

                images[i2].color = Color.Lerp(tempA, tempB, t);
            }

            // Dividing by 0.2 makes this fade-out five times faster: alpha reaches 0 after 0.2
            // seconds and the loop ends at 0.24.
            t = (Time.time - dtime) / 0.2F;
            yield return null;
        }

        for (int i3 = 0; i3 < images.Length; i3++)
        {
            images[i3].enabled = false;
        }
    }

    /// <summary>
    /// Reports only the plain Show and Hide state, not the flag of the completes overloads.
    /// </summary>
    public bool IsShowned()
    {
        return _show;
    }
}
