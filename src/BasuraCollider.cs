/*
 * When the player enters this trigger while the game is unpaused and the infogram controller is
 * idle, it shows the assigned sprite.
 */
using UnityEngine;
using EllaTia;

public class BasuraCollider : MonoBehaviour {
	public InfogramaController infogramaController0;
	public Sprite sprite;

	static bool _deleteAll = false;


	void Update () {

	}

	void OnTriggerEnter(Collider other)
	{
		if(Game.Paused) return;
		if(other.tag == "Player" && infogramaController0.IsDone)
		{
			infogramaController0.Show(sprite);
		}
	}

}
