/*
 * Shows a collection panel that slides in from the left, with one icon in items lit for each item
 * collected. Static fields hold the progress, so SetItem, GetItems and IsFull work without an
 * instance, and each Start resets them. Update eases the panel toward its target, keeps the images
 * shown through HUDControl while show is set, and mirrors completes onto the icons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using EllaTia;

[RequireComponent(typeof(HUDControl))]
public class HUDGrifos : MonoBehaviour
{
    public CanvasScaler canvasScaler;
    public RectTransform hud;
    public Button button;

    public Image[] items;
    public Image[] images;

    private static bool show;
    private static bool visible;
    private static int index;
    private const float smooth = 5F;
    private int flip = 1;

    private static bool[] completes = null;

    void Start()
    {
        show = false;
        visible = false;
        index = 0;

        // Sized from items, so the number of items to collect equals the number of icons.
        completes = new bool[items.Length];
    }

    void Update()
    {
        button.image.rectTransform.localRotation = Quaternion.Lerp(button.image.rectTransform.localRotation, Quaternion.Euler(0, 0, -(180 - flip * 180)), 4F * Time.deltaTime);

        if (show)
        {
            if (visible)
            {
                GetComponent<HUDControl>().Show(images);
                hud.localPosition = Vector3.Lerp(hud.localPosition, Vector3.zero, smooth * Time.deltaTime);
            }
            else
            {
                // The collapsed state keeps the images shown too; only the target position
                // differs, x = -215.
                GetComponent<HUDControl>().Show(images);
                hud.localPosition = Vector3.Lerp(hud.localPosition, new Vector3(-215, 0, 0), smooth * Time.deltaTime);
            }
        }
        else
        {
            GetComponent<HUDControl>().Hide(images);
            hud.localPosition = Vector3.Lerp(hud.localPosition, new Vector3(-canvasScaler.referenceResolution.x, 0, 0), smooth * Time.deltaTime);
        }

        for (int a = 0; a < items.Length; a++)
        {
            items[a].enabled = completes[a];
        }
    }

    public static void Show(bool visible)
    {
        show = true;
        HUDGrifos.visible = visible;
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

        // Toggling applies only while the panel is shown, but the button still rotates and locks.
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

    /// <summary>
    /// Re-enables the button after three frames, so clicks in that span are ignored.
    /// </summary>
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

    public static void SetItem()
    {
        // After all slots are set, further calls change nothing.
        if (index == completes.Length)
        {
            return;
        }

        // Slots fill in order: with two icons, the first call sets completes[0] and index becomes
        // 1.
        completes[index++] = true;
    }

    public static int GetItems()
    {
        return index;
    }

    /// <summary>
    /// True once every item is collected (false before Start).
    /// </summary>
    public static bool IsFull()
    {
        return completes != null && index == completes.Length;
    }
}
