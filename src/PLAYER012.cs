/*
 * Static wrappers cross-fade or stop this object's legacy animation and play a MorpherTargets
 * index, using the components from the last instance to run Start.
 */
using UnityEngine;

public class PLAYER012 : MonoBehaviour {

	private static Animation animation;
	private static MorpherTargets morpheTargets;

	// Use this for initialization
	void Start () {
		animation = GetComponent<Animation>();
		morpheTargets = GetComponent<MorpherTargets>();
	}
	
	public static void SetAnimation(string name) {
		animation.CrossFade(name);
	}
	
	public static void StopAnimation() {
		animation.Stop();
	}
	
	public static void SetMorph(int index) {
		if (morpheTargets) {
			morpheTargets.Play( index );
		}
	}
}
