using UnityEngine;
using EllaTia; 

public class SendScores : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Pressing P sends the current score to the page.
		if(Input.GetKeyDown(KeyCode.P)){
			BrowserCommunication.SendScore();
		}
	}
}
