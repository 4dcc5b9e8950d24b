using UnityEngine;
using System.Collections;

public class MorpherController : MonoBehaviour {

	public bool play;
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public Transform[] otherMorphers;

	/// <summary>
	/// Waits only on the first morpher, so otherMorphers must hold at least one entry with
	/// MorpherTargets.
	/// </summary>
	IEnumerator IStart(int index,string name)
	{
		while (!otherMorphers[0].GetComponent<MorpherTargets>().IsDone) yield return null;
		
	}


}
