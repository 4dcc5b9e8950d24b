/*
 * Turns colliderGeneral off while the player is inside this trigger and back on when the player
 * leaves; with no colliderGeneral assigned, both handlers return at once.
 */
using UnityEngine;

public class ColisionGeneral : MonoBehaviour
{
    public Collider colliderGeneral;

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
        if(colliderGeneral == null)
        {
            return;
        }

        if(other.tag == "Player")
        {
            colliderGeneral.enabled = false;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(colliderGeneral == null)
        {
            return;
        }

        if(other.tag == "Player")
        {
            colliderGeneral.enabled = true;
        }
    }
}
