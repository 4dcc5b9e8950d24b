/*
 * Hides this object's renderer while the player is farther than threashold and shows it otherwise,
 * checking on every fourth unpaused frame.
 */
using UnityEngine;
using EllaTia;

public class OcclusionDistance : MonoBehaviour {

	public Transform player;
	public float threashold = 50.0f;

	void Update () {
		if (Game.Paused) return;

		if (Time.frameCount % 4 == 0 && player) {
			float distance = Vector3.Distance(player.position,transform.position);
			
			if (distance > threashold) {
				renderer.enabled = false;
			}else{
				renderer.enabled = true;
			}
		}
	}
}
