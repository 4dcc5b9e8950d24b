/*
 * Shows a task list panel that slides in from the left, with a rotating toggle button. The static
 * Show and Hide methods set shared flags. Update eases the panel toward its target and fades the
 * images through the required HUDControl. When Matinees.IsDone is raised, Update clears it and
 * swaps the image at the static Index to spriteRealizado.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using EllaTia;

[RequireComponent(typeof(HUDControl))]
public class HUDTareas : MonoBehaviour
{
    public CanvasScaler canvasScaler;
    public RectTransform hud;
    public Button button;
    public Sprite spriteRealizado;

    private static bool show = false;
    private static bool visible;
    private const float smooth = 6F;
    public Image[] images;
    private int flip = 1;

    private static int _index = 0;
    public static int Index
    {
        get { return _index; }
        set { _index = value; }
    }

    void Start()
    {

    }

    void Update()
    {
        if (Matinees.IsDone)
        {
            Matinees.IsDone = false;

            // An Index of -1 lets a finished matinee mark nothing; any other value must be a valid
            // index into images.
            if (Index > -1)
            {
                images[Index].sprite = spriteRealizado;
            }
        }


        button.image.rectTransform.localRotation = Quaternion.Lerp(button.image.rectTransform.localRotation, Quaternion.Euler(0, 0, -(180 - flip * 180)), smooth * Time.deltaTime);

        if (show)
        {
            // While a matinee plays, the panel and its fade state freeze, though the button
            // rotation above still runs.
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
                // Collapsing fades the images out as the panel eases to x = -200.
                GetComponent<HUDControl>().Hide(images);
                hud.localPosition = Vector3.Lerp(hud.localPosition, new Vector3(-200, 0, 0), smooth * Time.deltaTime);
            }
        }
        else
        {
            GetComponent<HUDControl>().Hide(images);
            hud.localPosition = Vector3.Lerp(hud.localPosition, new Vector3(-canvasScaler.referenceResolution.x, 0, 0), smooth * Time.deltaTime);
        }
    }

    public static void Show(bool visible)
    {
        show = true;
        HUDTareas.visible = visible;
    }

    public static void Hide()
    {
        show = false;
    }

    public void onClic()
    {
        // Each click switches the button's target angle between 0 and -180 degrees.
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

        // The three-frame lock ignores clicks during that span.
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
}
