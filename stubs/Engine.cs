// Stand-in for the Unity engine, to run the game's scripts here: the player loop, scenes, time,
// application, resources. Engine is the surface that the host and the tests drive it with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>> ();
		internal static List<string> buildList = new List<string> ();
		static Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		internal static int building, pendingLoad = -1;
		internal static AsyncOperation pendingAsync;
		internal static bool inEndOfFrame;
		internal static readonly object Missing = new object ();

		/// <summary>Exceptions thrown by the scripts and errors the engine would log.</summary>
		public static List<string> Errors = new List<string> ();
		public static bool HasQuit;
		public static event Action<string> SceneLoaded;

		/// <summary>A fresh, empty engine with the given scene build list.</summary>
		public static void Reset (params string[] scenes)
		{
			foreach (GameObject o in objects.ToArray ())
				Kill (o);
			objects.Clear ();
			coroutines.Clear ();
			destroys.Clear ();
			builders.Clear ();
			buildList = scenes.ToList ();
			building = 0;
			pendingLoad = -1;
			pendingAsync = null;
			Errors.Clear ();
			HasQuit = false;
			SceneLoaded = null;
			Application.level = -1;
			Time.time = 0;
			Time.frameCount = 0;
			Input.Clear ();
			Physics.pairs.Clear ();
			Shader.shaders.Clear ();
			QualitySettings.currentLevel = QualityLevel.Good;
			QualitySettings.vSyncCount = 1;
			Random.rng = new System.Random (1);
		}

		/// <summary>Gives the builder of a scene: it makes the scene's objects with their fields set.</summary>
		public static void Scene (string name, Action build)
		{
			builders [name] = build;
		}

		/// <summary>Loads a scene of the build list now, as the player does with the first one.</summary>
		public static void Load (string name, Action build = null)
		{
			if (build != null)
				Scene (name, build);
			LoadNow (buildList.IndexOf (name));
		}

		/// <summary>Makes objects into the running scene, awakened after build returns.</summary>
		public static void Build (Action build)
		{
			var before = new HashSet<GameObject> (objects);
			building++;
			try {
				build ();
			} finally {
				building--;
			}
			foreach (GameObject o in objects.ToArray ())
				if (!before.Contains (o) && o.activeInHierarchy && (o.transform.parent == null || before.Contains (o.transform.parent.gameObject)))
					Activate (o);
		}

		/// <summary>Marks an object as a prefab: it does not run, and Instantiate copies it.</summary>
		public static GameObject Prefab (GameObject o)
		{
			MarkAsset (o, true);
			return o;
		}

		static void MarkAsset (GameObject o, bool asset)
		{
			o.isAsset = asset;
			foreach (Transform child in o.transform.children)
				MarkAsset (child.gameObject, asset);
		}

		internal static void LoadNow (int index)
		{
			foreach (GameObject o in objects.ToArray ())
				if (o.transform.parent == null && !o.isAsset)
					DoDestroy (o);
			Application.level = index;
			Action build;
			string name = Application.loadedLevelName;
			if (builders.TryGetValue (name, out build))
				Build (build);
			if (SceneLoaded != null)
				SceneLoaded (name);
		}

		public static void Frame ()
		{
			if (HasQuit)
				return;
			Time.frameCount++;
			Time.time += Time.deltaTime;
			Input.NewFrame ();
			if (pendingLoad >= 0) {
				int i = pendingLoad;
				pendingLoad = -1;
				LoadNow (i);
			} else if (pendingAsync != null && pendingAsync.allowSceneActivation) {
				AsyncOperation a = pendingAsync;
				pendingAsync = null;
				LoadNow (a.level);
				a.isDone = true;
			}
			foreach (MonoBehaviour b in Running ())
				if (!b.started) {
					b.started = true;
					object r = Call (b, "Start");
					if (r is IEnumerator)
						b.StartCoroutine ((IEnumerator)r);
				}
			Physics.Step ();
			foreach (MonoBehaviour b in Running ())
				if (b.started)
					Call (b, "Update");
			foreach (Coroutine c in coroutines.ToArray ())
				if (!c.done && c.Ready ())
					c.Step ();
			foreach (MonoBehaviour b in Running ())
				if (b.started)
					Call (b, "LateUpdate");
			// OnGUI runs once per frame here. Unity calls it several times in each frame, once for
			// every GUI event, such as layout and repaint.
			foreach (MonoBehaviour b in Running ())
				if (b.started)
					Call (b, "OnGUI");
			inEndOfFrame = true;
			foreach (Coroutine c in coroutines.ToArray ())
				if (!c.done && c.wait is WaitForEndOfFrame && c.endFrame <= Time.frameCount)
					c.Step ();
			inEndOfFrame = false;
			foreach (var d in destroys.ToArray ())
				if (d.Value <= Time.time + 1e-5f) {
					destroys.Remove (d);
					DoDestroy (d.Key);
				}
			coroutines.RemoveAll (c => c.done);
			Input.EndFrame ();
		}

		public static void Frames (int n)
		{
			for (int i = 0; i < n; i++)
				Frame ();
		}

		public static void Run (float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time < end - 1e-5f && !HasQuit)
				Frame ();
		}

		/// <summary>Runs frames until done is true, for at most the given game seconds.</summary>
		public static bool RunUntil (Func<bool> done, float seconds = 30)
		{
			float end = Time.time + seconds;
			while (!done ()) {
				if (Time.time >= end || HasQuit)
					return false;
				Frame ();
			}
			return true;
		}

		// Input, as the player gives it.
		public static void Hold (KeyCode key)
		{
			Input.held.Add (key);
		}

		public static void Release (KeyCode key)
		{
			Input.held.Remove (key);
		}

		/// <summary>Holds the key for one frame.</summary>
		public static void Press (KeyCode key)
		{
			Hold (key);
			Frame ();
			Release (key);
		}

		public static void Axis (string name, float value)
		{
			Input.axes [name] = value;
		}

		public static void Button (string name, bool down)
		{
			Input.buttons [name] = down;
		}

		public static void Touches (params Touch[] touches)
		{
			Input.touches = touches;
		}

		/// <summary>The mouse goes down at this screen point (from the bottom left) in the next frame.</summary>
		public static void Click (float x, float y)
		{
			Input.click = new Vector2 (x, y);
		}

		/// <summary>The live objects of the running scene with this name, as the hierarchy lists them.</summary>
		public static GameObject[] Named (string name)
		{
			return Live ().Where (o => o.name == name).ToArray ();
		}

		internal static IEnumerable<GameObject> Live ()
		{
			return objects.Where (o => !o.isAsset && !o.destroyed).ToArray ();
		}

		static IEnumerable<MonoBehaviour> Running ()
		{
			return Live ().Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ().ToArray ())
				.Where (b => !b.destroyed && b.enabled && b.awoken && b.go.activeInHierarchy).ToArray ();
		}

		// Messages, found by name as Unity finds them.
		static Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>> ();

		static MethodInfo Find (Type type, string name)
		{
			Dictionary<string, MethodInfo> map;
			if (!methods.TryGetValue (type, out map))
				methods [type] = map = new Dictionary<string, MethodInfo> ();
			MethodInfo m;
			if (!map.TryGetValue (name, out m)) {
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (x => x.Name == name);
				map [name] = m;
			}
			return m;
		}

		internal static object Call (MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = Find (b.GetType (), name);
			if (m == null)
				return Missing;
			try {
				return m.Invoke (b, m.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Error (e.InnerException);
				return null;
			}
		}

		internal static void Error (object e)
		{
			Errors.Add (e.ToString ());
			Console.Error.WriteLine (e);
		}

		// Lifecycle.
		internal static void Added (Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && building == 0 && !c.go.isAsset && c.go.activeInHierarchy) {
				b.awoken = true;
				Call (b, "Awake");
				if (b.enabled && !b.destroyed)
					Call (b, "OnEnable");
			}
		}

		internal static void Activate (GameObject o)
		{
			if (building > 0 || o.isAsset)
				return;
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour> ().ToArray ()) {
				if (b.destroyed || !o.activeInHierarchy)
					continue;
				if (!b.awoken) {
					b.awoken = true;
					Call (b, "Awake");
				}
				if (b.enabled && !b.destroyed)
					Call (b, "OnEnable");
			}
			foreach (Transform child in o.transform.children.ToArray ())
				if (child.gameObject.activeSelf)
					Activate (child.gameObject);
		}

		internal static void Deactivate (GameObject o)
		{
			if (building > 0)
				return;
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour> ().ToArray ()) {
				if (b.awoken && b.enabled && !b.destroyed)
					Call (b, "OnDisable");
				StopAll (b);
			}
			foreach (Transform child in o.transform.children.ToArray ())
				if (child.gameObject.activeSelf)
					Deactivate (child.gameObject);
		}

		static void StopAll (MonoBehaviour b)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == b)
					c.done = true;
		}

		internal static void DoDestroy (Object o)
		{
			if (!o)
				return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if (g != null) {
				if (g.activeInHierarchy)
					Deactivate (g);
				if (g.transform.parent != null)
					g.transform.parent.children.Remove (g.transform);
				Kill (g);
			} else if (c is Transform) {
				Error ("Destroying the transform component is not permitted");
			} else if (c != null) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken && b.enabled && c.go.activeInHierarchy)
					Call (b, "OnDisable");
				if (b != null)
					StopAll (b);
				c.go.components.Remove (c);
				c.destroyed = true;
			} else {
				o.destroyed = true;
			}
		}

		static void Kill (GameObject g)
		{
			g.destroyed = true;
			objects.Remove (g);
			foreach (Component c in g.components) {
				c.destroyed = true;
				if (c is MonoBehaviour)
					StopAll ((MonoBehaviour)c);
			}
			foreach (Transform child in g.transform.children.ToArray ())
				Kill (child.gameObject);
		}
	}

	// Instantiate: copies a hierarchy with its components and their serialized fields, and points
	// references inside the copy at the copied objects.
	static class Cloner
	{
		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			// Any object that is neither a GameObject nor a Component is given back as it is, not
			// copied. Unity's Instantiate returns a new copy of any object, such as a material.
			if (source == null)
				return original;
			var map = new Dictionary<Object, Object> ();
			Engine.building++;
			GameObject copy;
			try {
				copy = Copy (source, map);
				foreach (var pair in map.ToArray ())
					if (pair.Key is Component)
						CopyFields (pair.Key, pair.Value, map);
				copy.name = source.name + "(Clone)";
				copy.transform.position = position ?? source.transform.position;
				copy.transform.rotation = rotation ?? source.transform.rotation;
				copy.transform.localScale = source.transform.lossyScale;
			} finally {
				Engine.building--;
			}
			if (copy.activeInHierarchy)
				Engine.Activate (copy);
			return map [original];
		}

		static GameObject Copy (GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject (source.name);
			copy.tag = source.tag;
			copy.activeSelf_ = source.activeSelf_;
			map [source] = copy;
			if (source.transform is RectTransform)
				copy.transform.ReplaceWith (new RectTransform ());
			map [source.transform] = copy.transform;
			foreach (Component c in source.components.Where (x => !(x is Transform) && !x.destroyed)) {
				Component n = (Component)Activator.CreateInstance (c.GetType (), true);
				n.go = copy;
				copy.components.Add (n);
				map [c] = n;
			}
			foreach (Transform child in source.transform.children) {
				GameObject c = Copy (child.gameObject, map);
				c.transform._parent = copy.transform;
				copy.transform.children.Add (c.transform);
			}
			return copy;
		}

		static bool FromEngine (Type t)
		{
			return t.Assembly == typeof(Cloner).Assembly;
		}

		// Engine types copy their state; the scripts copy their public fields, as Unity serializes them.
		static void CopyFields (object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType (); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && (f.IsPublic || FromEngine (t)))
						f.SetValue (to, Remap (f.GetValue (from), map));
		}

		static object Remap (object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (o != null) {
				Object n;
				return map.TryGetValue (o, out n) ? n : o;
			}
			Array a = v as Array;
			if (a != null) {
				Array n = (Array)a.Clone ();
				for (int i = 0; i < a.Length; i++)
					n.SetValue (Remap (a.GetValue (i), map), i);
				return n;
			}
			IList l = v as IList;
			if (l != null && v.GetType ().IsGenericType) {
				IList n = (IList)Activator.CreateInstance (v.GetType ());
				foreach (object x in l)
					n.Add (Remap (x, map));
				return n;
			}
			if (v != null && v.GetType ().IsClass && (v.GetType ().Attributes & TypeAttributes.Serializable) != 0 && !FromEngine (v.GetType ()) && v.GetType ().Assembly != typeof(string).Assembly) {
				object n = Activator.CreateInstance (v.GetType (), true);
				CopyFields (v, n, map);
				return n;
			}
			return v;
		}
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		internal int level;

		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		internal static int level = -1;

		public static int loadedLevel { get { return level; } }

		public static string loadedLevelName {
			get { return level >= 0 && level < Engine.buildList.Count ? Engine.buildList [level] : ""; }
		}

		public static int levelCount { get { return Engine.buildList.Count; } }

		public static void LoadLevel (int index)
		{
			if (index < 0 || index >= levelCount)
				Engine.Error ("Scene " + index + " is not in the build list");
			else
				Engine.pendingLoad = index;
		}

		public static void LoadLevel (string name)
		{
			LoadLevel (Engine.buildList.IndexOf (name));
		}

		public static AsyncOperation LoadLevelAsync (int index)
		{
			var a = new AsyncOperation { level = index };
			if (index < 0 || index >= levelCount)
				Engine.Error ("Scene " + index + " is not in the build list");
			else
				Engine.pendingAsync = a;
			return a;
		}

		public static void Quit ()
		{
			Engine.HasQuit = true;
		}

		// The web page that hosts the game is not here: the call is written on standard output.
		public static void ExternalCall (string functionName, params object[] args)
		{
			Console.WriteLine ("ExternalCall " + functionName + "(" + string.Join (", ", args) + ")");
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		/// <summary>
		/// deltaTime is always 0.02, so game time moves by exactly 0.02 per frame. In Unity it is
		/// the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message == null ? "Null" : message.ToString ());
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is always 1280 by 720 here. Unity gives the size of the actual window or
		/// display.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum QualityLevel
	{
		Fastest,
		Fast,
		Simple,
		Good,
		Beautiful,
		Fantastic
	}

	public static class QualitySettings
	{
		public static QualityLevel currentLevel { get; set; }
		public static int vSyncCount { get; set; }
	}

	// Reads src/Resources, copied next to the build: .wav gives an AudioClip, .png a Texture2D or Sprite.
	public static class Resources
	{
		public static Object Load (string path)
		{
			return Load<Object> (path);
		}

		public static T Load<T> (string path) where T : Object
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName (path);
			if (File.Exists (file + ".wav"))
				return AudioClip.FromWav (name, File.ReadAllBytes (file + ".wav")) as T;
			if (File.Exists (file + ".png")) {
				byte[] b = File.ReadAllBytes (file + ".png");
				int w = b [16] << 24 | b [17] << 16 | b [18] << 8 | b [19], h = b [20] << 24 | b [21] << 16 | b [22] << 8 | b [23];
				var texture = new Texture2D { name = name, width = w, height = h };
				if (typeof(T) == typeof(Sprite))
					return new Sprite { name = name, texture = texture } as T;
				return texture as T;
			}
			return null;
		}
	}
}
