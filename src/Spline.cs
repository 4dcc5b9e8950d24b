/*
 * Builds a LineRenderer through this object's direct children and samples a Catmull-Rom curve
 * through their world positions. Start sizes the buffers once. Update re-reads the positions only
 * while refresh is set, and the break keeps children added later from overrunning pts.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class Spline : MonoBehaviour {

	public bool refresh = false;
	[HideInInspector] public Vector3 offset = Vector3.zero;

	Vector3[] pts;
	int size = 0;
	
	// Use this for initialization
	void Start () {

		LineRenderer line = null;
		if (GetComponent<LineRenderer>())
		{
			line = gameObject.GetComponent<LineRenderer>();
		}
		else
		{
			line = gameObject.AddComponent<LineRenderer>();
		}
		line.castShadows = false;
		line.receiveShadows = false;
		line.useWorldSpace = false;
		// Counts the direct children only: a point may carry children of its own, such as a marker.
		size = transform.childCount;
		pts = new Vector3[size];
		line.SetVertexCount(size);
		line.material = new Material(Shader.Find("Particles/Additive"));
		line.SetWidth(0.1f,0.1f);
		line.SetColors(Color.red,Color.green);

		int i = 0;
		foreach (Transform child in transform) {
			pts[i] = child.position;
			line.SetPosition(i++,child.localPosition);
			if (i == size)
				break;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(!refresh) return;

		int i = 0;
		LineRenderer line = gameObject.GetComponent<LineRenderer>();
		foreach (Transform child in transform) {
			pts[i] = child.position;
			line.SetPosition(i++,child.localPosition);
			if (i == size)
				break;
		}
	}
	
	public Vector3 Interpolate(float t) {

		// Needs at least four points; t 0 gives pts[1] and t 1 gives pts[n-2], so the end points
		// only shape the curve. With 6 points, last is 3, and t 0.5 gives pre 1 and u 0.5, halfway
		// between pts[2] and pts[3].
		int last = pts.Length - 3;

		int pre = Mathf.Min(Mathf.FloorToInt(t * last), last - 1);
		
		float u = t * last - pre;

		Vector3 o = offset;
		Vector3 p0 = pts[pre] + o;
		Vector3 p1 = pts[pre + 1] + o;
		Vector3 p2 = pts[pre + 2] + o;
		Vector3 p3 = pts[pre + 3] + o;
		
		return 0.5f * ((-p0 + 3f * p1 - 3f * p2 + p3) * (u * u * u) + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (-p0 + p2) * u + 2f * p1);
	}
}
