/*
 * Turns the assigned limite object on or off. Both calls do nothing when limite is unassigned.
 */
using UnityEngine;

public class LimiteSituacion : MonoBehaviour {
	public GameObject limite;

	private void Start () {
	}
	
	private void Update () {
	}

	public void Enable(){
		if(limite==null){return;}
		limite.SetActive (true);
	}

	public void Disable(){
		if(limite==null){return;}
		limite.SetActive (false);
	}
}
