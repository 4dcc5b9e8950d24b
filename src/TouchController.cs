/*
 * The static Visible call sets which way to fade. Update then fades every child Image toward alpha
 * 0.9 or toward 0, disabling an image once it is fully transparent. The static flags are shared by
 * all instances.
 */
using UnityEngine;

public class TouchController : MonoBehaviour
{
		const float maxAlpha = 0.9f;
		private static bool _visible = false, _play;

		// Use this for initialization
		void Start ()
		{

		}
	
		// Update is called once per frame
		void Update ()
		{
				if (!_play)
						return;

				if (_visible) {
						foreach (Transform t in transform) {
								UnityEngine.UI.Image im = t.GetComponent<UnityEngine.UI.Image> ();
								if (im) {
										im.enabled = true;
										im.color = Color.Lerp (im.color, new Color (1f, 1f, 1f, maxAlpha), 5f * Time.deltaTime);

										// _play clears as soon as any one child exactly equals the
										// target colour, which stops fading for every child.
										if (im.color == new Color (1f, 1f, 1f, maxAlpha))
												_play = false;
								}
						}
				} else {
						foreach (Transform t in transform) {
								UnityEngine.UI.Image im = t.GetComponent<UnityEngine.UI.Image> ();
								if (im) {
										im.color = Color.Lerp (im.color, new Color (1f, 1f, 1f, 0f), 5f * Time.deltaTime);

										if (im.color == new Color (1f, 1f, 1f, 0f)) {
												im.enabled = false;
												_play = false;
										}
								}
						}
				}
		}

		public static void Visible (bool visible)
		{
				_visible = visible;
				_play = true;
		}
}
