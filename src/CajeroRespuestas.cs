/*
 * Drives three feedback panels by option number: 1 the press-C prompt, 2 the correct-answer panel,
 * 3 the wrong-answer panel; any other number does nothing. Show and Hide both call Apply on the
 * same GenerarImagen, and Hide also starts a coroutine that calls DisableManual on each child's
 * CanvasController, so every child needs one.
 */
using UnityEngine;
using System.Collections;

public class CajeroRespuestas : MonoBehaviour {
	public GenerarImagen respuestaBuena;
	public GenerarImagen respuestaMala;
	public GenerarImagen presionaC;

	public void Show (int opcion){
		switch (opcion){
		case 1:
			presionaC.Apply ();
		break;
		case 2:
			respuestaBuena.Apply ();
		break;
		case 3:
			respuestaMala.Apply ();
		break;
		}
	}

	public void Hide (int opcion){
		switch (opcion){
		case 1:
			presionaC.Apply ();
			StartCoroutine (IWaitPresionaC());
		break;
		case 2:
			respuestaBuena.Apply ();
			StartCoroutine (IWaitBueno ());
		break;
		case 3:
			respuestaMala.Apply ();
			StartCoroutine (IWaitMalo ());
		break;
		}
	}

	IEnumerator IWaitBueno ()
	{
		// The answer panels wait 0.8 seconds before their children are disabled, while the prompt
		// waits only one frame.
		yield return new WaitForSeconds (0.8f);
		Transform tr = respuestaBuena.transform;
		foreach (Transform t in tr){
			t.GetComponent<CanvasController>().DisableManual (t);
		}
	} 

	IEnumerator IWaitMalo ()
	{
		yield return new WaitForSeconds (0.8f);
		Transform tr = respuestaMala.transform;
		foreach (Transform t in tr){
			t.GetComponent<CanvasController>().DisableManual (t);
		}          
	}
	
	IEnumerator IWaitPresionaC ()
	{
		yield return null;

		Transform tr = presionaC.transform;
		foreach (Transform t in tr){
			t.GetComponent<CanvasController>().DisableManual (t);
		}
	}
}
