/*
 * Slides the situacion image horizontally between the x positions of the from and to transforms.
 * OnClic toggles the direction, while Show and Hide force it. Update eases the x position each
 * frame and stops moving 3 seconds after the last call that set dtime.
 */
using UnityEngine;
using UnityEngine.UI;
using EllaTia;

public class SituacionI : MonoBehaviour
{
		public Image situacion;
		bool _show;
		bool _hide;
		float dtime;
		Button button;
		bool _isVisible;

		public bool IsVisible {
				get { return _isVisible; }
				set { _isVisible = value; }
		}

		// Use this for initialization
		void Start ()
		{
		
		}

		// Update is called once per frame
		void Update ()
		{
				if (_show) {
						Vector3 localposition = situacion.rectTransform.localPosition;
						localposition.x = to.localPosition.x;
						// Only x changes. Lerp by 8·deltaTime covers about 13% of the remaining
						// distance per frame at 60 fps, so the motion eases out.
						situacion.rectTransform.localPosition = Vector3.Lerp (situacion.rectTransform.localPosition, localposition, 8f * Time.deltaTime);

						// Seconds since dtime was set. After 3 s both flags clear and Update stops
						// moving the image.
						float finalTime = (Time.time - dtime) / 1.0f;
						if (finalTime > 3f) {
								_show = false;
								_hide = false;
						}
				}

				if (_hide) {
						Vector3 localposition = situacion.rectTransform.localPosition;
						localposition.x = from.localPosition.x;
						situacion.rectTransform.localPosition = Vector3.Lerp (situacion.rectTransform.localPosition, localposition, 8f * Time.deltaTime);

						float finalTime = (Time.time - dtime) / 1.0f;
						if (finalTime > 3f) {
								_hide = false;
								_show = false;
						}
				}
		}

		public Transform from, to;

		public void OnClic (Button button)
		{
				// Clicks are ignored while Backspace is held.
				if (Input.GetKey (KeyCode.Backspace))
						return;

				this.button = button;
				
				// Show and Hide do not change IsVisible, so OnClic toggles from whatever value it
				// last set.
				if (!IsVisible) {
						IsVisible = true;
						_hide = false;
						_show = true;
						Game.Sound2D ("slide_out");
				} else {
						IsVisible = false;
						_show = false;
						_hide = true;
						Game.Sound2D ("slide_out");
				}

				dtime = Time.time;
		}

		public void Hover (Button button)
		{
				if (Input.GetKey (KeyCode.Backspace))
						return;

				this.button = button;		
				
				this.button.interactable = true;
		}

		public void Show ()
		{
				_hide = false;
				_show = true;
				dtime = Time.time;
		}

		public void Hide ()
		{
				_show = false;
				_hide = true;
				dtime = Time.time;
		}
}
