/*
 * Shows a panel once when the player enters and pauses the game until a key press or touch. The
 * enter handler pauses, disables the collider so it fires only once, plays a sound and applies the
 * image. IWait then waits for input, unpauses and disables every child canvas. Destroy applies the
 * image the same way, but IDelete removes this object after Game.DelayForDestroy unless hasExit is
 * set.
 */
using UnityEngine;
using System.Collections;

using EllaTia;

public class CercaAResidente : MonoBehaviour
{
    public GenerarImagen generarImagen = null;
    
    bool hasExit = false;

    // Use this for initialization
    void Start ()
    {
    
    }
    
    // Update is called once per frame
    void Update ()
    {
    
    }

    void OnTriggerEnter(Collider other)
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
            Game.Paused = true;

            hasExit = false;
            collider.enabled = false;

            Game.Sound2D(Game.SndSlideIn, 1.2f, 1f);

            generarImagen.Apply();
            
            StartCoroutine( IWait() );
        }
    }
    
    /// <summary>
    /// Ignored while the game is paused, which includes the whole panel wait that OnTriggerEnter
    /// starts.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if(Game.Paused)
        {
            return;
        }

        if (other.tag == "Player")
        {
            hasExit = true;

            Game.Sound2D(Game.SndSlideIn, 1.2f, 1f);
            generarImagen.Apply();
        }
    }

    public void Destroy()
    {
        collider.enabled = false;

        hasExit = false;
        Game.Sound2D(Game.SndSlideIn, 1.2f, 1f);
        generarImagen.Apply();

        StartCoroutine( IDelete() );
    }

    public void Hide()
    {
        hasExit = false;
        Game.Sound2D(Game.SndSlideIn, 1.2f, 1f);

        hasExit = true;
    }

    /// <summary>
    /// Waits 1 s, then until all touches lift, then another 1 s, then for the C key or a new touch,
    /// so a touch still held from before cannot dismiss the panel.
    /// </summary>
    IEnumerator IWait()
    {
        yield return new WaitForSeconds(1f);

        while(Input.touchCount > 0)
        {
            yield return null;
        }

        yield return new WaitForSeconds(1f);
        
        while( ! Input.GetKey(KeyCode.C) && Input.touchCount == 0)
        {
            yield return null;
        }

        Game.Sound2D(Game.SndValidate, 1.2f, 1f);
        Game.Paused = false;

        yield return null;
        
        Transform tr = generarImagen.transform;
        
        foreach(Transform t in tr)
        {
            t.GetComponent<CanvasController>().DisableManual(t);
        }
    }

    IEnumerator IDelete()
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
