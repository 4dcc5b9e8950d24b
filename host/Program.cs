// The start: the Unity player's part. It gives the build list, builds the scenes that the start
// passes through with the objects their scripts need, and runs frames with a player's input.
using System;
using UnityEngine;
using UnityEngine.UI;
using EllaTia;

public static class Scenes
{
	public static readonly string[] BuildList = {
		Game.Splashscreen, Game.MenuPrincipal, Game.Nivel0, Game.Nivel1,
		Game.Nivel2, Game.Nivel3, Game.Nivel4, Game.Nivel5
	};

	// What the player looks at, hears and clicks, as the last scene built holds it.
	public static Image[] Logos, Notices;
	public static BtnComenzar Comenzar;
	public static Image Fade;
	public static AudioSource Music;
	public static AudioListener Listener;

	public static void Register ()
	{
		Engine.Scene (Game.Splashscreen, Splashscreen);
		Engine.Scene (Game.MenuPrincipal, MenuPrincipal);
		Engine.Scene (Game.Nivel0, Nivel0);
	}

	public static Image NewImage (string name, bool enabled)
	{
		Image image = new GameObject (name).AddComponent<Image> ();
		image.enabled = enabled;
		return image;
	}

	// The full-screen fade and the music player that every scene holds.
	public static void Common ()
	{
		Fade = NewImage ("Fade", true);
		Fade.color = Color.black;
		Fade.gameObject.AddComponent<FadeUI> ();
		GameObject music = new GameObject ("AudioGlobal");
		Music = music.AddComponent<AudioSource> ();
		Listener = music.AddComponent<AudioListener> ();
		AudioGlobal audioGlobal = music.AddComponent<AudioGlobal> ();
		audioGlobal.audioclips = Array.ConvertAll (Enum.GetNames (typeof(AudioGlobal.Clip)), n => new AudioClip (n, 60));
	}

	public static void Splashscreen ()
	{
		Common ();
		Logos = new[] { NewImage ("Logo 1", false), NewImage ("Logo 2", false) };
		Notices = new[] { NewImage ("Aviso", false) };
		Splashscreen splash = new GameObject ("Splashscreen").AddComponent<Splashscreen> ();
		splash.splashScreens = Logos;
		splash.imageAvisos = Notices;
		splash.imageLoading = NewImage ("Loading", false);
		Loading loading = new GameObject ("Loading").AddComponent<Loading> ();
		loading.background = NewImage ("Loading background", false);
		loading.image = NewImage ("Loading image", false);
	}

	public static void MenuPrincipal ()
	{
		Common ();
		Image panel = NewImage ("Panel fade", false);
		panel.color = Color.black;
		Comenzar = new GameObject ("BtnComenzar").AddComponent<BtnComenzar> ();
		Comenzar.panelFade = panel;
	}

	public static void Nivel0 ()
	{
		Common ();
		new GameObject ("Levelnitialize").AddComponent<Levelnitialize> ();
	}
}

public static class Program
{
	public static void Main ()
	{
		Engine.Reset (Scenes.BuildList);
		Scenes.Register ();
		Engine.SceneLoaded += name => Console.WriteLine ("Scene loaded: " + name);
		Engine.Load (Game.Splashscreen);
		// The logos pass; the player holds C at the notice.
		Engine.RunUntil (() => Scenes.Notices [0].enabled, 60);
		Engine.Hold (KeyCode.C);
		Engine.RunUntil (() => Application.loadedLevelName == Game.MenuPrincipal, 60);
		Engine.Release (KeyCode.C);
		// The player clicks Comenzar once the menu has started.
		Engine.Frames (2);
		Scenes.Comenzar.OnClic ();
		Engine.RunUntil (() => Application.loadedLevelName == Game.Nivel0 && !Game.Paused, 60);
		Console.WriteLine (Application.loadedLevelName + ": Game.Paused = " + Game.Paused);
	}
}
