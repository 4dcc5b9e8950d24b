/*
 * Plays a one-off car pass. The static Run sets a flag shared by every Autos instance. On the next
 * frame Update destroys the tr objects, shows miAuto and moves it from begin to ending over ten
 * seconds, then hides it again.
 */
using UnityEngine;

public class Autos : MonoBehaviour
{
    public Transform[] tr;

    public Transform miAuto;
    public Transform begin;
    public Transform ending;

    bool disable;
    float dtime;
    
	// Use this for initialization
	void Start ()
    {
	
	}

    /// <summary>
    /// Static, so one Run call starts every instance at once.
    /// </summary>
    static bool play = false;

	// Update is called once per frame
	void Update ()
    {
	    if(play)
        {
            if(!disable)
            {
                disable = true;

                for(int i = 0 ; i < tr.Length ; i++)
                {
                    if(tr[i])
                    {
                        Destroy(tr[i].gameObject);
                    }
                }

                if(miAuto)
                {
                    miAuto.gameObject.SetActive(true);
                }

                dtime = Time.time;
            }

            if(miAuto)
            {
                // Fraction of the ten-second trip; at 5 s t is 0.5, so the car sits halfway
                // between begin and ending.
                float t = (Time.time - dtime) / 10.0f;

                miAuto.localPosition = Vector3.Lerp(begin.localPosition, ending.localPosition, t);

                if(t > 1)
                {
                    play = false;
                    disable = false;

                    if(miAuto)
                    {
                        miAuto.gameObject.SetActive(false);
                    }
                }
            }
        }
	}

    public static void Run()
    {
        play = true;
    }
}
