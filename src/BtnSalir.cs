/*
 * Component with empty Start and Update; it does nothing.
 */
using UnityEngine;

public class BtnSalir : MonoBehaviour
{
	void Start ()
	{
	}
	
	void Update ()
	{
	}
}
