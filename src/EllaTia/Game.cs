/*
 * Static helpers and global state shared by the game's scenes. Settings holds quality and a master
 * volume that every sound helper multiplies in. Paused, Score, Freeze and Level are plain static
 * values, and the backup methods store player and camera poses in static fields that the matching
 * Get calls later write back. The other members keep no state: scene stepping by build index,
 * transform and colour easing extensions, array shuffles, a screen-band touch test, and ToTerrain,
 * which builds a Unity terrain whose heights come from raycasting down onto the source mesh.
 */
using UnityEngine;

namespace EllaTia
{
	public static class Game
	{
		public static class Settings
		{
			/// <summary>
			/// Written by the menu's quality toggles; volumen scales every sound played through the
			/// helpers below.
			/// </summary>
			public static int quality = 3;
			public static float volumen = 1;
		}

		public static string Splashscreen = "[1] splashscreen";
		public static string MenuPrincipal = "[2] menuprincipal";
		public static string Nivel0 = "[3] nivel 0";
		public static string Nivel1 = "[4] nivel 1";
		public static string Nivel2 = "[5] nivel 2";
		public static string Nivel3 = "[6] nivel 3";
		public static string Nivel4 = "[7] nivel 4";
		public static string Nivel5 = "[8] nivel 5";
		
		public static string SndSlideIn = "Sounds/slide_in";
		public static string SndSlideOut = "Sounds/slide_out";
		public static string SndValidate = "Sounds/mouse_on";
		public static string SndMouseOver = "Sounds/mouse_over";
        public static string SndPrecionaC = "Sounds/presionac";
        public static string SndHidratado = "Sounds/hidratado";
        public static string SndAlimentado = "Sounds/alimentado";
        public static string SndSegundos = "Sounds/segundos";
        public static string SndPuntaje = "Sounds/puntajealto";
		
		public static float DelayForDestroy = 1f;
		public static float DelayForTouch = 0.5f;
	
		public static float SCREEN_WIDTH = 1280f;
		public static float SCREEN_HEIGHT = 720f;
	
		public static Color ColorZero = new Color(0, 0, 0, 0);
		public static Color ColorBlack = new Color(0, 0, 0, 1);
		public static Color ColorAlphaZero = new Color(1, 1, 1, 0);
		public static Color ColorBlackAlphaZero = new Color(0, 0, 0, 0);
		public static Color ColorFrom = new Color(1, 1, 1, 1);
		public static Color ColorTo = new Color(1, 1, 1, 1);
		public static Color ColorOpacity = new Color(0, 0, 0, 0.7f);
	
	#region Usefull
		/// <summary>
		/// On the last scene in the build, index equals levelCount, so nothing loads.
		/// </summary>
		public static void NextLevel ()
		{
			int index = Application.loadedLevel + 1;
			if (index < Application.levelCount) {
				Application.LoadLevel (index);
			}
		}
	
		/// <summary>
		/// index is only range-checked against the build; the scene loaded is always the one after
		/// the current scene.
		/// </summary>
		public static void NextLevel (int index)
		{
			int next = Application.loadedLevel + 1;
			if (index >= 0 && index < Application.levelCount) {
				Application.LoadLevel (next);
			}
		}
	#endregion
		
	#region Transform
		/// <summary>
		/// localScale is set from the reference's world (lossy) scale. Field of view is copied only
		/// when both transforms carry a camera.
		/// </summary>
		public static void CopyFrom (this Transform tr, Transform reference)
		{
			tr.position = reference.position;
			tr.rotation = reference.rotation;
			tr.localScale = reference.lossyScale;
			//check if transform is camera
			if (tr.camera && reference.camera) {
				tr.camera.fieldOfView = reference.camera.fieldOfView;
			}
		}
		
		// Clamp a Vector3 between two Transforms
		public static void ClampPosition3 (this Transform tr, Transform from, Transform to)
		{
			// from should hold the smaller coordinate on each axis; e.g. x 12 with from.x 0 and
			// to.x 10 becomes 10.
			Vector3 position = tr.position;
			position.x = Mathf.Clamp (position.x, from.position.x, to.position.x);
			position.y = Mathf.Clamp (position.y, from.position.y, to.position.y);
			position.z = Mathf.Clamp (position.z, from.position.z, to.position.z);
			tr.position = position;
		}
		
		// Lerp GUI
		public static void Lerp (this GUITexture guiTexture, Color colorTo, float smooth)
		{
			// Frame-rate dependent easing: each call moves a fraction smooth × deltaTime of the
			// remaining gap, e.g. smooth 5 at 60 fps is about 0.083. Color.Lerp clamps that
			// fraction to 1, so large values snap.
			guiTexture.color = Color.Lerp (guiTexture.color, colorTo, smooth * Time.deltaTime);
		}
		
		public static void Lerp (this UnityEngine.UI.Image image, Color colorTo, float smooth)
		{
			image.color = Color.Lerp (image.color, colorTo, smooth * Time.deltaTime);
		}
		
		// Lerp Transform
		public static void Lerp (this Transform transform, Transform targetTo, float smooth)
		{
			// Position, rotation and scale all ease by the same per-frame fraction, so repeated
			// calls approach the target without ever quite reaching it.
			transform.position = Vector3.Lerp (transform.position, targetTo.position, smooth * Time.deltaTime);
			transform.rotation = Quaternion.Slerp (transform.rotation, targetTo.rotation, smooth * Time.deltaTime);
			transform.localScale = Vector3.Lerp (transform.localScale, targetTo.localScale, smooth * Time.deltaTime);
		}
		
		// Convert game object to terrain
		public static void ToTerrain (this GameObject o)
		{
			// Returns silently without a mesh to sample.
			GameObject gameObject = o;
			if (gameObject == null)
				return;
			if (gameObject.GetComponent<MeshFilter> () == null)
				return;
			if (gameObject.GetComponent<MeshFilter> ().sharedMesh == null)
				return;
			
			// The final size takes x from localScale.x, height from 0.2 × localScale.z, and depth
			// from localScale.y.
			Vector3 terrainSize = 1000 * o.GetComponent<MeshFilter> ().mesh.bounds.size;
			terrainSize.x = o.transform.localScale.x;
			terrainSize.y = o.transform.localScale.z * 0.2f;
			terrainSize.z = o.transform.localScale.y;
			
			Vector3 center = terrainSize / 2;
			TerrainData tdata = new TerrainData ();
			tdata.heightmapResolution = 128;
			tdata.size = terrainSize;
			GameObject terrainRep = Terrain.CreateTerrainGameObject (tdata);
			Terrain terrain = terrainRep.GetComponent<Terrain> ();
			TerrainData tData = terrain.terrainData;
			tData.size = terrainSize;
			// Shifting by half the size centres the terrain on the world origin.
			terrain.transform.position = -center;
			
			// The texture becomes one extra splat layer, tiled once across the whole terrain
			// because its tileSize equals the terrain's x and z size. A main texture that is not a
			// Texture2D makes the cast throw.
			if (o.renderer.material.mainTexture != null) {
				// If game object has a texture, add it to the terrain
				// First, store prototypes in a list
				var prototypes = new System.Collections.Generic.List<SplatPrototype> ();
				for (int i=0; i < tData.splatPrototypes.Length; i++) {
					prototypes.Add (tData.splatPrototypes [i]);
				}
				
				var proto = new SplatPrototype ();
				var texture = (Texture2D)o.renderer.material.mainTexture;
				proto.texture = texture;
				proto.tileSize = new Vector2 (terrainSize.x, terrainSize.z);
				proto.tileOffset = Vector2.zero;
				
				// Add new prototype and assign terrain with new prototype
				prototypes.Add (proto);
				tData.splatPrototypes = prototypes.ToArray ();
				
			}
			
			bool addedmeshcollider = false;
			bool addedmeshreference = false;
			
			// Raycasts need a collider. One is added if missing; an existing MeshCollider without
			// a mesh borrows the MeshFilter's shared mesh, which is removed again at the end.
			var meshCollider = o.collider as MeshCollider;
			if (meshCollider == null) {
				meshCollider = gameObject.AddComponent<MeshCollider> ();
				addedmeshcollider = true;
			} else if (meshCollider.sharedMesh == null) {
				meshCollider.sharedMesh = gameObject.GetComponent<MeshFilter> ().sharedMesh;
				addedmeshreference = true;
			}
			
			// Dimensions are read back from the terrain data rather than assumed from the 128 set
			// above.
			var heightMapWidth = tData.heightmapWidth;
			var heightMapHeight = tData.heightmapHeight;
			float[,] heights = tData.GetHeights (0, 0, heightMapWidth, heightMapHeight);
			
			var bounds = meshCollider.bounds;
			var boundsleft = bounds.center.x - bounds.extents.x + 0.001f;
			var boundsfront = bounds.center.z - bounds.extents.z + 0.001f;
			
			// Samples start 0.001 inside the collider's world bounds and step so the last stays
			// inside; e.g. size.x 10 and width 129 gives a step of about 0.0775, ending near left
			// + 9.92.
			var scaleFactorX = (bounds.size.x - 0.0019f) / heightMapWidth;
			var scaleFactorZ = (bounds.size.z - 0.0019f) / heightMapHeight;
			
			// Rays start just above the top of the bounds and reach just past the bottom.
			var startAt = bounds.center.y + bounds.extents.y + 0.0001f;
			
			RaycastHit hit;
			Ray ray = new Ray (Vector3.zero, -Vector3.up);
			float maxRange = bounds.size.y + 0.0002f;
			var oneOverMaxRange = 1.0f / maxRange;
				
			var posZ = boundsfront;
			for (int y=0; y < heightMapHeight; y++) {
					
				var posX = boundsleft;
			
				for (int x=0; x < heightMapWidth; x++) {

					ray.origin = new Vector3 (posX, startAt, posZ);
					if (meshCollider.Raycast (ray, out hit, maxRange)) {
						// Heights are normalised 0..1: with maxRange 10.0002 and a hit 2.5 below
						// the start, the height is about 0.75. A miss gives 0, and heights is
						// indexed [row, column] to match GetHeights.
						heights [y, x] = 1 - ((startAt - hit.point.y) * oneOverMaxRange);
					} else {
						heights [y, x] = 0;
					}
					posX += scaleFactorX;
				}
				posZ += scaleFactorZ;
			}
			
			tData.SetHeights (0, 0, heights);
			
			// Only a mesh borrowed above is detached again.
			if (addedmeshreference) {
				meshCollider.sharedMesh = null;
			}
		}
		#endregion
		
	#region Sound
		/// <summary>
		/// A null clip plays nothing. Each call creates its own object with a listener and a
		/// source, destroyed once the clip's length has passed; e.g. volumen 0.5 with
		/// Settings.volumen 0.8 plays at 0.4.
		/// </summary>
		public static void Sound2D (AudioClip audioclip, float pitch, float volumen)
		{
			if (audioclip == null)
				return;
			Transform obj = new GameObject ("Audio " + audioclip.name + " (Clone)").transform;
			obj.gameObject.AddComponent<AudioListener> ();
			obj.gameObject.AddComponent<AudioSource> ();
			obj.gameObject.audio.clip = audioclip;
			obj.gameObject.audio.pitch = pitch;
			obj.gameObject.audio.volume = volumen * Settings.volumen;
			obj.gameObject.audio.Play ();
			Object.Destroy (obj.gameObject, audioclip.length);
		}
		
		/// <summary>
		/// Places the source at the given point, with no listener of its own.
		/// </summary>
		public static void Sound3D (AudioClip audioclip, Vector3 position, float pitch, float volumen)
		{
			Transform obj = new GameObject ("Audio " + audioclip.name + " (Clone)").transform;
			obj.position = position;
			obj.gameObject.AddComponent<AudioSource> ();
			obj.gameObject.audio.clip = audioclip;
			obj.gameObject.audio.pitch = pitch;
			obj.gameObject.audio.volume = volumen * Settings.volumen;
			obj.gameObject.audio.Play ();
			Object.Destroy (obj.gameObject, audioclip.length);
		}
		
		public static void Sound3D (AudioClip audioclip, Transform target, float pitch, float volumen)
		{
			Transform obj = new GameObject ("Audio " + audioclip.name + " (Clone)").transform;
			obj.position = target.position;
			obj.gameObject.AddComponent<AudioSource> ();
			obj.gameObject.audio.clip = audioclip;
			obj.gameObject.audio.pitch = pitch;
			obj.gameObject.audio.volume = volumen * Settings.volumen;
			obj.gameObject.audio.Play ();
			Object.Destroy (obj.gameObject, audioclip.length);
		}
		
		/// <summary>
		/// Loads the clip from Resources by path. If it fails to load, the object is destroyed at
		/// once and 0 is returned; otherwise it lives 1.1 × the clip length, and that length is
		/// returned for callers to wait on.
		/// </summary>
		public static float Sound2D (string filename, float pitch = 1, float volumen = 1)
		{
			AudioClip audioclip = (AudioClip)Resources.Load (filename);
			Transform obj = new GameObject ("Audio " + filename + " (Clone)").transform;
			obj.gameObject.AddComponent<AudioListener> ();
			obj.gameObject.AddComponent<AudioSource> ();
			obj.gameObject.audio.clip = audioclip;
			obj.gameObject.audio.pitch = pitch;
			obj.gameObject.audio.volume = volumen * Settings.volumen;
			obj.gameObject.audio.Play ();
			
			if (audioclip)
				Object.Destroy (obj.gameObject, audioclip.length * 1.1f);
			else
				Object.Destroy (obj.gameObject);
			if (audioclip)
				return audioclip.length;
			return 0f;
		}
		#endregion

		#region Variables
		/// <summary>
		/// Starts paused until a scene clears it.
		/// </summary>
		private static bool _paused = true;
		public static bool Paused {
			get {
				return _paused;
			}
			set {
				_paused = value;
			}
		}
		
		private static int _score = 0;
		public static int Score {
			get {
				return _score;
			}
			set {
				_score = value;
			}
		}
		
		private static Vector3 playerLclPositon;
		private static Quaternion playerLclRotation;
		private static Vector3 cameraLclPositon;
		private static Quaternion cameraLclRotation;
		private static bool _freeze = false;
		public static bool Freeze {
			get {
				return _freeze;
			}
			set {
				_freeze = value;
			}
		}
		
		private static int _level = -1;
		public static int Level {
			get {
				return _level;
			}
			set {
				_level = value;
			}
		}
		
		// Reset Game History globals vars
		public static void Reset ()
		{
			// Only Paused and Level are reset; Score and Freeze keep their values.
			Paused = true;
			Level = -1;
		}
		#endregion
		
	#region Others
		/// <summary>
		/// Walks the array in order, swapping each item with one whose index, drawn by
		/// Random.Range(0, t), is never above t.
		/// </summary>
		public static void Randomize (int[] items)
		{
			for (int t=0; t<items.Length; t++) {
				int tmp = items [t];
				int r = Random.Range (0, t);
				items [t] = items [r];
				items [r] = tmp;
			}
		}
		
		public static void Randomize (Vector3[] items)
		{
			for (int t=0; t<items.Length; t++) {
				var tmp = items [t];
				var r = Random.Range (0, t);
				items [t] = items [r];
				items [r] = tmp;
			}
		}
		
		/// <summary>
		/// Shuffles where the images sit, not the array: only their localPosition values are
		/// swapped, so the array order stays unchanged.
		/// </summary>
		public static void Randomize (UnityEngine.UI.Image[] items)
		{
			for (int t=0; t<items.Length; t++) {
				var r = Random.Range (0, t);
				var position = items [t].rectTransform.localPosition;
				items [t].rectTransform.localPosition = items [r].rectTransform.localPosition;
				items [r].rectTransform.localPosition = position;
			}
		}
		
		public static void FreezePlayer (Transform player)
		{
			// Without a rigidbody both methods do nothing; freezing makes the body kinematic with
			// gravity off, and freeing reverses that.
			if (player.rigidbody) {
				player.rigidbody.useGravity = false;
				player.rigidbody.isKinematic = true;
			}
		}
		
		public static void FreePlayer (Transform player)
		{
			if (player.rigidbody) {
				player.rigidbody.isKinematic = false;
				player.rigidbody.useGravity = true;
			}
		}
		
		public static void SetBackupPlayer (Transform player, Transform camera)
		{
			// A single static slot holds these values, so a later Set overwrites them and Get
			// restores the most recent one. Before any Set, the field defaults and a field of view
			// of 60 are restored.
			playerLclPositon = player.localPosition;
			playerLclRotation = player.localRotation;
			cameraLclPositon = camera.localPosition;
			cameraLclRotation = camera.localRotation;
			fieldOfView = camera.camera.fieldOfView;
		}
		
		public static void GetBackupPlayer (Transform player, Transform camera)
		{
			player.localPosition = playerLclPositon;
			player.localRotation = playerLclRotation;
			camera.localPosition = cameraLclPositon;
			camera.localRotation = cameraLclRotation;
			camera.camera.fieldOfView = fieldOfView;
		}
		
		public static void SetBackupPlayer (Transform player)
		{
			// Overwrites only the player half; camera values from an earlier call remain.
			playerLclPositon = player.localPosition;
			playerLclRotation = player.localRotation;
		}
		
		public static void GetBackupPlayer (Transform player)
		{
			player.localPosition = playerLclPositon;
			player.localRotation = playerLclRotation;
		}
		
		public static void SetBackupCamera (Transform camera)
		{
			cameraLclPositon = camera.localPosition;
			cameraLclRotation = camera.localRotation;
			fieldOfView = camera.camera.fieldOfView;
		}
		
		public static void GetBackupCamera (Transform camera)
		{
			camera.localPosition = cameraLclPositon;
			camera.localRotation = cameraLclRotation;
			camera.camera.fieldOfView = fieldOfView;
		}
		
		/// <summary>
		/// Shared by the camera backup methods.
		/// </summary>
		static float fieldOfView = 60;
		
		//Touch
		public static bool IsTouched (Vector2 p)
		{
			// Calculate width areas
			float width1 = 0.3f * Screen.width;
			// True only strictly inside the middle 40% of the width; e.g. on a 1280-wide screen, x
			// between 384 and 896.
			float width2 = 0.7f * Screen.width;
			
			// Conditions
			if (p.x > width1 && p.x < width2)
				return true;
                
			return false;
		}
		#endregion
	}
}
