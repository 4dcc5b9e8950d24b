using UnityEngine;
using EllaTia;
using Xunit;

// The boat ride: boarding at BoatBegin, Boat ridden by the axes or along its Spline, landing at
// BoatEnd; and the buoys.
public class BoatTests
{
	static Boat boat;
	static CharacterMotor motor;
	static Transform player, seat, pier;
	static BoatBegin begin;
	static BoatEnd end;

	// The player on the pier, the boat resting on calm water (no bob) with a seat and the engine's
	// sound, the main camera, and the boarding and landing triggers away from both.
	static void Level (System.Action more = null)
	{
		Build.Level (Game.Nivel2, () => {
			GameObject p = Build.Player (Vector3.zero);
			p.AddComponent<Animator> ();
			p.AddComponent<AudioSource> ();
			p.AddComponent<MagoloSounds> ();
			p.AddComponent<MagoloController> ();
			player = p.transform;
			Build.MainCamera ();
			Build.Ground (-1);
			motor = new GameObject ("Boat").AddComponent<CharacterMotor> ();
			boat = motor.gameObject.AddComponent<Boat> ();
			boat.transform.position = new Vector3 (10, 0, 0);
			boat.funcAccel = boat.funcDeaccel = new AnimationCurve (new Keyframe (0, 0, 1, 1), new Keyframe (1, 1, 1, 1));
			boat.sound = boat.gameObject.AddComponent<AudioSource> ();
			boat.amp = Vector3.zero;
			seat = new GameObject ("Seat").transform;
			seat.position = new Vector3 (10, 1, 1);
			seat.parent = boat.transform;
			pier = new GameObject ("Pier").transform;
			pier.position = new Vector3 (-5, 0, 0);
			pier.eulerAngles = new Vector3 (0, 180, 0);
			begin = new GameObject ("BoatBegin").AddComponent<BoatBegin> ();
			Build.Trigger (begin.gameObject, new Vector3 (0, 0, 20));
			begin.boat = boat.transform;
			begin.playerRef = seat;
			end = new GameObject ("BoatEnd").AddComponent<BoatEnd> ();
			Build.Trigger (end.gameObject, new Vector3 (0, 0, -20));
			end.playerRef = pier;
			if (more != null)
				more ();
		});
		Game.Paused = false;
	}

	// The player walks into the boarding trigger and waits for the boat to start.
	static void Board ()
	{
		player.position = begin.transform.position;
		Engine.Frame ();
		Engine.RunUntil (() => !Game.Paused, 5);
	}

	[Fact]
	public void BoardingSeatsThePlayerOnTheBoatUnderAFadeThenTheAxesRideIt ()
	{
		Level ();
		player.position = begin.transform.position;
		Engine.Frame ();
		Assert.True (Game.Paused);
		Assert.False (begin.collider.enabled);
		Engine.RunUntil (() => FadeUI.IsDone, 2);
		Rigidbody body = player.rigidbody;
		Assert.True (body.isKinematic && !body.useGravity);
		Assert.Equal (begin.transform.position, player.position);
		Board ();
		Assert.Equal (boat.transform, player.parent);
		Assert.Equal (seat.position, player.position);
		Assert.Equal (270, player.eulerAngles.y, 2);
		Assert.False (player.GetComponent<MagoloController> ().enabled);
		Assert.True (FadeUI.IsDone);
		Assert.Equal (60, Camera.main.fieldOfView);
		// kAccel rises to its 0.3 maximum at once: a second of throttle takes the straight curve to
		// about 0.3, 6 of the top speed 20, along the boat's x axis.
		Engine.Axis ("Vertical", 1);
		Engine.Axis ("Horizontal", 1);
		Vector3 start = boat.transform.position;
		Engine.Run (1);
		float speed = motor.movement.maxForwardSpeed;
		// The motor moves the boat along that axis: about 3 units in the second.
		Assert.InRange (Vector3.Distance (start, boat.transform.position), 2, 4);
		Assert.Equal (6, speed, 0);
		Assert.Equal (0, Vector3.Distance (boat.transform.rotation * Vector3.right * speed, motor.inputMoveDirection), 3);
		Assert.Equal (0.5f + speed / 20, boat.sound.pitch, 4);
		Assert.InRange (boat.transform.eulerAngles.y, 20, 180);
		Assert.InRange (Camera.main.fieldOfView, 63, 63.4f);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void ReleasingTheThrottleCoastsBrakingStopsAndTurningBanksOnlyOnTheWater ()
	{
		Level ();
		boat.Play ();
		Engine.Axis ("Vertical", 1);
		Engine.Axis ("Horizontal", -1);
		Engine.Run (1);
		Assert.InRange (boat.transform.eulerAngles.z, 5, 90);
		// Turning at speed makes a coast drain 2.5 times as fast: from 6 to about 3 in a second.
		Engine.Axis ("Vertical", 0);
		Engine.Run (1);
		Assert.InRange (motor.movement.maxForwardSpeed, 2.8f, 3);
		Engine.Axis ("Vertical", -1);
		Engine.Run (1);
		Assert.InRange (motor.movement.maxForwardSpeed, 0, 0.01f);
		Assert.Empty (Engine.Errors);

		// Off the water (the motor not grounded) the same turn does not bank.
		Level ();
		boat.transform.position += Vector3.up;
		boat.Play ();
		Engine.Axis ("Vertical", 1);
		Engine.Axis ("Horizontal", -1);
		Engine.Run (1);
		Assert.Equal (0, boat.transform.eulerAngles.z, 2);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void TheBoatBobsButIgnoresTheAxesUntilPlayAndWhilePaused ()
	{
		Level ();
		// The bob sets an offset of one cycle a second, 0.01 up and down from where the boat rests.
		boat.amp = new Vector3 (0, 0.01f, 0);
		Engine.Axis ("Vertical", 1);
		float low = 1, high = -1;
		for (int i = 0; i < 50; i++) {
			Engine.Frame ();
			low = System.Math.Min (low, boat.transform.position.y);
			high = System.Math.Max (high, boat.transform.position.y);
		}
		Assert.InRange (low, -0.0101f, -0.009f);
		Assert.InRange (high, 0.009f, 0.0101f);
		Assert.Equal (Vector3.zero, motor.inputMoveDirection);
		boat.Play ();
		Game.Paused = true;
		Engine.Run (0.5f);
		Assert.InRange (boat.transform.position.y, -0.0101f, 0.0101f);
		Assert.Equal (Vector3.zero, motor.inputMoveDirection);
		Game.Paused = false;
		Engine.Frame ();
		Assert.True (motor.inputMoveDirection.x > 0);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void InSplineModeTheBoatDropsItsMotorAndFollowsTheSplineAtItsOwnHeight ()
	{
		Vector3[] points = { new Vector3 (0, 5, -2), Vector3.zero, new Vector3 (2, 5, 2), new Vector3 (0, 5, 4), new Vector3 (-2, 5, 6), new Vector3 (0, 5, 8) };
		Level (() => {
			boat.useSpline = true;
			boat.spline = new GameObject ("Spline").AddComponent<Spline> ();
			foreach (Vector3 point in points) {
				Transform t = new GameObject ("Point").transform;
				t.position = point;
				t.parent = boat.spline.transform;
			}
		});
		boat.amp = new Vector3 (0, 0.01f, 0);
		Engine.Frame ();
		Assert.True (boat.GetComponent<CharacterMotor> () == null && boat.GetComponent<CharacterController> () == null);
		// The route (points 1 to 4) takes 1/speed seconds, a third of it from one point to the next.
		boat.speed = 1 / 0.6f;
		boat.Play ();
		float y = 1;
		for (int i = 2; i <= 4; i++) {
			Engine.Run (0.2f);
			Vector3 p = boat.transform.position;
			Assert.Equal (points [i].x, p.x, 2);
			Assert.Equal (points [i].z, p.z, 2);
			Assert.InRange (p.y, -0.0101f, 0.0101f);
			Assert.NotEqual (y, p.y);
			y = p.y;
			// It heads along the route: at point 3 from (2, 2) toward (-2, 6).
			if (i == 3)
				Assert.Equal (315, boat.transform.eulerAngles.y, 0);
		}
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void LandingDetachesThePlayerOntoThePierWithItsPhysicsAndControlBack ()
	{
		Level ();
		Board ();
		end.transform.position = player.position;
		Engine.Frame ();
		Assert.True (Game.Paused);
		Engine.RunUntil (() => !Game.Paused, 5);
		Assert.False (FadeUI.IsDone);
		Assert.False (boat.enabled);
		Assert.Null (player.parent);
		Rigidbody body = player.rigidbody;
		Assert.True (!body.isKinematic && body.useGravity);
		Assert.Equal (pier.position, player.position);
		Assert.Equal (180, player.eulerAngles.y, 2);
		Assert.True (player.GetComponent<MagoloController> ().enabled);
		Assert.True (Engine.RunUntil (() => FadeUI.IsDone, 2));
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void BoardingIgnoresOthersAndThePausedGame ()
	{
		Level ();
		Build.Trigger (new GameObject ("Crate"), begin.transform.position).isTrigger = false;
		Game.Paused = true;
		player.position = begin.transform.position;
		Engine.Frames (5);
		Assert.True (begin.collider.enabled);
		Assert.Null (player.parent);
		Game.Paused = false;
		player.position = Vector3.zero;
		Engine.Frame ();
		Board ();
		Assert.Equal (boat.transform, player.parent);
		Assert.Empty (Engine.Errors);
	}

	static float Angle (Quaternion a, Quaternion b)
	{
		return (float)(360 / System.Math.PI * System.Math.Acos (System.Math.Min (1, System.Math.Abs (a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w))));
	}

	[Fact]
	public void BuoyRocksAroundItsStartingLocalRotation ()
	{
		Boya buoy = null;
		Build.Level (Game.Nivel2, () => {
			buoy = new GameObject ("Boya").AddComponent<Boya> ();
			buoy.transform.parent = new GameObject ("Bay").transform;
			buoy.transform.parent.eulerAngles = new Vector3 (0, 90, 0);
			buoy.transform.localRotation = Quaternion.Euler (0, 45, 0);
		});
		Quaternion start = buoy.transform.localRotation;
		float most = 0;
		for (int i = 0; i < 200; i++) {
			Engine.Frame ();
			most = System.Math.Max (most, Angle (start, buoy.transform.localRotation));
		}
		// Tilts of 5 and 3 degrees and a yaw of 10: together no more than 11.6.
		Assert.InRange (most, 10, 11.6f);
		Assert.Empty (Engine.Errors);
	}
}
