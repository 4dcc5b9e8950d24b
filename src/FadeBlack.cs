/*
 * Once Play is called, Update eases item's material colour toward black each frame and stops when
 * the colour compares equal to black.
 */
using UnityEngine;

public class FadeBlack : MonoBehaviour 
{
	public Transform item;

	private bool turnOn = true;

	void Start () 
	{
	}

	void Update () 
	{
		if (!turnOn)
		{
			if (item)
			{
				item.renderer.material.color = Color.Lerp(item.renderer.material.color, Color.black, 6 * Time.deltaTime);

				if (item.renderer.material.color == Color.black)
				{
					turnOn = true;
				}
			}
		}
	}

	public void Play()
	{
		turnOn = false;
	}
}
