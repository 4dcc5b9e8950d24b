/*
 * Static Up, Down, Enable and Disable calls leave requests that Update applies to the light on the
 * same object. Up sets the intensity to 0.5 and Down sets it to 0.2.
 */
using UnityEngine;

public class LightInterface : MonoBehaviour {
	private static bool _up = false;
	private static bool _down = false;
	private static bool _enable = true;

	public LightInterface(){
	}

	private void Start () {
	}
	
	private void Update () {
		// The first instance to run Update clears the request flag.
		if (_up) {_up=false;light.intensity=0.5f;}
		if (_down) {_down=false;light.intensity=0.2f;}
		// The enabled state is written again on every frame and is never cleared.
		light.enabled = _enable;
	}

	public static void Up(){_down=false;_up=true;}
	public static void Down(){_up=false;_down=true;}
	public static void Enable(){_enable=true;}
	public static void Disable(){_enable=false;}
}
