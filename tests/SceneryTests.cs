/*
 * Checks level 1 scenery and editor tools: each test builds a small scene through Level, which
 * also unpauses, then steps frames and asserts on renderers, colliders, lights, transforms or the
 * objects made. The scenery scripts react to where the player is. The editor tools act once when
 * their flag (update, generate, convert) is set, and the tests check that the flag is cleared
 * afterwards.
 */
using System.Linq;
using UnityEngine;
using EllaTia;
using Xunit;

// Scenery (river and water, distance culling, doors, light pickups, skinned meshes) and the
// editor tools that place, swap and convert objects.
public class SceneryTests
{
	static void Level (System.Action more)
	{
		Build.Level (Game.Nivel1, more);
		// Game.Paused is static and may still be set from another test, so each build ends
		// unpaused.
		Game.Paused = false;
	}

	[Fact]
	public void RioAndWaterEnableShowTheirWaterWhileThePlayerIsInside ()
	{
		GameObject player = null;
		Renderer river = null, water = null;
		Level (() => {
			player = Build.Player (new Vector3 (0, 0, -10));
			river = Build.Shape ("River", Vector3.zero);
			water = Build.Shape ("Water", Vector3.zero);
			// Both waters start hidden, so anything that turns them on comes from the trigger
			// scripts.
			river.enabled = water.enabled = false;
			// Radius 4 triggers at the origin and at x 10 are far enough apart that the player is
			// inside at most one.
			Build.Trigger (new GameObject ("Rio"), Vector3.zero, 4).gameObject.AddComponent<Rio> ().river = river.transform;
			Build.Trigger (new GameObject ("WaterEnable"), new Vector3 (10, 0, 0), 4).gameObject.AddComponent<WaterEnable> ().waters = new[] { water.transform };
		});
		Engine.Frame ();
		player.transform.position = Vector3.zero;
		Engine.Frame ();
		Assert.True (river.enabled);
		// While the player is inside, the river's refraction colour has red 0.16; after leaving it
		// is 0.451.
		Assert.Equal (0.16f, river.material.GetColor ("_RefrColor").r);
		player.transform.position = new Vector3 (10, 0, 0);
		Engine.Frame ();
		Assert.False (river.enabled);
		Assert.Equal (0.451f, river.material.GetColor ("_RefrColor").r);
		Assert.True (water.enabled);
		player.transform.position = new Vector3 (0, 0, -10);
		Engine.Frame ();
		Assert.False (water.enabled);
		// While paused, entering changes nothing.
		Game.Paused = true;
		player.transform.position = Vector3.zero;
		Engine.Frame ();
		Assert.False (river.enabled);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void DistanceCullingHidesBeyondTheThresholdAndShowsAtIt ()
	{
		GameObject player = null, lamp = null;
		Renderer tree = null, zone = null, house = null, window = null;
		Level (() => {
			// Player at distance 60 from the tree is beyond the threshold; moving to z 50 brings
			// it within, and it shows there.
			player = Build.Player (new Vector3 (0, 0, 60));
			tree = Build.Shape ("Tree", Vector3.zero);
			tree.gameObject.AddComponent<OcclusionDistance> ().player = player.transform;
			zone = Build.Shape ("Zone", new Vector3 (0, 0, 10));
			house = Build.Shape ("House", new Vector3 (0, 0, 10), zone.transform);
			window = Build.Shape ("Window", new Vector3 (0, 0, 10), house.transform);
			lamp = new GameObject ("Lamp");
			lamp.transform.parent = zone.transform;
			// The zone, the house and the lamp each get a light and a box collider, so culling can
			// be checked on every component type.
			foreach (GameObject o in new[] { zone.gameObject, house.gameObject, lamp }) {
				o.AddComponent<Light> ();
				o.AddComponent<BoxCollider> ();
			}
			zone.gameObject.AddComponent<Animation> ();
			zone.gameObject.AddComponent<CullingZones> ();
		});
		// Eight frames give the culling scripts time to update.
		Engine.Frames (8);
		Assert.False (tree.enabled);
		Assert.False (zone.enabled || zone.collider.enabled || zone.light.enabled || zone.animation.enabled);
		Assert.False (house.enabled || house.collider.enabled || house.light.enabled || window.enabled);
		// A child with no renderer keeps its light and collider.
		Assert.True (lamp.GetComponent<Light> ().enabled && lamp.collider.enabled);
		player.transform.position = new Vector3 (0, 0, 50);
		Engine.Frames (8);
		Assert.True (tree.enabled);
		Assert.True (zone.enabled && zone.collider.enabled && zone.light.enabled && zone.animation.enabled);
		Assert.True (house.enabled && house.collider.enabled && house.light.enabled && window.enabled);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void DoorOpensOnThePlayersTouchAndLightInfoFadesAndGoes ()
	{
		GameObject player = null;
		DoorOpen door = null, shut = null;
		Light light = null;
		Level (() => {
			player = Build.Player (new Vector3 (0, 0, -10));
			door = new GameObject ("Door").AddComponent<DoorOpen> ();
			shut = new GameObject ("Locked door").AddComponent<DoorOpen> ();
			foreach (DoorOpen d in new[] { door, shut }) {
				d.toAngle = new Vector3 (0, 90, 0);
				d.gameObject.AddComponent<BoxCollider> ();
			}
			// Only this door opens by collision; the locked one must stay at 0 degrees.
			door.byCollision = true;
			light = new GameObject ("LightInfo").AddComponent<Light> ();
			Build.Trigger (light.gameObject, new Vector3 (10, 0, 0));
			light.gameObject.AddComponent<LightInfo> ();
		});
		Engine.Frame ();
		// A door closed earlier opens all the same.
		door.Close ();
		player.transform.position = Vector3.zero;
		Engine.Run (3);
		Assert.Equal (90, door.transform.localEulerAngles.y, 0);
		Assert.Equal (0, shut.transform.localEulerAngles.y, 3);
		// Baseline intensity: within 0.3 s of the touch it must be below 30% of this, and by 0.6 s
		// the light object is destroyed.
		float intensity = light.intensity;
		player.transform.position = new Vector3 (10, 0, 0);
		Engine.Frame ();
		Assert.False (light.collider.enabled);
		Engine.Run (0.3f);
		Assert.InRange (light.intensity, 0, intensity * 0.3f);
		Engine.Run (0.3f);
		Assert.True (light == null);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void PlaceToGroundDropsItsObjectOrEachChildOntoTheColliderBelow ()
	{
		PlaceToGround rocks = null, tree = null;
		Level (() => {
			Build.Ground ();
			rocks = new GameObject ("Rocks").AddComponent<PlaceToGround> ();
			// Two rocks lie over the ground and the third, at x 200, has nothing below it.
			foreach (Vector3 p in new[] { new Vector3 (0, 3, 0), new Vector3 (5, 7, 0), new Vector3 (200, 3, 0) }) {
				Transform rock = new GameObject ("Rock").transform;
				rock.parent = rocks.transform;
				rock.position = p;
			}
			tree = new GameObject ("Tree").AddComponent<PlaceToGround> ();
			tree.transform.position = new Vector3 (0, 4, 5);
			// thisObject is set only on the tree, so the tree moves itself while rocks moves its
			// children.
			tree.thisObject = rocks.update = tree.update = true;
		});
		Engine.Frame ();
		// -0.12 is where children land on this ground; the tree, moved as a whole object, ends at
		// -0.15.
		Assert.Equal (-0.12f, rocks.transform.GetChild (0).position.y, 4);
		Assert.Equal (-0.12f, rocks.transform.GetChild (1).position.y, 4);
		// Nothing below: left where it is.
		Assert.Equal (3, rocks.transform.GetChild (2).position.y, 4);
		Assert.Equal (-0.15f, tree.transform.position.y, 4);
		// Both update flags are cleared, so placement runs once.
		Assert.False (rocks.update || tree.update);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void TRSRandomReplacesEachChildWithAPrefabCopyTurnedAboutZ ()
	{
		TRSRandom stones = null;
		Level (() => {
			stones = new GameObject ("Stones").AddComponent<TRSRandom> ();
			// Two prefabs, so each placeholder may become either one; the test finds the copies
			// under both names.
			stones.items = new[] { Engine.Prefab (new GameObject ("Rock")).transform, Engine.Prefab (new GameObject ("Bush")).transform };
			for (int i = 0; i < 3; i++) {
				Transform t = new GameObject ("Placeholder").transform;
				t.parent = stones.transform;
				t.position = new Vector3 (i * 3, 1, 0);
				t.localScale = Vector3.one * (i + 1);
			}
			stones.generate = true;
		});
		Engine.Frame ();
		Assert.Equal (0, stones.transform.childCount);
		Assert.False (stones.generate);
		var copies = Engine.Named ("Rock").Concat (Engine.Named ("Bush")).Select (o => o.transform).OrderBy (t => t.position.x).ToList ();
		Assert.Equal (3, copies.Count);
		for (int i = 0; i < 3; i++) {
			Assert.Equal (new Vector3 (i * 3, 1, 0), copies [i].position);
			Assert.Equal (Vector3.one * (i + 1), copies [i].localScale);
			// Forward staying fixed means any random turn is about z only.
			Assert.True (Vector3.Distance (copies [i].rotation * Vector3.forward, Vector3.forward) < 1e-4f);
		}
		Assert.Empty (Engine.Errors);
	}

	// A quad rising 5 along x, 10 by 10, with a textured material, to convert.
	static ConvertirTerreno Slope (Texture2D texture)
	{
		var mesh = new Mesh ();
		mesh.vertices = new[] { Vector3.zero, new Vector3 (0, 0, 10), new Vector3 (10, 5, 0), new Vector3 (10, 5, 10) };
		mesh.triangles = new[] { 0, 1, 2, 2, 1, 3 };
		ConvertirTerreno slope = new GameObject ("Slope").AddComponent<ConvertirTerreno> ();
		slope.gameObject.AddComponent<MeshFilter> ().sharedMesh = mesh;
		slope.gameObject.AddComponent<MeshRenderer> ().material = new Material (Shader.Find ("Diffuse")) { mainTexture = texture };
		slope.convert = true;
		return slope;
	}

	[Fact]
	public void ConvertirTerrenoMakesATerrainWhoseHeightsFollowTheMesh ()
	{
		ConvertirTerreno slope = null;
		Texture2D texture = new Texture2D (4, 4);
		Level (() => {
			slope = Slope (texture);
			// An object with no mesh is also flagged, and the test later checks that it made no
			// terrain.
			new GameObject ("No mesh").AddComponent<ConvertirTerreno> ().convert = true;
		});
		Engine.Frame ();
		Assert.False (slope.convert);
		GameObject terrain = Engine.Named ("Terrain") [0];
		TerrainData data = terrain.GetComponent<Terrain> ().terrainData;
		int n = data.heightmapWidth;
		float[,] heights = data.GetHeights (0, 0, n, n);
		// Every 16th row is sampled: the first column is near 0, the middle near 0.5 and the last
		// near 1.
		for (int y = 0; y < n; y += 16) {
			Assert.InRange (heights [y, 0], 0, 0.01f);
			Assert.InRange (heights [y, n / 2], 0.49f, 0.51f);
			Assert.InRange (heights [y, n - 1], 0.98f, 1);
		}
		// The renderer's texture becomes the terrain's only splat texture.
		Assert.Same (texture, data.splatPrototypes.Single ().texture);
		// The object with no mesh made none; an empty mesh collider lends the mesh for the rays only.
		terrain.name = "First";
		Assert.Empty (Engine.Named ("Terrain"));
		Engine.Build (() => slope = Slope (texture));
		MeshCollider collider = slope.gameObject.AddComponent<MeshCollider> ();
		// With an empty mesh collider, the conversion puts the mesh in for its rays and then sets
		// it back to null.
		collider.sharedMesh = null;
		Engine.Frame ();
		Assert.Null (collider.sharedMesh);
		Assert.InRange (Engine.Named ("Terrain") [0].GetComponent<Terrain> ().terrainData.GetHeights (n / 2, 0, 1, 1) [0, 0], 0.49f, 0.51f);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void SkinnedMeshControllerPlayRaisesTheBoolNamedAfterItsObjectForOneFrame ()
	{
		SkinnedMeshController skin = null;
		Level (() => {
			skin = new GameObject ("Abrir").AddComponent<SkinnedMeshController> ();
			skin.gameObject.AddComponent<Animator> ();
		});
		Engine.Frame ();
		// Play sets the animator bool named after the object ("Abrir"), and the bool is false
		// again one frame later.
		skin.Play ();
		Animator animator = skin.GetComponent<Animator> ();
		Assert.True (animator.GetBool ("Abrir"));
		Engine.Frame ();
		Assert.False (animator.GetBool ("Abrir"));
		Assert.Empty (Engine.Errors);
	}
}
