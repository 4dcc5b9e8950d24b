/*
 * Disables itself at start; each later enable places the player and camera through Game.CopyFrom
 * using their reference transforms and turns on player gravity.
 */
using UnityEngine;
using EllaTia;

public class CasaSetting : MonoBehaviour
{
	bool isBegin;

	public Transform player;
	public Transform playerRef;

	public Transform camera;
	public Transform cameraRef;

	bool exit;

	void Start()
	{
		isBegin = true;

		enabled = false;
	}
	
	void Update()
	{
		
	}
	
	void OnEnable()
	{
		if(!isBegin)
			return;

		Game.CopyFrom(player, playerRef);
		Game.CopyFrom(camera, cameraRef);

		player.rigidbody.useGravity = true;
	}

}
