/*
 * Setting generate replaces every child with a randomly chosen item prefab. Each copy keeps the
 * child's position, x and y rotation and local scale, gets a random z rotation, and the flag is
 * then cleared.
 */
using UnityEngine;
using System;

public class TRSRandom : MonoBehaviour
{
	public bool generate = false;
	public Transform[] items;

	void Start()
	{

	}

	void Update()
	{
		if(generate)
		{
			foreach(Transform child in transform)
			{
				Vector3 position = child.position;

				float x = child.eulerAngles.x;
				float y = child.eulerAngles.y;
				float z = UnityEngine.Random.Range (0f, 360f);

				Vector3 eulerAngles = new Vector3 (x, y, z);

				Quaternion rotation = Quaternion.Euler(eulerAngles);

				Vector3 scale = child.localScale;

				int p = UnityEngine.Random.Range(0, items.Length);

				Destroy(child.gameObject);

				// Instantiate gets no parent, so the copies land at the scene root and the child's
				// localScale becomes their root scale. Destroy takes effect after the frame, so
				// the loop still visits every child.
				Transform obj = (Transform)Instantiate(items[p], position, rotation);
				obj.localScale = scale;
				obj.name = items[p].name;
			}

			generate = false;
		}
	}


}
