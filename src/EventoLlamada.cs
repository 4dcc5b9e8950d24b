using UnityEngine;
using EllaTia;

/// <summary>
/// Trigger that records, once, that the player reached the call point.
/// </summary>
public class EventoLlamada : MonoBehaviour
{
	/// <summary>
	/// Static, so it stays true across scene loads until something resets it.
	/// </summary>
	private static bool _isDone = false;
	public static bool IsDone{
		get { return _isDone; }
		set { _isDone = value; }
	}
	
	// Use this for initialization
	void Start()
	{		
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(Game.Paused) return;

		if(other.tag == "Player"){
			// The trigger is disabled so the flag is set only once.
			collider.enabled = false;
			IsDone = true;
		}
	}
}
