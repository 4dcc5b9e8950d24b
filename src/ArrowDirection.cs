/*
 * Run turns on the assigned arrow's renderer; without an arrow it does nothing.
 */
using UnityEngine;

public class ArrowDirection : MonoBehaviour {
	public Transform arrow;

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	public void Run (){
		if (arrow){
			arrow.renderer.enabled = true;
		}
	}
}
