using UnityEngine;

/// <summary>
/// Destroys either this object or obj at the end of the current frame.
/// </summary>
public class EliminarObj : MonoBehaviour
{
    public GameObject obj;
    public bool thisObject;

    // Use this for initialization
    void Start ()
    {
    }
    
    // Update is called once per frame
    void Update ()
    {
    }

    public void Apply()
    {
	    if(thisObject)
	    {
	        // A delay of one frame time lets the rest of the frame finish before the object is
	        // removed.
	        Destroy(gameObject, Time.deltaTime);
	    }
        else
        {
            Destroy(obj, Time.deltaTime);
        }
    }
}
