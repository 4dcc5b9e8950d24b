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

	/// <summary>The score panel: a background and six digit images, with the ten digit sprites.</summary>
	public static HUDPuntaje Score ()
	{
		CanvasScaler canvas = Canvas ();
		HUDPuntaje score = Image ("HUDPuntaje", canvas.transform).gameObject.AddComponent<HUDPuntaje> ();
		score.canvasScaler = canvas;
		score.hud = score.GetComponent<Image> ().rectTransform;
		score.images = Images ("Digit", 7, score.transform);
		score.digitos = Sprites ("Digit", 10);
		return score;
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
