/*
 * Reverses the boarding when the player enters this trigger. Behind a fade-out it disables the
 * Boat and the motor control on the player's parent, detaches the parent's children, restores the
 * player's rigidbody physics, snaps the player to playerRef and re-enables MagoloController. The
 * game is unpaused before the fade-in finishes.
 */
using UnityEngine;
using System.Collections;
using EllaTia;

public class BoatEnd : MonoBehaviour 
{
	public Transform playerRef;
	public Transform player;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(Game.Paused) return;

		if(other.tag == "Player")
		{
			collider.enabled = false;
			player = other.transform;
			StartCoroutine(SubirMuelle());
		}
	}

	IEnumerator SubirMuelle()
	{
		
		Game.Paused = true;
		FadeUI.Out();
		while (!FadeUI.IsDone) yield return null;
		
		if(player.parent.GetComponent<Boat>())
		{
			player.parent.GetComponent<Boat>().enabled = false;
			// The motor would keep the boat's last input and sail on.
			if(player.parent.GetComponent<CharacterMotor>()) player.parent.GetComponent<CharacterMotor>().canControl = false;
		}
		
		// This releases every child of the boat, not only the player.
		player.parent.DetachChildren();
		
		
		if(player.rigidbody) 
		{
			player.rigidbody.isKinematic = false;
			player.rigidbody.useGravity = true;
		}
		
		yield return null;
		player.position = playerRef.position;
		player.rotation = playerRef.rotation;
		
		FadeUI.In();
		player.GetComponent<MagoloController>().enabled = true;

		Game.Paused = false;
		while (!FadeUI.IsDone) yield return null;
	}
}
