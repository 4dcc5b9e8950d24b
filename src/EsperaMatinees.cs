using UnityEngine;
using EllaTia;

public class EsperaMatinees : MonoBehaviour
{
	public int indexMatinee = 1;
	
	// Use this for initialization
	void Start()
	{		
		
	}
	
	// Update is called once per frame
	void Update()
	{
		// Removes this object once the cutscene index reaches the configured value.
		if(indexMatinee == Matinees.Index){
			Destroy(gameObject);
		}
	}
}
