using UnityEngine;

/// <summary>
/// Eases the door toward toAngle when opened and back to its starting angle when closed.
/// </summary>
public class DoorOpen : MonoBehaviour
{
    public bool byCollision;

    public Vector3 fromAngle;
    public Vector3 toAngle;

	bool isOpened = false;
	bool isClosed = false;
    
    float dtime;

	// Use this for initialization
	void Start ()
    {
		// The starting rotation overwrites any value set in the Inspector.
		fromAngle = transform.localEulerAngles;
	}

	// Update is called once per frame
	void Update ()
	{
		if(isOpened)
		{
			// Slerp from the current rotation with a fixed factor slows as it nears the target and
			// never quite arrives.
			transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(toAngle), 2f * Time.deltaTime);
		}

		if(isClosed)
		{
			transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(fromAngle), 2f * Time.deltaTime);
		}
	}

	public void Open()
    {
        dtime = Time.time;

		isClosed = false;
		isOpened = true;
	}

	public void Close()
    {
        dtime = Time.time;

        isOpened = false;
        isClosed = true;
	}

    void OnCollisionEnter(Collision other)
    {
        if(!byCollision)
        {
            return;
        }

        // Opens on player contact only when byCollision is set, even after Close; nothing here ever
        // closes it again.
        if(other.transform.tag == "Player")
        {
            Open();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(!byCollision)
        {
            return;
        }

        if(other.tag == "Player")
        {
            Open();
        }
    }
}
