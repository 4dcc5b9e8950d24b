/*
 * Slides a task panel between two marker transforms and rotates a toggle button, driven by UI
 * events. OnClic flips IsVisible and arms either the show or the hide flag. Show and Hide do the
 * same without touching the button. Update eases the panel toward the chosen target each frame and
 * clears both flags three seconds after the last call, so the motion stops wherever the easing has
 * reached.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class BarraDeTareas : MonoBehaviour
{
	public Image tareas;

	public Transform from;

	public Transform to;

	bool _show = false;

	bool _hide = false;

	float dtime;

	Button button;

	private bool _isVisible = false;

	public bool IsVisible
	{
		get{ return _isVisible; }
		set{ _isVisible = value; }
	}

	void Start()
	{

	}

	void Update()
	{
		if(_show)
		{
			// Lerp with 5 × deltaTime covers about 8% of the remaining distance per frame at 60
			// fps, so the panel approaches the target without overshooting.
			tareas.rectTransform.localPosition = Vector3.Lerp(tareas.rectTransform.localPosition, to.localPosition, 5f * Time.deltaTime);

			if(button)
			{
				button.transform.localRotation = Quaternion.Slerp(button.transform.localRotation, Quaternion.Euler(new Vector3(0f, 0f, 0f)), 20f * Time.deltaTime );
			}

			float t = (Time.time - dtime) / 1f;
			
			if(t > 3f)
			{
				_show = false;
				_hide = false;
			}

		}

		if(_hide)
		{
			tareas.rectTransform.localPosition = Vector3.Lerp(tareas.rectTransform.localPosition, from.localPosition, 5f * Time.deltaTime);
			
			if(button)
			{
				button.transform.localRotation = Quaternion.Slerp(button.transform.localRotation, Quaternion.Euler(new Vector3(0f, 0f, 180f)), 20f * Time.deltaTime );
			}

			float t = (Time.time - dtime) / 1f;
			
			if(t > 3f)
			{
				_hide = false;
				_show = false;
			}

		}
	}

	//UI Handler

	public void OnClic(Button button)
	{
		if (Input.GetKey (KeyCode.Backspace))
			return;

		// The button is stored so Update can rotate it; it stays non-interactable until Hover
		// re-enables it.
		this.button = button;

		this.button.interactable = false;

		if(!IsVisible)
		{
			IsVisible = true;

			_hide = false;
			_show = true;

			EllaTia.Game.Sound2D("slide_out", 1f, 1f);
		}
		else
		{
			IsVisible = false;

			_show = false;
			_hide = true;

			EllaTia.Game.Sound2D("slide_out", 1f, 1f);
		}

		dtime = Time.time;
	}

	public void Hover(Button button)
	{
		if (Input.GetKey (KeyCode.Backspace))
			return;

		this.button = button;

		this.button.interactable = true;
	}

	public void Show()
	{
		IsVisible = true;

		_hide = false;

		_show = true;

		dtime = Time.time;
	}

	public void Hide()
	{
		IsVisible = false;

		_show = false;

		_hide = true;

		dtime = Time.time;
	}
}
