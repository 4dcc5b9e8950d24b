/*
 * Spawns a copy of gota every half second as a child of this object, switching on its renderer,
 * collider and gravity and adding TiempoDeVida. This repeats until Stop is called.
 */
using UnityEngine;
using System.Collections;

public class GeneradorAgua : MonoBehaviour 
{
	public GameObject gota;

	private bool canGenerate = true;

	void Start () 
	{
		StartCoroutine(IWait());
	}

	void Update () 
	{
	}

	private IEnumerator IWait()
	{
		float time = 0.5f;

		// Stop takes effect at this check after the current wait, so no drop spawns once it has
		// been called.
		while(canGenerate)
		{
			var aux = (GameObject)Instantiate(gota, gota.transform.position, gota.transform.rotation);

			aux.transform.parent = transform;

			aux.renderer.enabled = true;
			aux.collider.enabled = true;
			aux.rigidbody.useGravity = true;
			aux.AddComponent<TiempoDeVida>();

			yield return new WaitForSeconds(time);
		}
	}

	public void Stop()
	{
		canGenerate = false;
	}
}
