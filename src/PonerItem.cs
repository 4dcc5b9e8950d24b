/*
 * Keeps the item's renderer and collider off from Start until Add turns them back on. The item
 * stays hidden and cannot be touched until then.
 */
using UnityEngine;

public class PonerItem : MonoBehaviour {
	public Transform item;

	private void Start () {
		if(item){
			if(item.renderer){item.renderer.enabled = false;}
			if(item.collider){item.collider.enabled = false;}
		}
	}
	
	private void Update () {
	
	}

	public void Add(){
		if(item){
			if(item.renderer){item.renderer.enabled = true;}
			if(item.collider){item.collider.enabled = true;}
		}
	}
}
