/*
 * Shows an image panel when the player enters the trigger and removes it when the player leaves.
 * Entering calls generarImagen.Apply and sets canDelete. An exit, or the matinee branch in Update,
 * destroys otherColumn and runs IWait, which disables each child canvas and destroys this object
 * unless the player has left. While Nivel1.IsMatinee holds, triggers are ignored outside Nivel4,
 * and Update finishes a pending enter itself.
 */
using UnityEngine;
using System.Collections;

using EllaTia;

public class CercaA : MonoBehaviour
{
    public GenerarImagen generarImagen = null;
    public Transform otherColumn;
    
    bool hasExit = false;
    bool canDelete = false;
    
    // Use this for initialization
    void Start ()
    {
    
    }
    
    // Update is called once per frame
    void Update ()
    {
        // Takes over a pending enter once a matinee is running and marks it as exited, so IWait
        // keeps this object.
        if(Nivel1.IsMatinee)
        {
            if(canDelete)
            {
                canDelete = false;
                hasExit = true;

                Game.Sound2D(Game.SndSlideIn, 1.2f, 1f);

                if(generarImagen)
                {
                    generarImagen.Apply();
                }

                if(otherColumn)
                {
                    Destroy(otherColumn.gameObject);
                }
                
                StartCoroutine( IWait() );
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(Game.Paused)
        {
            return;
        }

        if(Application.loadedLevelName != Game.Nivel4)
        {
            if(Nivel1.IsMatinee)
            {
                return;
            }
        }


        if (other.tag == "Player")
        {
            // With hasExit cleared, a later IWait destroys this object unless an exit arrives
            // first.
            hasExit = false;

            canDelete = true;

            if( ! Nivel1.IsMatinee )
            {
                Game.Sound2D(Game.SndSlideIn, 1.2f, 1f);
            }

            if(generarImagen)
            {
                generarImagen.Apply();
            }
        }
    }
    
    void OnTriggerExit(Collider other)
    {
        if(Game.Paused)
        {
            return;
        }

        if(Nivel1.IsMatinee)
        {
            return;
        }

        if (other.tag == "Player")
        {
            hasExit = true;
            canDelete = false;

            if(otherColumn)
            {
                Destroy(otherColumn.gameObject);
            }

            StartCoroutine( IWait() );
        }
    }

    public void Destroy()
    {
        collider.enabled = false;

        hasExit = false;
        Game.Sound2D(Game.SndSlideIn, 1.2f, 1f);
        generarImagen.Apply();

        StartCoroutine( IWait() );
    }

    /// <summary>
    /// hasExit ends true, so IWait hides the panels but keeps this object.
    /// </summary>
    public void Hide()
    {
        hasExit = false;
        Game.Sound2D(Game.SndSlideIn, 1.2f, 1f);

        hasExit = true;

        StartCoroutine( IWait() );
    }

    /// <summary>
    /// Every child of generarImagen must carry a CanvasController for the call below; the
    /// two-argument Destroy is Object.Destroy, not this class's parameterless Destroy.
    /// </summary>
    IEnumerator IWait()
    {
        yield return null;

        Transform tr = generarImagen.transform;

        foreach(Transform t in tr)
        {
            t.GetComponent<CanvasController>().DisableManual(t);
        }

        if(!hasExit)
        {
            Destroy(gameObject, Game.DelayForDestroy);
        }
    }
}
