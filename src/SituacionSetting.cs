/*
 * Stays disabled after Start. Once enabled, it copies the camera from cameraRef, plays the
 * situation music and fades the UI in after 2 s.
 */
using UnityEngine;
using System.Collections;
using EllaTia;

public class SituacionSetting : MonoBehaviour
{
		public Transform camera, cameraRef;
		bool isBegin;

		void Start ()
		{
				isBegin = true;
				enabled = false;
		}

		void Update ()
		{
		
		}

		void OnEnable ()
		{
				// Unity calls OnEnable before Start on first activation, so isBegin is still false
				// then and setup is skipped. Start sets it and disables the component, so only a
				// later enable runs the setup.
				if (!isBegin)
						return;

				Game.CopyFrom (camera, cameraRef);
				StartCoroutine (IStart ());
		}

		IEnumerator IStart ()
		{
				AudioGlobal.Play (AudioGlobal.Clip.Situacion1);
				yield return new WaitForSeconds (2f);
				FadeUI.In ();
				while(!FadeUI.IsDone)
						yield return null;
		}
}
