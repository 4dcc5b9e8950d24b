/*
 * Drives a side panel that slides in from the right, plus a toggle button whose image turns
 * between 0 and -180 degrees. The static Show, Hide and Add methods only set flags. Each Update
 * reads those flags, eases the panel toward its target position and asks the required HUDControl
 * to fade the images in or out. A click switches between the expanded and collapsed positions
 * while the panel is shown, then locks the button for three frames.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using EllaTia;

[RequireComponent(typeof(HUDControl))]
public class HUDBasuras : MonoBehaviour
{
    public CanvasScaler canvasScaler;
    public RectTransform hud;
    public Button button;
    public Sprite basuraOK;

    private static bool show = false;
    private static bool visible;
    private const float smooth = 6F;

    public Image[] images;
    private int flip = 1;

    private static bool _addOK = false;
    /// <summary>
    /// Starts at 1, so images[0] is never swapped to basuraOK; each Add advances by one until the
    /// array ends.
    /// </summary>
    private int index = 1;

    private void Start()
    {
        // A button already turned about 180 degrees starts with flip 0, whose target angle of -180
        // keeps it where it is.
        if (button.image.rectTransform.localEulerAngles.z >= 170)
        {
            if (button.image.rectTransform.localEulerAngles.z <= 190)
            {
                flip = 0;
            }
        }
    }

    private void Update()
    {
        if (_addOK)
        {
            // Cleared as soon as it is read, so several Add calls before one Update mark only one
            // image.
            _addOK = false;

            if (index < images.Length)
            {
                images[index].sprite = basuraOK;
                index++;
            }
        }

        // flip 1 targets 0 degrees and flip 0 targets -180; the lerp covers part of the remaining
        // turn each frame.
        button.image.rectTransform.localRotation = Quaternion.Lerp(button.image.rectTransform.localRotation, Quaternion.Euler(0, 0, -(180 - flip * 180)), smooth * Time.deltaTime);

        if (show)
        {
            if (Nivel1.IsMatinee)
            {
                return;
            }

            if (visible)
            {
                GetComponent<HUDControl>().Show(images);
                hud.localPosition = Vector3.Lerp(hud.localPosition, Vector3.zero, smooth * Time.deltaTime);
            }
            else
            {
                GetComponent<HUDControl>().Hide(images);
                hud.localPosition = Vector3.Lerp(hud.localPosition, new Vector3(200, 0, 0), smooth * Time.deltaTime);
            }
        }
        else
        {
            GetComponent<HUDControl>().Hide(images);
            hud.localPosition = Vector3.Lerp(hud.localPosition, new Vector3(canvasScaler.referenceResolution.x, 0, 0), smooth * Time.deltaTime);
        }
    }

    public static void Show(bool visible)
    {
        show = true;
        HUDBasuras.visible = visible;
    }

    public static void Hide()
    {
        show = false;
    }

    public void onClic()
    {
        flip = (flip + 1) % 2;

        button.interactable = false;
        button.enabled = false;

        Game.Sound2D(Game.SndValidate, 1F, 1F);

        if (show)
        {
            if (!visible)
            {
                show = true;
                visible = true;
            }
            else
            {
                show = true;
                visible = false;
            }
        }

        StartCoroutine(IWait());
    }

    IEnumerator IWait()
    {
        int i = 0;

        while (i < 3)
        {
            yield return null;
            i++;
        }

        button.interactable = true;
        button.enabled = true;
    }

    public static void Add()
    {
        _addOK = true;
    }
}
