// Stand-in for Unity's UI module, to run the game's scripts here: UI components keep their values;
// nothing is drawn. A handler bound to a button is called by the host or a test, as the click would.
namespace UnityEngine.UI
{
	[RequireComponent (typeof(RectTransform))]
	[RequireComponent (typeof(CanvasRenderer))]
	public class Graphic : Behaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	[RequireComponent (typeof(RectTransform))]
	public class Selectable : Behaviour
	{
		public enum Transition
		{
			None,
			ColorTint,
			SpriteSwap,
			Animation
		}

		public bool interactable = true;
		public Transition transition = Transition.ColorTint;
		internal Image _image;

		// The target graphic; unless the scene sets another, the Image beside it, as the editor sets it.
		public Image image {
			get { return _image ?? GetComponent<Image> (); }
			set { _image = value; }
		}
	}

	public class Button : Selectable
	{
	}

	public class Toggle : Selectable
	{
		public bool isOn;
	}

	public class Slider : Selectable
	{
		public float value;
	}

	public class CanvasScaler : Behaviour
	{
		public Vector2 referenceResolution = new Vector2 (800, 600);
	}
}
