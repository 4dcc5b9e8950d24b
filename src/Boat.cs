/*
 * Moves a boat along a Spline or, under player input, through a CharacterMotor. Each frame it
 * first bobs the transform with three sine waves, applying only the change since the previous
 * frame, and it does so even while paused or before Play. Movement then waits for Play, and
 * useSpline chooses between DoSpline and DoRide. DoRide carries t1, currentSteer, t2 and kBreak
 * across frames and writes its result into the motor.
 */
using UnityEngine;
using System.Collections;
using EllaTia;

public class Boat : MonoBehaviour 
{
	public float kAccel = 0.06f;
	public float maximumSpeed = 20;

	public float kAccelMinimum = 0.06f;
	public float kAccelMaximum = 0.3f;

	public AnimationCurve funcAccel;
	public AnimationCurve funcDeaccel;
	public AnimationCurve funcSteer = new AnimationCurve(new Keyframe(0,1),new Keyframe(1,0.6f));

	public float kSteerMinimum = 200;
	public float kSteerMaximum = 500;

	public float minimumAngleOnCurve = 60;
	public float maximumAngleOnCurve = 120;
	public float kDeaccelBreak = 0.5f;
	private bool hasBreaked = false;
	private bool hasForward = false;
	private bool hasTurned = false;
	private bool hasJumped = false;
	private bool canJump = false;
	public float kBreak = 1;

	public Transform splashWater;
	public AudioSource sound;

	public Vector3 amp = Vector3.one;
	public Vector3 freq = Vector3.one;
   
	
	/// <summary>
	/// t1 is throttle progress in 0..1 that indexes funcAccel and funcDeaccel; t2 is the share of
	/// the bank angle applied.
	/// </summary>
	private float t1 = 0;
	private float t2 = 0;
	private float dtime;
	private float stime;
	
	private float currentSpeed = 0;
	private float currentSteer = 0;
	
	private bool isTurbo = false;
	private float turboConsumed = 0;
	private float dtTurbo;
	
	private bool play;
	private Vector3 dir;

	CharacterMotor cm;


    static bool _isDone = false;
    public static bool IsDone 
    { 
        get { return _isDone; } 
        set { _isDone = value; } 
    }


	Vector3 rotation;
	// The bob's offset at the last frame, so each frame moves by its change only.
	Vector3 lastBob;

	Transform player;

	Vector3 offsetPlayerPosition;

	void Start () 
	{
		player = GameObject.FindGameObjectWithTag("Player").transform;
		cm = GetComponent<CharacterMotor>();

		// In spline mode the controller and motor are destroyed; DoRide, the only user of cm, does
		// not run in that mode.
		if(useSpline)
		{
			if(GetComponent<CharacterController>())
			{
				Destroy(GetComponent<CharacterMotor>());
				Destroy(GetComponent<CharacterController>());
			}
		}
	}

	public float speed = 1.0f;
	public Spline spline;
	float time = 0;
	public bool useSpline = false;
	
	void Update () 
	{
		Vector3 bob = Vector3.zero;
		Vector3 angle = (2 * Mathf.PI) * freq;

		// Example: amp.y = 1 and freq.y = 1 give bob.y = 1 at Time.time = 0.25; x and z are
		// applied as rotation angles in degrees.
		bob.x = (amp.x * Mathf.Sin(angle.x*Time.time));
		bob.y = (amp.y * Mathf.Sin(angle.y*Time.time));
		bob.z = (amp.z * Mathf.Sin(angle.z*Time.time));

		transform.position += new Vector3(0,bob.y - lastBob.y,0);
		transform.rotation *= Quaternion.Euler(new Vector3(bob.x - lastBob.x,0,bob.z - lastBob.z));
		lastBob = bob;


		if(Game.Paused) return;

		if(!play) return;

		if(useSpline)
		{
			DoSpline();
		}
		else
		{
			DoRide();
		}

	}

	void DoSpline()
	{
		time += speed * Time.deltaTime;
		time = Mathf.Clamp01(time);
		
		Vector3 dst = spline.Interpolate (time); 
		// A sample just ahead gives the heading. y is flattened so the boat only yaws, and its own
		// height is kept so the bob still applies.
		Vector3 dst2 = spline.Interpolate (time + 0.001f);
		dst.y = transform.position.y;
		transform.position = dst;

		Vector3 temp = (dst2 - dst).normalized;
		temp.y = 0;
		transform.rotation = Quaternion.LookRotation(temp);
	}

	void DoRide()
	{
		cm.canControl = true;

		if(sound) sound.enabled = true;

		dir = new Vector3(Input.GetAxis("Horizontal"),0,Input.GetAxis("Vertical"));

        if (dir.z > 0.1f)
        {
            hasForward = true;
            hasBreaked = false;



            // With the default limits kAccel reaches 0.3 within a frame or two, so t1 goes from 0
            // to 1 in about 3.3 seconds.
            kAccel += 10 * Time.deltaTime;
            kAccel = Mathf.Clamp(kAccel, kAccelMinimum, kAccelMaximum);

            t1 += kAccel * Time.deltaTime;
            t1 = Mathf.Clamp01(t1);

            currentSpeed = maximumSpeed * funcAccel.Evaluate(t1);

            kBreak = 1.0f;
            if (!hasBreaked) dtime = Time.time;
        }

        // Coasting lowers t1 by kBreak * kAccel per second. A slight backward input runs both this
        // branch and the braking branch in the same frame.
        if (Mathf.Abs(dir.z) < 0.1f && !hasBreaked)
        {
            kAccel -= 8 * Time.deltaTime;
            kAccel = Mathf.Clamp(kAccel, kAccelMinimum, kAccelMaximum);

            t1 -= kBreak * kAccel * Time.deltaTime;
            t1 = Mathf.Clamp01(t1);

            currentSpeed = maximumSpeed * funcDeaccel.Evaluate(t1);
            dtime = Time.time;
        }

        if (dir.z < 0)
        {
            hasBreaked = true;
            float dt = Time.time - dtime;

            // The factor grows with the time since braking began and is applied every frame, so
            // the decay compounds; at 1 s with kDeaccelBreak 0.5 it is about 0.61.
            currentSpeed *= Mathf.Exp(-kDeaccelBreak * dt);

            t1 -= kBreak * kAccel * Time.deltaTime;
            t1 = Mathf.Clamp01(t1);
        }

		
		// Steer builds only while grounded: at kSteerMinimum per second with throttle, a tenth of
		// that without, and it drains at kSteerMaximum per second when released.
		if(cm.IsGrounded())
		{
			if(dir.x != 0)
			{
                hasTurned = true;
                if (dir.z > 0.1f)
                {
                    currentSteer += kSteerMinimum * Time.deltaTime;
                }
                else
                {
                    currentSteer += 0.1f * kSteerMinimum * Time.deltaTime;
                }
			}
			else
			{
                hasTurned = false;
				currentSteer -= kSteerMaximum * Time.deltaTime;
			}
		}

        




		//Rotate
        if (dir.x != 0.1f)
        {
            rotation += kSteerMinimum * dir.x * Vector3.up * Time.deltaTime;
        }
        else
        {
            rotation = Vector3.Lerp(rotation, Vector3.zero, 4 * Time.deltaTime);
        }

		Vector3 tempRotation = transform.eulerAngles;
		// The bank angle rises linearly from minimumAngleOnCurve at rest to maximumAngleOnCurve at
		// maximumSpeed; with the defaults, speed 10 of 20 gives 90 degrees.
		float m = (maximumAngleOnCurve - minimumAngleOnCurve) / maximumSpeed;

		float angle = m * currentSpeed + minimumAngleOnCurve;
		
		if(hasForward && hasTurned)
		{
			// Example: t2 0.72, angle 90 and full right input aim the roll at -64.8 degrees, which
			// Slerp eases in.
			Quaternion qua = Quaternion.Euler(new Vector3(tempRotation.x,rotation.y,-t2*angle*dir.x));
			transform.rotation = Quaternion.Slerp(transform.rotation,qua,3 * Time.deltaTime);

            // Coasting and braking then lower t1 2.5 times as fast until a forward frame resets
            // kBreak to 1.
            kBreak = 2.5f;
		}
		else
		{
			tempRotation.x = 0;
			Quaternion qua = Quaternion.Euler(new Vector3(tempRotation.x,rotation.y,-t2*angle*dir.x));
			transform.rotation = Quaternion.Slerp(transform.rotation,qua,3 * Time.deltaTime);
		}






		currentSteer = Mathf.Clamp(currentSteer,0,360);
		// currentSteer is capped at 360, so with kSteerMaximum 500 t2 peaks at 0.72; at full
		// throttle that takes 1.8 seconds.
		t2 = currentSteer / kSteerMaximum;
		t2 = Mathf.Clamp01(t2);

		if(isTurbo)
		{
			float tempTime = Time.time - dtTurbo;
			// Turbo eases the bonus toward 0.1, which means up to 10% more speed, and it ends 8
			// seconds after dtTurbo.
			turboConsumed = Mathf.Lerp(turboConsumed,1.0f / 10,2 * Time.deltaTime);
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView,110,5 * Time.deltaTime);

			if(tempTime > 8)
			{
				isTurbo = false;
			}	
		}
		else
		{
			turboConsumed = Mathf.Lerp(turboConsumed,0,4 * Time.deltaTime);
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 65, 1 * Time.deltaTime);	//65=default
		}
		
		// Speed goes into the x component only: the boat travels along its own x axis.
		Vector3 newSpeed = new Vector3(currentSpeed * (1 + turboConsumed),0,0);
		// Both motor caps equal the current speed, and the local x velocity is rotated into world
		// space by the boat's rotation.
		cm.movement.maxForwardSpeed = newSpeed.x;
		cm.movement.maxSidewaysSpeed = newSpeed.x;
		cm.inputMoveDirection = transform.rotation * newSpeed;

		if(hasJumped && cm.IsGrounded())
		{
			hasJumped = false;
			
			if(splashWater) StartCoroutine(DoSplash());
		}

		if(hasJumped)
		{
			// Engine pitch runs from 0.5 at rest to 1.5 at maximumSpeed on water, or to 2.5 in the
			// air.
			if(sound) sound.pitch = 0.5f +  2 * (currentSpeed) / maximumSpeed;
		}
		else
		{
			if(sound) sound.pitch = 0.5f +  1 * (currentSpeed) / maximumSpeed;
		}
	}

	IEnumerator DoJump()
	{
		
		hasJumped = true;
		// Jump input is held for a number of frames proportional to speed: 6 at maximumSpeed, 3 at
		// half speed, and none below a sixth.
		int MAX_FRAMES = (int)(6 * currentSpeed / maximumSpeed);
		for(int i=0;i<MAX_FRAMES;i++)
		{
			cm.inputJump = true;
			yield return null;
		}
		
		cm.inputJump = false;
	}


	IEnumerator DoSplash()
	{
		if(splashWater)
		{
			Transform tr = (Transform) Instantiate(splashWater,transform.position + new Vector3(0,0.3f,0),transform.rotation);
			tr.parent = transform;
			
			tr.particleEmitter.emit = true;
			tr.particleEmitter.enabled = true;
			
			float t = 0;
			float dtime = Time.time;
			
			while(t < 1.5f)
			{
				t = Time.time - dtime;
				yield return null;
			}
			
			tr.DetachChildren();
			
			for(int i=0;i<30;i++)
				yield return null;
			
			DestroyImmediate(tr.gameObject);
		}

		yield return null;
	}


	public void Play()
	{
		play = true;
	}

	public void Stop()
	{
		play = false;
	}
}
