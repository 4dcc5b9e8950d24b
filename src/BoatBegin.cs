/*
 * When the player enters this trigger outside a pause, the trigger switches itself off and a
 * coroutine seats the player on the boat behind a fade. It pauses the game, freezes the player's
 * rigidbody, disables MagoloController, snaps the player to playerRef and parents them to boat
 * with a yaw of -90. It then fades back in, calls Boat.Play and unpauses.
 */
using UnityEngine;
using System.Collections;
using EllaTia;

public class BoatBegin : MonoBehaviour 
{
	public Transform boat;
	public Transform playerRef;
	Transform player;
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
			StartCoroutine(CaminarHaciaBote());
		}
	}

	IEnumerator CaminarHaciaBote()
	{
		Game.Paused = true;
		FadeUI.Out();

		while (!FadeUI.IsDone) yield return null;

		if(player)
		{
			if(player.rigidbody)
			{
				player.rigidbody.useGravity = false;
				player.rigidbody.isKinematic = true;
			}
			yield return null;
			player.GetComponent<MagoloController>().enabled = false;
			player.position = playerRef.position;
			player.rotation = playerRef.rotation;
		}
		
		yield return new WaitForSeconds(1);
		
		player.parent = boat.transform;
		player.eulerAngles = new Vector3(player.eulerAngles.x,-90,player.eulerAngles.z);

		
		FadeUI.In();
		while (!FadeUI.IsDone) yield return null;
	
		if(boat) boat.GetComponent<Boat>().Play();

		Game.Paused = false;
	}
}
