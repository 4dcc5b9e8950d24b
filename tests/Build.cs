using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaTia;

// Scene data that many jobs' tests need, built as a scene would hold it.
public static class Build
{
	/// <summary>
	/// A fresh engine with the game's build list, loading the named scene with the fade and the
	/// music player (as every scene holds them) and what more adds.
	/// </summary>
	public static void Level (string scene, Action more = null)
	{
		// A fade or music change left running by an earlier test ends first (their state is static).
		Engine.Reset (Scenes.BuildList);
		Engine.Build (Scenes.Common);
		Engine.RunUntil (() => FadeUI.IsDone && AudioGlobal.IsDone, 5);
		Engine.Reset (Scenes.BuildList);
		Game.Reset ();
		Nivel1.Reset ();
		Game.Score = 0;
		Engine.Load (scene, () => {
			Scenes.Common ();
			if (more != null)
				more ();
		});
	}

	/// <summary>The player, tagged "Player", with a collider and a rigidbody.</summary>
	public static GameObject Player (Vector3 position)
	{
		var player = new GameObject ("Player");
		player.tag = "Player";
		player.transform.position = position;
		player.AddComponent<BoxCollider> ();
		player.AddComponent<Rigidbody> ();
		return player;
	}

	/// <summary>A trigger of the given size at a position.</summary>
	public static BoxCollider Trigger (GameObject o, Vector3 position, float size = 2)
	{
		o.transform.position = position;
		BoxCollider box = o.AddComponent<BoxCollider> ();
		box.isTrigger = true;
		box.size = Vector3.one * size;
		return box;
	}

	/// <summary>A trigger named name at x on the x axis, under parent when given, carrying script T.</summary>
	public static T Trigger<T> (string name, float x, Transform parent = null) where T : Component
	{
		var o = new GameObject (name);
		o.transform.parent = parent;
		Trigger (o, new Vector3 (x, 0, 0));
		return o.AddComponent<T> ();
	}

	/// <summary>A visible object with its own material, under parent when given.</summary>
	public static Renderer Shape (string name, Vector3 position, Transform parent = null)
	{
		var o = new GameObject (name);
		o.transform.parent = parent;
		o.transform.position = position;
		Renderer r = o.AddComponent<MeshRenderer> ();
		r.material = new Material (Shader.Find ("Diffuse"));
		return r;
	}

	/// <summary>Flat ground: a box collider 100 by 100 whose top is at height top.</summary>
	public static BoxCollider Ground (float top = 0)
	{
		BoxCollider ground = new GameObject ("Ground").AddComponent<BoxCollider> ();
		ground.size = new Vector3 (100, 1, 100);
		ground.transform.position = new Vector3 (0, top - 0.5f, 0);
		return ground;
	}

	/// <summary>The main camera (tagged "MainCamera"), turned yaw degrees about y.</summary>
	public static Camera MainCamera (float yaw = 0)
	{
		Camera camera = new GameObject ("Main Camera").AddComponent<Camera> ();
		camera.tag = "MainCamera";
		camera.transform.eulerAngles = new Vector3 (0, yaw, 0);
		return camera;
	}

	/// <summary>A Spline through the points, a child each, in order.</summary>
	public static Spline Spline (params Vector3[] points)
	{
		Spline spline = new GameObject ("Spline").AddComponent<Spline> ();
		foreach (Vector3 point in points) {
			Transform t = new GameObject ("Point").transform;
			t.parent = spline.transform;
			t.position = point;
		}
		return spline;
	}

	/// <summary>A shown image, under parent when given.</summary>
	public static Image Image (string name, Transform parent = null)
	{
		Image image = Scenes.NewImage (name, true);
		image.transform.parent = parent;
		return image;
	}

	/// <summary>A hidden image (turned off, as an overlay waits), under parent when given.</summary>
	public static Image Hidden (string name, Transform parent = null)
	{
		Image image = Image (name, parent);
		image.enabled = false;
		return image;
	}

	/// <summary>A hidden image with a button, off and not interactable, as a closed overlay leaves it.</summary>
	public static Button HiddenButton (string name)
	{
		Button button = Hidden (name).gameObject.AddComponent<Button> ();
		button.enabled = button.interactable = false;
		return button;
	}

	/// <summary>Shown images named name 0, name 1, ...</summary>
	public static Image[] Images (string name, int count, Transform parent = null)
	{
		var images = new Image[count];
		for (int i = 0; i < count; i++)
			images [i] = Image (name + " " + i, parent);
		return images;
	}

	/// <summary>Sprites named name 0, name 1, ...</summary>
	public static Sprite[] Sprites (string name, int count)
	{
		var sprites = new Sprite[count];
		for (int i = 0; i < count; i++)
			sprites [i] = new Sprite { name = name + " " + i };
		return sprites;
	}

	/// <summary>A canvas at the reference resolution 1280 x 720.</summary>
	public static CanvasScaler Canvas ()
	{
		CanvasScaler scaler = new GameObject ("Canvas").AddComponent<CanvasScaler> ();
		scaler.referenceResolution = new Vector2 (1280, 720);
		return scaler;
	}

	// Sets a script's public field to what make makes, as the scene sets it, where the script has
	// that field.
	static void Set (object o, string field, Func<object> make)
	{
		var f = o.GetType ().GetField (field);
		if (f != null)
			f.SetValue (o, make ());
	}

	/// <summary>
	/// A HUD panel T on its own canvas: its image is the hud that slides, with images (as many as
	/// count), three items and a button under it, each made where T has that field. HUDControl
	/// comes with T.
	/// </summary>
	public static T Panel<T> (int count = 6) where T : MonoBehaviour
	{
		CanvasScaler canvas = Canvas ();
		T panel = Image (typeof(T).Name, canvas.transform).gameObject.AddComponent<T> ();
		Set (panel, "canvasScaler", () => canvas);
		Set (panel, "hud", () => panel.GetComponent<Image> ().rectTransform);
		Set (panel, "images", () => Images ("Image", count, panel.transform));
		Set (panel, "items", () => Images ("Item", 3, panel.transform));
		Set (panel, "button", () => Image ("Button", panel.transform).gameObject.AddComponent<Button> ());
		return panel;
	}

	/// <summary>
	/// A closed overlay T (a picture, a panel, a menu) on its own object: its background and picture
	/// hidden and, where T has them, its Continuar and Salir buttons hidden and off.
	/// </summary>
	public static T Overlay<T> () where T : MonoBehaviour
	{
		T overlay = new GameObject (typeof(T).Name).AddComponent<T> ();
		Set (overlay, "background", () => Hidden ("Background"));
		Set (overlay, "infograma", () => Hidden ("Infograma"));
		Set (overlay, "buttonContinuar", () => HiddenButton ("Continuar"));
		Set (overlay, "buttonSalir", () => HiddenButton ("Salir"));
		return overlay;
	}

	/// <summary>The pause menu (GameEscape, closed) and the GameController that opens it.</summary>
	public static GameController PauseMenu ()
	{
		GameController controller = new GameObject ("GameController").AddComponent<GameController> ();
		controller.gameEscape = Overlay<GameEscape> ();
		return controller;
	}

	/// <summary>The loading screen: Loading with its background and image, hidden.</summary>
	public static Loading Loading ()
	{
		Loading loading = new GameObject ("Loading").AddComponent<Loading> ();
		loading.background = Hidden ("Loading background");
		loading.image = Hidden ("Loading image");
		return loading;
	}

	/// <summary>The score panel: a background and six digit images, with the ten digit sprites.</summary>
	public static HUDPuntaje Score ()
	{
		HUDPuntaje score = Panel<HUDPuntaje> (7);
		score.digitos = Sprites ("Digit", 10);
		return score;
	}

	// The level's HUD, as Hud last built it.
	public static HUDPuntaje HudScore;
	public static HUDTareas HudTasks;
	public static HUDBasuras HudLitter;
	public static HUDPanel HudWater;
	public static Image HudTouch;

	/// <summary>
	/// The level's HUD: the score, the task list, the litter, the water and food panel, and the
	/// touch controls' image, hidden and clear until the level shows it.
	/// </summary>
	public static void Hud ()
	{
		HudScore = Score ();
		HudTasks = Panel<HUDTareas> (3);
		HudLitter = Panel<HUDBasuras> (3);
		HudWater = Panel<HUDPanel> (11);
		HudTouch = Hidden ("Touch", new GameObject ("TouchController").AddComponent<TouchController> ().transform);
		HudTouch.color = Game.ColorAlphaZero;
	}

	/// <summary>
	/// A picture sequence: GenerarImagen and its inactive template, whose root holds CanvasController
	/// and CanvasEvent and whose children are fading images; the first carries the button that
	/// CanvasEvent swaps.
	/// </summary>
	public static GenerarImagen Pictures (string name, int count = 1)
	{
		var template = new GameObject (name + " sequence");
		CanvasController controller = template.AddComponent<CanvasController> ();
		CanvasEvent canvasEvent = template.AddComponent<CanvasEvent> ();
		foreach (Image image in Images (name, count, template.transform))
			image.gameObject.AddComponent<FadeImagen> ().canvasController = controller;
		canvasEvent.button = template.transform.GetChild (0).gameObject.AddComponent<Button> ();
		template.SetActive (false);
		GenerarImagen pictures = new GameObject (name).AddComponent<GenerarImagen> ();
		pictures.refrence = template;
		pictures.sprites = new List<Sprite> (Sprites (name, count));
		return pictures;
	}

	/// <summary>The shown copy of a sequence, or null.</summary>
	public static CanvasEvent Shown (GenerarImagen pictures)
	{
		return pictures.transform.childCount > 0 ? pictures.transform.GetChild (0).GetComponent<CanvasEvent> () : null;
	}

	/// <summary>The click on the shown picture, as its button's binding calls it.</summary>
	public static void Click (GenerarImagen pictures)
	{
		Shown (pictures).onClic3 (new Sprite { name = "clicked" });
	}
}
