// Stand-in for the Unity engine, to run the game's scripts here: cameras, lights, renderers,
// materials, textures, GUI, terrain. They keep their values; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		// The enabled camera tagged "MainCamera".
		public static Camera main {
			get {
				return Engine.Live ().Where (o => o.tag == "MainCamera" && o.activeInHierarchy)
					.Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null && c.enabled);
			}
		}
	}

	public enum LightShadows
	{
		None,
		Hard,
		Soft
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public LightShadows shadows;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows = true, receiveShadows = true;
		internal Material _material;
		[NonSerialized] bool instanced;

		// As in Unity, each renderer gets its own copy of the material when a script asks for it.
		public Material material {
			get {
				if (!instanced && _material != null) {
					_material = new Material (_material);
					instanced = true;
				}
				return _material;
			}
			set {
				_material = value;
				instanced = true;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		internal Dictionary<int, float> weights = new Dictionary<int, float> ();

		public void SetBlendShapeWeight (int index, float value)
		{
			weights [index] = value;
		}

		public float GetBlendShapeWeight (int index)
		{
			float v;
			return weights.TryGetValue (index, out v) ? v : 0;
		}
	}

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		internal Vector3[] positions = new Vector3[0];
		internal Color start, end;
		internal float startWidth, endWidth;

		public void SetColors (Color start, Color end)
		{
			this.start = start;
			this.end = end;
		}

		public void SetWidth (float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}

		public void SetVertexCount (int count)
		{
			Array.Resize (ref positions, count);
		}

		public void SetPosition (int index, Vector3 position)
		{
			positions [index] = position;
		}
	}

	public class Shader : Object
	{
		internal static Dictionary<string, Shader> shaders = new Dictionary<string, Shader> ();

		/// <summary>
		/// Unlike Unity, which returns null for a shader name it cannot find, this stub makes and
		/// keeps a shader for any name.
		/// </summary>
		public static Shader Find (string name)
		{
			Shader s;
			if (!shaders.TryGetValue (name, out s))
				shaders [name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		internal Dictionary<string, Color> colors = new Dictionary<string, Color> ();

		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;

		public Material (Shader shader)
		{
			this.shader = shader;
			name = shader == null ? "" : shader.name;
		}

		public Material (Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			colors = new Dictionary<string, Color> (source.colors);
		}

		public Color color {
			get { return GetColor ("_Color"); }
			set { SetColor ("_Color", value); }
		}

		public void SetColor (string propertyName, Color color)
		{
			colors [propertyName] = color;
		}

		public Color GetColor (string propertyName)
		{
			Color c;
			return colors.TryGetValue (propertyName, out c) ? c : Color.white;
		}
	}

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture
	{
		internal Texture2D ()
		{
		}

		public Texture2D (int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		internal Texture2D texture;
	}

	public class GUIElement : Behaviour
	{
		// Test against the element's screen rectangle: its inset, placed at its viewport position.
		public bool HitTest (Vector3 screenPosition)
		{
			Rect r = ScreenRect ();
			return r.Contains (screenPosition.x, screenPosition.y);
		}

		internal virtual Rect ScreenRect ()
		{
			return new Rect ();
		}
	}

	public class GUITexture : GUIElement
	{
		public Color color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
		public Rect pixelInset;

		internal override Rect ScreenRect ()
		{
			Vector3 p = transform.position;
			return new Rect (p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public static class GUI
	{
		// True in the frame the mouse went down inside the rectangle (measured from the top).
		public static bool Button (Rect position, string text)
		{
			Vector2? m = Input.mouseDown;
			return m.HasValue && position.Contains (m.Value.x, Screen.height - m.Value.y);
		}

		public static void Label (Rect position, string text)
		{
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public bool enabled = true;
	}

	public class CanvasRenderer : Component
	{
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData;

		/// <summary>
		/// Unity also gives the new object a TerrainCollider; this stub adds only the Terrain.
		/// </summary>
		public static GameObject CreateTerrainGameObject (TerrainData assignTerrain)
		{
			var o = new GameObject ("Terrain");
			o.AddComponent<Terrain> ().terrainData = assignTerrain;
			return o;
		}
	}

	public sealed class TerrainData : Object
	{
		int resolution = 33;
		float[,] heights = new float[33, 33];
		SplatPrototype[] splats = new SplatPrototype[0];

		public Vector3 size { get; set; }

		// As in Unity, the resolution is a power of two plus one.
		public int heightmapResolution {
			get { return resolution; }
			set {
				int p = 32;
				while (p < 4096 && p * 3 / 2 < value)
					p *= 2;
				resolution = p + 1;
				heights = new float[resolution, resolution];
			}
		}

		public int heightmapWidth { get { return resolution; } }
		public int heightmapHeight { get { return resolution; } }

		public float[,] GetHeights (int xBase, int yBase, int width, int height)
		{
			var h = new float[height, width];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
					h [y, x] = heights [yBase + y, xBase + x];
			return h;
		}

		public void SetHeights (int xBase, int yBase, float[,] h)
		{
			for (int y = 0; y < h.GetLength (0); y++)
				for (int x = 0; x < h.GetLength (1); x++)
					heights [yBase + y, xBase + x] = Mathf.Clamp01 (h [y, x]);
		}

		public SplatPrototype[] splatPrototypes {
			get { return (SplatPrototype[])splats.Clone (); }
			set { splats = (SplatPrototype[])value.Clone (); }
		}
	}

	public sealed class SplatPrototype
	{
		public Texture2D texture;
		public Vector2 tileSize, tileOffset;
	}
}
