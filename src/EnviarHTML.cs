/*
 * On a button press, reports a score and level taken from the scene name to the web page, then
 * loads scene 1.
 */
using UnityEngine;
using System.Collections;

public class EnviarHTML : MonoBehaviour {

	string nivel = string.Empty;

	// Use this for initialization
	void Start () {
		string nombre = Application.loadedLevelName;
		nivel = nombre[nombre.Length-1].ToString();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnGUI() {
		if(GUI.Button(new Rect(0,0,100,40),"Nivel " + nivel)) {
			StartCoroutine(ISend());
		}
	}

	IEnumerator ISend(){
		// A scene name ending in 3 gives score 40 and level 3; a last character that is not a
		// digit makes int.Parse throw.
		int score = (int.Parse(nivel) * 10) + 10;
		int level = int.Parse(nivel);
		Application.ExternalCall("SendScore",score);
		yield return null;
		Application.ExternalCall("SendLevel",level);
		yield return null;
		Application.LoadLevel(1);
	}
}
