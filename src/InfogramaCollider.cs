/*
 * One-shot trigger: the first player entry while unpaused, with the infogram idle, shows the
 * sprite, calls Caminos Delete then Add if attached, and disables itself.
 */
using UnityEngine;
using EllaTia;

public class InfogramaCollider : MonoBehaviour {

	public InfogramaController infogramaController;
	public Sprite sprite;

	void OnTriggerEnter(Collider other)
	{
		if(Game.Paused) return;
		if(other.tag == "Player" && infogramaController.IsDone)
		{
			this.collider.enabled = false;
			infogramaController.Show(sprite);

			Caminos caminos = this.GetComponent<Caminos>();
			if(caminos)
			{
				caminos.Delete();
				caminos.Add();
			}

			this.enabled = false;
		}
	}
}
