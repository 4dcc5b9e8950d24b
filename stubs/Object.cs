// Stand-in for the Unity engine, to run the game's scripts here: objects, game objects, components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		[NonSerialized] internal bool destroyed;

		public virtual string name {
			get { return _name; }
			set { _name = value; }
		}

		static bool IsNull (Object o)
		{
			return ReferenceEquals (o, null) || o.destroyed;
		}

		// Unity's "fake null": a destroyed object equals null and is false.
		public static implicit operator bool (Object o)
		{
			return !IsNull (o);
		}

		public static bool operator == (Object a, Object b)
		{
			if (IsNull (a) || IsNull (b))
				return IsNull (a) && IsNull (b);
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object o)
		{
			return this == o as Object;
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public override string ToString ()
		{
			return name + " (" + GetType ().Name + ")";
		}

		public static void Destroy (Object o)
		{
			Destroy (o, 0);
		}

		public static void Destroy (Object o, float t)
		{
			if (!IsNull (o))
				Engine.destroys.Add (new KeyValuePair<Object, float> (o, Time.time + t));
		}

		public static void DestroyImmediate (Object o)
		{
			Engine.DoDestroy (o);
		}

		public static Object Instantiate (Object original)
		{
			return Cloner.Clone (original, null, null);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone (original, position, rotation);
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal Transform _transform;
		[NonSerialized] internal List<Component> components = new List<Component> ();
		[NonSerialized] internal bool isAsset;
		internal bool activeSelf_ = true;

		public string tag = "Untagged";

		public GameObject () : this ("New Game Object")
		{
		}

		public GameObject (string name)
		{
			this.name = name;
			_transform = new Transform ();
			_transform.go = this;
			components.Add (_transform);
			Engine.objects.Add (this);
		}

		public Transform transform { get { return _transform; } }

		// Test surface: whether the object is active itself, and in the hierarchy.
		public bool activeSelf { get { return activeSelf_; } }

		public bool activeInHierarchy {
			get { return !destroyed && activeSelf_ && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active {
			get { return activeInHierarchy; }
			set { SetActive (value); }
		}

		public void SetActive (bool value)
		{
			if (activeSelf_ == value)
				return;
			bool was = activeInHierarchy;
			activeSelf_ = value;
			if (!was && activeInHierarchy)
				Engine.Activate (this);
			else if (was && !activeInHierarchy)
				Engine.Deactivate (this);
		}

		public void SetActiveRecursively (bool value)
		{
			foreach (Transform child in _transform.children.ToArray ())
				child.gameObject.SetActiveRecursively (value);
			SetActive (value);
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		internal Component AddComponent (Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes (typeof(RequireComponent), true))
				if (GetComponent (r.type) == null)
					AddComponent (r.type);
			if (typeof(Transform).IsAssignableFrom (type)) {
				if (type == typeof(RectTransform) && !(_transform is RectTransform))
					_transform.ReplaceWith (new RectTransform ());
				return _transform;
			}
			Component c = (Component)Activator.CreateInstance (type, true);
			c.go = this;
			// As in Unity, a mesh collider added to an object takes the mesh of its MeshFilter.
			if (c is MeshCollider && GetComponent<MeshFilter> () != null)
				((MeshCollider)c).sharedMesh = GetComponent<MeshFilter> ().sharedMesh;
			components.Add (c);
			Engine.Added (c);
			return c;
		}

		internal Component GetComponent (Type type)
		{
			return components.FirstOrDefault (c => !c.destroyed && type.IsInstanceOfType (c));
		}

		public T GetComponent<T> ()
		{
			return components.Where (c => !c.destroyed).OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponentsInChildren<T> ()
		{
			var list = new List<T> ();
			Collect (list);
			return list.ToArray ();
		}

		void Collect<T> (List<T> list)
		{
			if (!activeInHierarchy)
				return;
			list.AddRange (components.Where (c => !c.destroyed).OfType<T> ());
			foreach (Transform child in _transform.children)
				child.gameObject.Collect (list);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			// A tag that no live object has gives null in this stub. Unity throws for a tag that
			// is not defined in the project.
			return Engine.Live ().FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);
		}

		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go._transform; } }

		public override string name {
			get { return go.name; }
			set { go.name = value; }
		}

		public string tag {
			get { return go.tag; }
			set { go.tag = value; }
		}

		public T GetComponent<T> ()
		{
			return go.GetComponent<T> ();
		}

		public Animation animation { get { return GetComponent<Animation> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Camera camera { get { return GetComponent<Camera> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture> (); } }
		public Light light { get { return GetComponent<Light> (); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }

		public void SendMessage (string methodName, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().ToArray ())
				if (!b.destroyed && Engine.Call (b, methodName) != Engine.Missing)
					received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Engine.Error ("SendMessage " + methodName + " has no receiver");
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value)
					return;
				_enabled = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b != null && b.awoken && go.activeInHierarchy && !destroyed)
					Engine.Call (b, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			if (!go.activeInHierarchy) {
				Engine.Error ("Coroutine couldn't be started because the game object '" + name + "' is inactive");
				return null;
			}
			var c = new Coroutine (this, routine);
			Engine.coroutines.Add (c);
			c.Step ();
			return c;
		}

		public void StopCoroutine (IEnumerator routine)
		{
			foreach (Coroutine c in Engine.coroutines)
				if (c.owner == this && c.routine == routine)
					c.done = true;
		}

		public void StopAllCoroutines ()
		{
			foreach (Coroutine c in Engine.coroutines)
				if (c.owner == this)
					c.done = true;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal object wait;
		internal float resumeAt;
		internal int stepFrame, endFrame;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		// Runs the routine to its next yield and notes what it waits for.
		internal void Step ()
		{
			stepFrame = Time.frameCount;
			try {
				if (!routine.MoveNext ()) {
					done = true;
					return;
				}
			} catch (Exception e) {
				done = true;
				Engine.Error (e);
				return;
			}
			wait = routine.Current;
			WaitForSeconds s = wait as WaitForSeconds;
			if (s != null)
				resumeAt = Time.time + s.seconds;
			endFrame = Engine.inEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
		}

		internal bool Ready ()
		{
			if (wait is WaitForEndOfFrame || stepFrame == Time.frameCount)
				return false;
			if (wait is WaitForSeconds)
				return Time.time >= resumeAt - 1e-5f;
			Coroutine c = wait as Coroutine;
			if (c != null)
				return c.done;
			AsyncOperation a = wait as AsyncOperation;
			if (a != null)
				return a.isDone;
			return true;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class Transform : Component, IEnumerable
	{
		internal Vector3 _localPosition, _localScale = Vector3.one;
		internal Quaternion _localRotation = Quaternion.identity;
		[NonSerialized] internal Transform _parent;
		[NonSerialized] internal List<Transform> children = new List<Transform> ();

		public Vector3 localPosition {
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Quaternion localRotation {
			get { return _localRotation; }
			set { _localRotation = value; }
		}

		public Vector3 localScale {
			get { return _localScale; }
			set { _localScale = value; }
		}

		public Vector3 position {
			get { return _parent == null ? _localPosition : _parent.TransformPoint (_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse (_parent.rotation) * value; }
		}

		public Vector3 lossyScale {
			get { return _parent == null ? _localScale : Vector3.Scale (_parent.lossyScale, _localScale); }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		public Vector3 localEulerAngles {
			get { return _localRotation.eulerAngles; }
			set { _localRotation = Quaternion.Euler (value); }
		}

		// Keeps the world position, rotation and (where it can) scale, as Unity does.
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (_parent != null)
					_parent.children.Remove (this);
				_parent = value;
				if (value != null)
					value.children.Add (this);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				_localScale = new Vector3 (Div (s.x, ps.x), Div (s.y, ps.y), Div (s.z, ps.z));
			}
		}

		static float Div (float a, float b)
		{
			return b == 0 ? a : a / b;
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public IEnumerator GetEnumerator ()
		{
			return children.ToArray ().GetEnumerator ();
		}

		public void DetachChildren ()
		{
			foreach (Transform child in children.ToArray ())
				child.parent = null;
		}

		public Vector3 TransformDirection (Vector3 direction)
		{
			return rotation * direction;
		}

		internal Vector3 InverseTransformDirection (Vector3 direction)
		{
			return Quaternion.Inverse (rotation) * direction;
		}

		internal Vector3 TransformPoint (Vector3 p)
		{
			return position + rotation * Vector3.Scale (lossyScale, p);
		}

		internal Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 l = Quaternion.Inverse (rotation) * (p - position), s = lossyScale;
			return new Vector3 (Div (l.x, s.x), Div (l.y, s.y), Div (l.z, s.z));
		}

		public void LookAt (Transform target)
		{
			rotation = Quaternion.LookRotation (target.position - position, Vector3.up);
		}

		public void Rotate (Vector3 axis, float angle)
		{
			_localRotation = _localRotation * Quaternion.AngleAxis (angle, axis);
		}

		// Puts t in this transform's place: same values, parent and children.
		internal void ReplaceWith (Transform t)
		{
			t.go = go;
			t._localPosition = _localPosition;
			t._localRotation = _localRotation;
			t._localScale = _localScale;
			t._parent = _parent;
			if (_parent != null)
				_parent.children [_parent.children.IndexOf (this)] = t;
			t.children = children;
			foreach (Transform child in children)
				child._parent = t;
			go.components [go.components.IndexOf (this)] = t;
			go._transform = t;
		}
	}

	public class RectTransform : Transform
	{
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type type;

		public RequireComponent (Type requiredComponent)
		{
			type = requiredComponent;
		}
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
