// Stand-in for the Unity engine, to run the game's scripts here: legacy animation clips by name with
// their lengths, and the Animator's parameters. Nothing is animated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class AnimationState
	{
		internal AnimationState (string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public string name { get; private set; }
		public float length { get; private set; }
	}

	public class Animation : Behaviour
	{
		internal List<AnimationState> clips = new List<AnimationState> ();
		[NonSerialized] AnimationState current;
		[NonSerialized] float startedAt;

		// Test surface: a clip as the scene holds it.
		public void AddClip (string name, float length)
		{
			clips.Add (new AnimationState (name, length));
		}

		public AnimationState this [string name] {
			get { return clips.FirstOrDefault (c => c.name == name); }
		}

		public bool isPlaying {
			get { return current != null && Time.time - startedAt < current.length; }
		}

		// Test surface: the clip last played.
		public string clip { get { return current == null ? null : current.name; } }

		public bool Play ()
		{
			return Start (clips.FirstOrDefault ());
		}

		public bool Play (string animation)
		{
			return Start (this [animation]);
		}

		public bool CrossFade (string animation)
		{
			return Start (this [animation]);
		}

		bool Start (AnimationState state)
		{
			if (state == null)
				return false;
			current = state;
			startedAt = Time.time;
			return true;
		}

		public void Stop ()
		{
			current = null;
		}
	}

	public enum AvatarTarget
	{
		Root,
		Body,
		LeftFoot,
		RightFoot,
		LeftHand,
		RightHand
	}

	public struct MatchTargetWeightMask
	{
		internal Vector3 position;
		internal float rotation;

		public MatchTargetWeightMask (Vector3 positionXYZWeight, float rotationWeight)
		{
			position = positionXYZWeight;
			rotation = rotationWeight;
		}
	}

	public class Animator : Behaviour
	{
		internal Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		internal Dictionary<string, float> floats = new Dictionary<string, float> ();

		public bool applyRootMotion = true;

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}

		public void SetFloat (string name, float value)
		{
			floats [name] = value;
		}

		// Test surface: the parameters read back.
		public bool GetBool (string name)
		{
			bool v;
			return bools.TryGetValue (name, out v) && v;
		}

		public float GetFloat (string name)
		{
			float v;
			return floats.TryGetValue (name, out v) ? v : 0;
		}

		// With no clip to time it by, the root reaches the target at once, by the mask's weights.
		public void MatchTarget (Vector3 matchPosition, Quaternion matchRotation, AvatarTarget targetBodyPart, MatchTargetWeightMask weightMask, float startNormalizedTime, float targetNormalizedTime)
		{
			transform.position += Vector3.Scale (weightMask.position, matchPosition - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, matchRotation, weightMask.rotation);
		}
	}
}
