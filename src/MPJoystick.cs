/*
 * Turns named pad presses and releases into the direction, run and jump flags of the
 * MagoloController found on the object tagged "Player" at Start. A press sets a flag and a release
 * clears it. Jump is a one-frame pulse instead: the press sets it, and IJump clears it after one
 * frame and re-arms jumping after 2.5 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum Axis
{
		X,
		Y,
		Z
}

public enum Touchpadd
{
		up,
	    down,
		left,
		right,
		run,
		jump
}

public class MPJoystick : MonoBehaviour
{
		public MagoloController magoloController;

		// Use this for initialization
		void Start ()
		{
				magoloController = GameObject.FindGameObjectWithTag ("Player").GetComponent<MagoloController> ();
		}

		/// <summary>
		/// Stays false from an accepted jump press until IJump re-arms it, so jump presses in that
		/// window are ignored.
		/// </summary>
		private bool enabledJump = true;

		public void OnPadSelect (string ctrlname)
		{
				switch (ctrlname) {
				case "up":
						magoloController.up = true;
						break;
				case "left":
						magoloController.left = true;
						break;
				case "right":
						magoloController.right = true;
						break;
				case "run":
						magoloController.run = true;
						break;
				case "jump":
						if (enabledJump) {
								enabledJump = false;
								magoloController.jump = true;
								StartCoroutine (IJump ());
						}
						break;
				}
		}

		/// <summary>
		/// Jump has no case here because IJump already clears the jump flag.
		/// </summary>
		public void OnPadDeselect (string ctrlname)
		{
				switch (ctrlname) {
				case "up":
						magoloController.up = false;
						break;
				case "left":
						magoloController.left = false;
						break;
				case "right":
						magoloController.right = false;
						break;
				case "run":
						magoloController.run = false;
						break;
				}
		}

		IEnumerator IJump ()
		{
				// Waiting one frame keeps jump true for exactly one frame, so it works as a single
				// trigger.
				yield return null;
				magoloController.jump = false;
				yield return new WaitForSeconds (2.5f);
				enabledJump = true;
		}
}
