/*
 * Ends a level. The static Play sets a flag that the next Update turns into the IEOL coroutine.
 * IEOL pauses the game, hides the HUD and touch controls and stops the music. It shows the final
 * score and a fade-out, waiting on each IsDone, sends score and level to the browser, and then
 * loads the following scene in the background.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using EllaTia;

public class EOL : MonoBehaviour
{
    AsyncOperation async;

	// Use this for initialization
	void Start ()
    {
    }

    static bool play = false;

	// Update is called once per frame
	void Update ()
    {
        if(play)
        {
            play = false;
            StartCoroutine ( IEOL() );
        }
    }

    public static void Play()
    {
        play = true;
    }

    IEnumerator IEOL()
    {
        Game.Paused = true;

        HUDPuntaje.Hide();
        HUDTareas.Hide();
        HUDReciclaje.Hide();
        HUDPanel.Hide();

        TouchController.Visible(false);
        AudioGlobal.Stop();

        yield return new WaitForSeconds(1);

        PuntajeFinal.Play();

        while(!PuntajeFinal.IsDone)
        {
            yield return null;
        }

        FadeUI.Out();
        while( !FadeUI.IsDone)
        {
            yield return null;
        }

        BrowserCommunication.SendScore();
        
        for(int i = 0 ; i < 5 ; i++)
            BrowserCommunication.SendNivel();

        Loading.Enable();

        // The last scene in the build loads scene 1, Nivel5 loads scene 0, and any other scene
        // loads the next index; with 6 scenes and scene 5 loaded, scene 1 follows.
        if(Application.levelCount == Application.loadedLevel + 1)
        {
            async = Application.LoadLevelAsync(1);
        }
        else
        {
            if(Application.loadedLevelName == EllaTia.Game.Nivel5)
            {
                async = Application.LoadLevelAsync(0);
            }
            else
            {
                async = Application.LoadLevelAsync(Application.loadedLevel + 1);
            }
        }

        // Holds the loaded scene back until the half-second wait below has passed.
        async.allowSceneActivation = false;

        while(async == null)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);
        async.allowSceneActivation = true;
    }
}
