/*
 * Starts the end-of-level screen when the player enters and disables its collider and itself so it
 * fires once; Play shows the screen directly, skipping those checks.
 */
using UnityEngine;

public class EndLevelController : MonoBehaviour
{
    public EndLevel endLevel;
    public Sprite  sprite;

    void OnTriggerEnter(Collider other)
    {
        if(EllaTia.Game.Paused)
        {
            return;
        }

        if(other.tag == "Player")
        {
            if(endLevel.IsDone)
            {
                collider.enabled = false;
                endLevel.Show(sprite);
                enabled = false;
            }
        }
    }

    public void Play()
    {
        endLevel.Show(sprite);
    }
}
