/*
 * Shows a six-digit score panel that slides in from the right and counts up toward newly added
 * points. Add queues an amount in static fields. The next Update hands it to a ShowScore
 * coroutine, which waits a second, then raises Game.Score over half a second and redraws each
 * digit sprite every frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using EllaTia;

[RequireComponent(typeof(HUDControl))]
public class HUDPuntaje : MonoBehaviour
{
    public CanvasScaler canvasScaler;
    public RectTransform hud;

    private static bool show = false;
    private const float smooth = 5F;

    public Image[] images;
    public Sprite[] digitos;
    private int flip = 1;

    private static bool canModifyScore = false;
    /// <summary>
    /// Add stores the amount to add, not the total. Adds before the next Update add up.
    /// </summary>
    private static int tempScore = 0;

    void Start()
    {
        show = false;
        canModifyScore = false;
        tempScore = 0;
        // Slots 1 to 6 hold the digits, most significant first; images[0] is left unchanged.
        images[1].sprite = digitos[0];
        images[2].sprite = digitos[0];
        images[3].sprite = digitos[0];
        images[4].sprite = digitos[0];
        images[5].sprite = digitos[0];
        images[6].sprite = digitos[0];
    }

    void Update()
    {
        if (canModifyScore)
        {
            canModifyScore = false;
            // The Adds since the last Update start one counting coroutine. Overlapping runs each
            // add their own amount to Game.Score.
            StartCoroutine(ShowScore());
        }


        if (show)
        {
            GetComponent<HUDControl>().Show(images);
            hud.localPosition = Vector3.Lerp(hud.localPosition, Vector3.zero, smooth * Time.deltaTime);
        }
        else
        {
            GetComponent<HUDControl>().Hide(images);
            hud.localPosition = Vector3.Lerp(hud.localPosition, new Vector3(canvasScaler.referenceResolution.x, 0, 0), smooth * Time.deltaTime);
        }
    }

    public static void Show()
    {
        show = true;
    }

    public static void Hide()
    {
        show = false;
    }

    public static void Add(int score)
    {
        tempScore += score;

        canModifyScore = true;
    }

    IEnumerator ShowScore()
    {
        // Taking and zeroing tempScore here lets Adds that come later start a separate count.
        int score = tempScore;
        tempScore = 0;

        yield return new WaitForSeconds(1F);

        float t = 0;
        float dtime = Time.time;

        // The count adds its amount to Game.Score step by step, so counts that overlap each keep
        // their amount.
        int added = 0;

        // t counts half-seconds, so st reaches 1 after 0.5 seconds, and the loop keeps redrawing
        // the final value until 0.75 seconds.
        while (t < 1.5F)
        {
            float st = Mathf.Clamp(t, 0F, 1F);
            // Only the change in the scaled amount is applied: when adding 100, st 0.3 moves Score
            // from S to S+30, then st 0.7 gives S+30-30+70 = S+70, ending at S+100.
            float ds = Game.Score - added + (int)(score * st);
            added = (int)(score * st);

            Game.Score = (int)ds;

            // Zero-padded to six characters; each character indexes digitos, which therefore needs
            // sprites for 0 through 9.
            string s = ((int)ds).ToString("000000");

            int d1 = int.Parse(s[0].ToString());
            int d2 = int.Parse(s[1].ToString());
            int d3 = int.Parse(s[2].ToString());
            int d4 = int.Parse(s[3].ToString());
            int d5 = int.Parse(s[4].ToString());
            int d6 = int.Parse(s[5].ToString());

            images[1].sprite = digitos[d1];
            images[2].sprite = digitos[d2];
            images[3].sprite = digitos[d3];
            images[4].sprite = digitos[d4];
            images[5].sprite = digitos[d5];
            images[6].sprite = digitos[d6];

            t = (Time.time - dtime) / 0.5F;

            yield return null;
        }

        // The confirmation sound plays once the count has finished.
        Game.Sound2D(Game.SndValidate, 1.5F, 0.4F);
    }
}
