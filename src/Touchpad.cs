/*
 * Handles one on-screen GUITexture button, chosen by the GameObject's name. It tracks the first
 * two touches, sets the matching MagoloController flag while a claimed touch stays over the
 * texture, and clears it when that touch ends. Jump is a one-frame pulse, and a new jump is
 * accepted again after 3 s.
 */
using UnityEngine;
using System.Collections;

public class Touchpad : MonoBehaviour
{
		public const float maxAlpha = 0.5f;
		public MagoloController magoloController;

		/// <summary>
		/// Static, so all Touchpad instances share it. A value of −1 means the touch slot is free,
		/// and 1 means it was claimed by a Began touch that hit a texture.
		/// </summary>
		public static int[] fingerId = {-1, -1};
		private bool
				isJumping;
		private bool
				enabledJump = true;
	
		// Use this for initialization
		void Start ()
		{
				magoloController = GameObject.FindGameObjectWithTag ("Player").GetComponent<MagoloController> ();
				Input.multiTouchEnabled = true;
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (Input.touchCount == 0)
						return;
		
				// Touch 0 starting inside this texture claims slot 0.
				if (Input.GetTouch (0).phase == TouchPhase.Began) {

						if (guiTexture.HitTest (Input.GetTouch (0).position)) {
								if (fingerId [0] == -1) {
										fingerId [0] = 1;
								}
						}
				} else if (Input.GetTouch (0).phase == TouchPhase.Ended) {	
						// When a touch ends, this instance clears its action whether or not the
						// touch was over it.
						if (fingerId [0] == 1) {
								fingerId [0] = -1;
						}
						DisableAction ();
				} else if (fingerId [0] == 1) {
						if (guiTexture.HitTest (Input.GetTouch (0).position)) {
								EnableAction ();
						} else {
								guiTexture.color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
						}
				}

				// The second touch is handled the same way, using slot 1.
				if (Input.touchCount < 2)
						return;

				if (Input.GetTouch (1).phase == TouchPhase.Began) {
						if (guiTexture.HitTest (Input.GetTouch (1).position)) {
								if (fingerId [1] == -1) {
										fingerId [1] = 1;
								}
						}

				} else if (Input.GetTouch (1).phase == TouchPhase.Ended) {	
						if (fingerId [1] == 1) {
								fingerId [1] = -1;
						}
						DisableAction ();
				} else if (fingerId [1] == 1) {
						if (guiTexture.HitTest (Input.GetTouch (1).position)) {
								EnableAction ();
						} else {
								guiTexture.color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
						}
				}
		}

		void EnableAction ()
		{
				guiTexture.color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
				switch (name) {
				case "up":
						magoloController.up = true;
						break;
				case "left":
						magoloController.left = true;
						break;
				case "right":
						magoloController.right = true;
						break;
				case "down":
						magoloController.down = true;
						break;
				case "jump":
						// Repeated Update calls while a finger holds jump fire only once per
						// cooldown.
						if (enabledJump) {
								enabledJump = false;
								magoloController.jump = true;
								StartCoroutine (IWait ());
						}
						break;
				case "run":
						magoloController.run = true;
						break;
				}
		}

		void DisableAction ()
		{
				switch (name) {
				case "up":
						magoloController.up = false;
						break;
				case "left":
						magoloController.left = false;
						break;
				case "right":
						magoloController.right = false;
						break;
				case "down":
						magoloController.down = false;
						break;
				case "run":
						magoloController.run = false;
						break;
				}
				guiTexture.color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
		}

		IEnumerator IWait ()
		{
				// After one frame jump is cleared. The 3 s wait then blocks a new jump until it
				// ends.
				yield return null;
				magoloController.jump = false;
				yield return new WaitForSeconds (3f);
				enabledJump = true;
		}
}
