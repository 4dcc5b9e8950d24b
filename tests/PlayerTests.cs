/*
 * Builds a level with a player and one movement or camera component, feeds it axes, flags,
 * touches, pads or buttons through the test engine, and checks position, rotation and animator
 * parameters after a set number of frames or seconds. Level and Walker both unpause the game after
 * building, because every test assumes it is running. Magolo tests drive MagoloController through
 * its up, down, left, run, jump and go flags or the Vertical and Horizontal axes. Walker tests use
 * a CharacterController that rests on the ground at y 1.
 */
using UnityEngine;
using EllaTia;
using Xunit;

// Player movement (MagoloController, MagoloSpline on a Spline, the pads, PlayerController, MagoloCC)
// and the cameras that follow it.
public class PlayerTests
{
	// The player as the levels hold it: animator, sounds and controller (no collider, so the
	// ground ray sees only the ground).
	static MagoloController Magolo (Vector3 position)
	{
		var player = new GameObject ("Player");
		player.tag = "Player";
		player.transform.position = position;
		player.AddComponent<Animator> ();
		player.AddComponent<AudioSource> ();
		MagoloSounds sounds = player.AddComponent<MagoloSounds> ();
		// The clip names are what the walk test compares steps.clip.name against.
		sounds.jump = new AudioClip ("jump", 0.5f);
		sounds.walk = new AudioClip ("walk", 0.5f);
		sounds.run = new AudioClip ("run", 0.5f);
		return player.AddComponent<MagoloController> ();
	}

	static MagoloController Level (string scene, System.Action<GameObject> more = null)
	{
		MagoloController magolo = null;
		Build.Level (scene, () => {
			magolo = Magolo (Vector3.zero);
			if (more != null)
				more (magolo.gameObject);
		});
		Game.Paused = false;
		return magolo;
	}

	[Fact]
	public void MagoloWalksTurnsRunsAndJumpsFromTheAxesOrTheFlags ()
	{
		MagoloController magolo = Level (Game.Nivel1);
		Animator animator = magolo.GetComponent<Animator> ();
		Engine.Axis ("Vertical", 1);
		Engine.Axis ("Horizontal", 1);
		// With both axes at 1 for 10 frames, Speed reads 1, Run stays off, the walk clip plays and
		// the player has turned by 1 to 10 degrees.
		Engine.Frames (10);
		Assert.Equal (1, animator.GetFloat ("Speed"));
		Assert.False (animator.GetBool ("Run"));
		AudioSource steps = magolo.audio;
		Assert.True (steps.isPlaying);
		Assert.Equal ("walk", steps.clip.name);
		float yaw = magolo.transform.eulerAngles.y;
		Assert.InRange (yaw, 1, 10);
		// The flags win over the axes.
		magolo.down = magolo.left = magolo.run = magolo.jump = true;
		Engine.Frame ();
		// down gives Speed -1, run swaps in the run clip, and jump lifts the player to y 1 within
		// one frame.
		Assert.Equal (-1, animator.GetFloat ("Speed"));
		Assert.True (animator.GetBool ("Run"));
		Assert.Equal ("run", steps.clip.name);
		Assert.True (animator.GetBool ("Jump"));
		Assert.Equal (1, magolo.transform.position.y, 3);
		magolo.jump = false;
		Engine.Frames (20);
		Assert.False (animator.GetBool ("Jump"));
		// Turning left either lowers the yaw below its earlier value or wraps past 0 to above 180.
		Assert.True (magolo.transform.eulerAngles.y < yaw || magolo.transform.eulerAngles.y > 180);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void MagoloIdlesWhilePausedAndInLevel0WaitsForGo ()
	{
		MagoloController magolo = Level (Game.Nivel1);
		Animator animator = magolo.GetComponent<Animator> ();
		magolo.up = magolo.run = true;
		// Flags set while the game is paused leave Speed at 0 and Run off.
		Game.Paused = true;
		Engine.Frame ();
		Assert.Equal (0, animator.GetFloat ("Speed"));
		Assert.False (animator.GetBool ("Run"));

		// Level 0 ignores up until go is set; one frame after that, Speed reads 1.
		magolo = Level (Game.Nivel0);
		animator = magolo.GetComponent<Animator> ();
		magolo.up = true;
		Engine.Frames (5);
		Assert.Equal (0, animator.GetFloat ("Speed"));
		magolo.go = true;
		Engine.Frame ();
		Assert.Equal (1, animator.GetFloat ("Speed"));
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void MagoloDropsOntoGroundMoreThanThreeQuartersBelowItsFeet ()
	{
		// Ground at -0.5 is only 0.5 below the feet, so the player stays at y 0. Moved to y 2, the
		// gap becomes 2.5 and the player drops onto the ground.
		MagoloController magolo = Level (Game.Nivel1, p => Build.Ground (-0.5f));
		Engine.Frame ();
		Assert.Equal (0, magolo.transform.position.y, 3);
		magolo.transform.position = new Vector3 (0, 2, 0);
		Engine.Frame ();
		Assert.Equal (-0.5f, magolo.transform.position.y, 3);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void Level0RunsAlongTheSplineThroughItsPointsUntilStopHandsOverToTheAxes ()
	{
		// The player's y stays 0 even though the path points 2 to 4 sit at y 5.
		Vector3[] points = { new Vector3 (0, 5, -2), Vector3.zero, new Vector3 (2, 5, 2), new Vector3 (0, 5, 4), new Vector3 (-2, 5, 6), new Vector3 (0, 5, 8) };
		MagoloSpline follower = null;
		MagoloController magolo = Level (Game.Nivel0, player => {
			follower = player.AddComponent<MagoloSpline> ();
			follower.spline = Build.Spline (points);
			// A point with a marker of its own.
			new GameObject ("Marker").transform.parent = follower.spline.transform.GetChild (3);
		});
		Animator animator = magolo.GetComponent<Animator> ();
		// The whole path (points 1 to 4) takes 1/speed seconds: a third of it from one point to the next.
		follower.speed = 1 / 0.6f;
		for (int i = 2; i <= 4; i++) {
			Engine.Run (0.2f);
			Assert.Equal (points [i].x, magolo.transform.position.x, 2);
			Assert.Equal (points [i].z, magolo.transform.position.z, 2);
			Assert.Equal (0, magolo.transform.position.y, 3);
			Assert.True (animator.GetBool ("Run"));
		}
		// With the axis at -1, the spline still drives Speed 1. After Stop, go is set, and one
		// frame later the follower is disabled and the axis gives Speed -1.
		Engine.Axis ("Vertical", -1);
		Engine.Frame ();
		Assert.Equal (1, animator.GetFloat ("Speed"));
		follower.Stop ();
		Assert.False (animator.GetBool ("Run"));
		Assert.True (magolo.go);
		Engine.Frame ();
		Assert.False (follower.enabled);
		Assert.Equal (-1, animator.GetFloat ("Speed"));
		Assert.Empty (Engine.Errors);
	}

	static Touch Finger (float x, TouchPhase phase)
	{
		// Touches sit at height 50, and x picks which button's inset they fall in.
		return new Touch (new Vector2 (x, 50), phase);
	}

	[Fact]
	public void TouchpadButtonsHoldTheirFlagWhileTouchedAndPulseJump ()
	{
		MagoloController magolo = Level (Game.Nivel1, p => {
			string[] names = { "up", "run", "jump" };
			for (int i = 0; i < names.Length; i++) {
				GUITexture button = new GameObject (names [i]).AddComponent<GUITexture> ();
				// The up, run and jump buttons sit at x 0, 200 and 400, each 100 wide. A finger at
				// 50 hits up and one at 450 hits jump, so run stays false.
				button.pixelInset = new Rect (i * 200, 0, 100, 100);
				button.gameObject.AddComponent<Touchpad> ();
			}
		});
		// fingerId is static, so both finger slots are reset to -1 before the touches begin.
		Touchpad.fingerId = new[] { -1, -1 };
		Engine.Touches (Finger (50, TouchPhase.Began), Finger (450, TouchPhase.Began));
		Engine.Frame ();
		Engine.Touches (Finger (50, TouchPhase.Stationary), Finger (450, TouchPhase.Stationary));
		Engine.Frame ();
		Assert.True (magolo.up);
		Assert.False (magolo.run);
		Engine.Frame ();
		// The held jump lifts the player to y 1 once and clears the flag; y only rises to 2 after
		// 3.5 s in all.
		Assert.Equal (1, magolo.transform.position.y, 3);
		Assert.False (magolo.jump);
		// The held jump waits three seconds before it jumps again.
		Engine.Run (2.5f);
		Assert.Equal (1, magolo.transform.position.y, 3);
		Engine.Run (1);
		Assert.Equal (2, magolo.transform.position.y, 3);
		Engine.Touches (Finger (50, TouchPhase.Ended));
		Engine.Frame ();
		Assert.False (magolo.up);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void JoystickPadsSetAndClearTheFlagsAndPulseJump ()
	{
		MPJoystick joystick = null;
		MagoloController magolo = Level (Game.Nivel1, p => joystick = new GameObject ("Joystick").AddComponent<MPJoystick> ());
		Engine.Frame ();
		joystick.OnPadSelect ("up");
		joystick.OnPadSelect ("run");
		Assert.True (magolo.up && magolo.run);
		joystick.OnPadDeselect ("up");
		Assert.False (magolo.up);
		joystick.OnPadSelect ("jump");
		// The first select pulses jump: after one frame the flag is already clear and y is 1. A
		// second select within the wait does not set the flag, but one after 2.5 s more does.
		Engine.Frame ();
		Assert.False (magolo.jump);
		Assert.Equal (1, magolo.transform.position.y, 3);
		joystick.OnPadSelect ("jump");
		Assert.False (magolo.jump);
		Engine.Run (2.5f);
		joystick.OnPadSelect ("jump");
		Assert.True (magolo.jump);
		Assert.Empty (Engine.Errors);
	}

	// A player with a character controller standing on the ground, under a camera turned to +x.
	static T Walker<T> () where T : MonoBehaviour
	{
		T walker = null;
		Build.Level (Game.Nivel1, () => {
			Build.Ground ();
			// The camera is turned 90 degrees about y, so input that is relative to the camera
			// comes out rotated in world space.
			Build.MainCamera (90);
			GameObject player = new GameObject ("Player");
			player.transform.position = Vector3.up;
			player.AddComponent<Animator> ();
			player.AddComponent<CharacterController> ();
			walker = player.AddComponent<T> ();
		});
		Game.Paused = false;
		return walker;
	}

	[Fact]
	public void PlayerControllerPadsWalkRelativeToTheCameraAndJumpBackToTheGround ()
	{
		PlayerController player = Walker<PlayerController> ();
		Animator animator = player.animator = player.GetComponent<Animator> ();
		Engine.Frame ();
		// Pads 0 and 4 are pressed together; after 1 s the player has moved 2 to 3 along x with
		// Speed near 3 and Run on.
		player.onTouch (0);
		player.onTouch (4);
		Engine.Run (1);
		Vector3 p = player.transform.position;
		Assert.InRange (p.x, 2, 3);
		Assert.InRange (p.z, 0, 0.5f);
		Assert.Equal (1, p.y, 2);
		Assert.InRange (animator.GetFloat ("Speed"), 2.9f, 3.1f);
		Assert.True (animator.GetBool ("Run"));
		player.onUntouch (0);
		// Pad 5 lifts the player above 1.5 within five frames, and 2 s after release it is back at
		// y 1 with Jump off.
		player.onTouch (5);
		Engine.Frames (5);
		Assert.True (player.transform.position.y > 1.5f);
		Assert.True (animator.GetBool ("Jump"));
		player.onUntouch (5);
		Engine.Run (2);
		Assert.Equal (1, player.transform.position.y, 2);
		Assert.False (animator.GetBool ("Jump"));
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void MagoloCCWalksRelativeToTheCameraRunsWithXAndJumps ()
	{
		MagoloCC player = Walker<MagoloCC> ();
		// Started at y 3, the player settles at y 1 within one second.
		player.transform.position = new Vector3 (0, 3, 0);
		Engine.Run (1);
		Assert.Equal (1, player.transform.position.y, 2);
		// Horizontal -1 moves the player 2 to 3 along +z in a second. Holding X then adds 5 to 5.4
		// in the next second, with Run on.
		Engine.Axis ("Horizontal", -1);
		Engine.Run (1);
		Vector3 p = player.transform.position;
		Assert.InRange (p.z, 2, 3);
		Engine.Hold (KeyCode.X);
		Engine.Run (1);
		Assert.InRange (player.transform.position.z - p.z, 5, 5.4f);
		Assert.True (player.GetComponent<Animator> ().GetBool ("Run"));
		Engine.Button ("Jump", true);
		Engine.Frames (5);
		Engine.Button ("Jump", false);
		Assert.True (player.transform.position.y > 1.5f);
		Engine.Run (2);
		Assert.Equal (1, player.transform.position.y, 2);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void SmoothFollowKeepsItsDistanceAndHeightBehindThePlayerUnlessPaused ()
	{
		SmoothFollow follow = null;
		MagoloController magolo = Level (Game.Nivel1, p => follow = Build.MainCamera ().gameObject.AddComponent<SmoothFollow> ());
		SmoothFollow.Play ();
		magolo.transform.eulerAngles = new Vector3 (0, 90, 0);
		// After 5 s with the player yawed to 90, the camera sits 10 behind it on x and 5 up, yawed
		// to match.
		Engine.Run (5);
		Vector3 c = follow.transform.position;
		Assert.Equal (-10, c.x, 2);
		Assert.Equal (0, c.z, 2);
		Assert.Equal (5, c.y, 2);
		Assert.Equal (90, follow.transform.eulerAngles.y, 1);
		// Pause and Game.Paused each freeze the camera in place; once both are cleared, a single
		// frame brings it to z 3 with the player.
		SmoothFollow.Pause ();
		magolo.transform.position = new Vector3 (0, 0, 3);
		Engine.Frame ();
		Assert.Equal (c, follow.transform.position);
		SmoothFollow.Play ();
		Game.Paused = true;
		Engine.Frame ();
		Assert.Equal (c, follow.transform.position);
		Game.Paused = false;
		Engine.Frame ();
		Assert.Equal (3, follow.transform.position.z, 2);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void CameraFolllowSitsPastThePointAwayFromTheTargetAndMagoloPointTracksItsTarget ()
	{
		CameraFolllow camera = null;
		MagoloPoint point = null;
		MagoloController magolo = Level (Game.Nivel1, p => {
			point = new GameObject ("Point").AddComponent<MagoloPoint> ();
			point.target = p.transform;
			camera = Build.MainCamera ().gameObject.AddComponent<CameraFolllow> ();
			camera.point = point.transform;
			camera.target = new GameObject ("Target").transform;
			camera.distance = 2;
		});
		magolo.transform.position = new Vector3 (0, 0, 5);
		point.transform.eulerAngles = new Vector3 (0, 30, 0);
		// The point copies the player's position (0, 0, 5) in one frame. The camera sits a
		// distance of 2 beyond it along +z, away from the target at the origin, and takes the
		// point's 30 degree yaw.
		Engine.Frame ();
		Assert.Equal (new Vector3 (0, 0, 5), point.transform.position);
		Assert.Equal (new Vector3 (0, 0, 7), camera.transform.position);
		Assert.Equal (30, camera.transform.eulerAngles.y, 2);
		Assert.Empty (Engine.Errors);
	}
}
