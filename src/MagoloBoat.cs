/*
 * Component whose Update only checks Game.Paused; it does nothing either way.
 */
using UnityEngine;
using EllaTia;

public class MagoloBoat : MonoBehaviour
{
	void Start ()
	{
	}
	
	void Update ()
	{
	    if (Game.Paused) return;
	}
}
