/*
 * When update is ticked, in the editor too, snaps this object or each direct child down onto
 * whatever a downward raycast hits, then clears update.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class PlaceToGround : MonoBehaviour {

	public bool update;
	public bool thisObject = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (update) {
			
			if (thisObject) {
				
				RaycastHit hit;
				if(Physics.Raycast(transform.position,-Vector3.up, out hit,100.0f)){
					
					float distance = hit.distance;
					// A hit 2.0 below moves it down 2.15, leaving it 0.15 under the surface;
					// children sink 0.12, and anything with no hit within 100 units stays put.
					transform.position += new Vector3(0, -(distance + 0.15f), 0); 
				}

			}else{
				
				foreach (Transform item in transform) {
					
					RaycastHit hit;
					if(Physics.Raycast(item.position,-Vector3.up, out hit,100.0f)){
						
						float distance = hit.distance;
						item.position += new Vector3(0, -(distance + 0.12f), 0); 
					}
				}
			}
			
			update = false;
		}
	}
}
