/*
 * OnEnable runs before Start, so the first enable returns early; Start then disables the
 * component.
 */
using UnityEngine;
using EllaTia;

public class CasaController : MonoBehaviour
{
	bool isBegin;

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



	}

}
