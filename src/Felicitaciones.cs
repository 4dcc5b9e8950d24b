/*
 * Forwards Show and Hide to generarImagen's Apply and Hide.
 */
using UnityEngine;

public class Felicitaciones : MonoBehaviour 
{
	public GenerarImagen generarImagen;

	void Start () 
	{
	}

	void Update () 
	{
	}

	public void Show()
	{
		generarImagen.Apply();
	}

	public void Hide()
	{
		generarImagen.Hide();
	}
}
