using UnityEngine;
using System.Collections;

public class SkinnedMeshController : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}

	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// The Animator bool named after this GameObject is raised for exactly one frame to act as a
	/// trigger.
	/// </summary>
	public void Play()
	{
		GetComponent<Animator>().SetBool(name,true);
		StartCoroutine(IWait());
	}

	IEnumerator IWait()
	{
		// Waiting one frame lets the Animator see the true value before it is cleared.
		yield return null;
		GetComponent<Animator>().SetBool(name,false);
	}
}
