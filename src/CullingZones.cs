/*
 * Hides or shows this object and its nearby descendants depending on the distance to the player.
 * Every fourth frame, if no pass is running, Update compares the distance with threashold and
 * starts SetVisible. That pass toggles renderer, collider, light and animation on this object and
 * on children down to three levels. It yields a frame after each descendant renderer it touches,
 * which spreads the work over frames, and isDone blocks a new pass until the current one ends.
 */
using UnityEngine;
using System.Collections;

public class CullingZones : MonoBehaviour
{
    Transform player;
    public float threashold = 40f;
    bool isDone = true;

    // Use this for initialization
    void Start ()
    {
        isDone = true;

        // Needs an object tagged Player in the scene at Start.
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }
    
    // Update is called once per frame
    void Update ()
    {
        // With the default 40, an object 50 units away is hidden and one 30 away shown; the pass
        // reruns even when visibility has not changed.
        if(Time.frameCount % 4 == 0 && isDone)
        {
            isDone = false;

            float distance = Vector3.Distance(transform.position, player.position);
            if(distance > threashold)
            {
                StartCoroutine(SetVisible(false));
            }
            else
            {
                StartCoroutine(SetVisible(true));
            }
        }
    }


    IEnumerator SetVisible(bool visible)
    {
        if(transform.renderer)
        {
            transform.renderer.enabled = visible;
        }

        if(transform.collider)
        {
            transform.collider.enabled = visible;
        }

        if(transform.light)
        {
            transform.light.enabled = visible;
        }

        if(transform.animation)
        {
            transform.animation.enabled = visible;
        }

        
        // On descendants, collider, light and animation are switched only when that same transform
        // has a renderer; a child with just a collider keeps its state.
        foreach (Transform tr1 in transform) 
        {
            if(tr1.renderer)
            {
                tr1.renderer.enabled = visible;
                
                if(tr1.collider)
                {
                    tr1.collider.enabled = visible;
                }

                if(tr1.light)
                {
                    tr1.light.enabled = visible;
                }
                
                if(tr1.animation)
                {
                    tr1.animation.enabled = visible;
                }

                // One frame per rendered descendant, so a parent with ten rendered children needs
                // at least ten frames before isDone is set again.
                yield return null;
            }

            foreach(Transform tr2 in tr1)
            {
                if(tr2.renderer)
                {
                    tr2.renderer.enabled = visible;
                    
                    if(tr2.collider)
                    {
                        tr2.collider.enabled = visible;
                    }

                    if(tr2.light)
                    {
                        tr2.light.enabled = visible;
                    }
                    
                    if(tr2.animation)
                    {
                        tr2.animation.enabled = visible;
                    }

                   yield return null;
                }

                foreach(Transform tr3 in tr2)
                {
                    if(tr3.renderer)
                    {
                        tr3.renderer.enabled = visible;
                        
                        if(tr3.collider)
                        {
                            tr3.collider.enabled = visible;
                        }
                        
                        if(tr3.light)
                        {
                            tr3.light.enabled = visible;
                        }
                        
                        if(tr3.animation)
                        {
                            tr3.animation.enabled = visible;
                        }
                        
                        yield return null;
                    }
                }
            }
        }

        isDone = true;
    }
}
