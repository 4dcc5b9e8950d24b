/*
 * Clears the static CanPlant flag while a Player-tagged collider is inside this trigger and sets
 * it again on exit, ignoring both while paused.
 */
using UnityEngine;
using EllaTia;

public class AreaRestringida : MonoBehaviour 
{
	private static bool _canPlant = true;
	public static bool CanPlant { get { return _canPlant; } set { _canPlant = value; } }
	
	void Start()
	{
	}
	
	void Update()
	{
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (Game.Paused) return;

		if (other.tag == "Player")
		{
			CanPlant = false;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (Game.Paused) return;

		if (other.tag == "Player")
		{
			CanPlant = true;
		}
	}
}
