/*
 * Shows or hides a fixed set of images and tints two groups of five icons through AddH2O and
 * AddFood. The static Show and Hide methods set a shared flag and forward to WarningEvents. Update
 * hands that flag to the required HUDControl each frame.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof (HUDControl))]
public class HUDPanel : MonoBehaviour
{
    public CanvasScaler canvasScaler;
    public RectTransform hud;

    private static bool show = false;
    private const float smooth = 5F;

    public Image[] images;
    private int flip = 1;


    private void Start()
    {
        // Marking the images shown first makes the first Update's Hide start a real fade-out, so
        // the panel begins visible and fades away.
        GetComponent<HUDControl>().Show(images);
        show = false;
    }

    private void Update()
    {
        if (show)
        {
            GetComponent<HUDControl>().Show(images);
        }
        else
        {
            GetComponent<HUDControl>().Hide(images);
        }
    }

    public static void Show()
    {
        show = true;

        WarningEvents.Show();
    }

    public static void Hide()
    {
        show = false;

        WarningEvents.Hide();
    }

    public void AddH2O(int index)
    {
        // Valid indexes run from 1 to 5; H2O tints images 1 to 5 and food tints images 6 to 10, so
        // images[0] is never tinted.
        if (index > 0 && index < 6)
        {
            images[index].color = new Color(0.235f, 0.588f, 1f, 1);
        }
    }

    public void RemoveH2O(int index)
    {
        if (index > 0 && index < 6)
        {
            images[index].color = new Color(1f, 1f, 1f, 1);
        }
    }

    public void AddFood(int index)
    {
        if (index > 0 && index < 6)
        {
            images[index + 5].color = new Color(1f, 0.5f, 0.5f, 1);
        }
    }

    public void RemoveFood(int index)
    {
        if (index > 0 && index < 6)
        {
            images[index + 5].color = new Color(1f, 1f, 1f, 1);
        }
    }
}
