/*
 * Cross-fades or stops this object's legacy animation, plays MorpherTargets entries and queues
 * show and hide requests, all through static members shared by every instance.
 */
using UnityEngine;

public class PLAYER011 : MonoBehaviour {

	private static Animation animation;
	private static MorpherTargets morpheTargets;
	private static bool pause = true;
	private static bool show;
	private static bool hide;

	
	// Use this for initialization
	void Start () {
		animation = GetComponent<Animation>();	
		morpheTargets = GetComponent<MorpherTargets>();
	}
	
	// Update is called once per frame
	void Update () {
		// Stays idle until Show or Hide clears pause, and sets it again after acting.
		if (pause) return;
		
		if (show) {
			show = false;
			pause = true;
			gameObject.SetActive(true);
		}else if (hide) {
			hide = false;
			pause = true;
			gameObject.SetActive(false);
		}
	}
	
	public static void SetAnimation(string name) {
		animation.CrossFade(name);
	}
	
	public static void StopAnimation() {
		animation.Stop();
	}
	
	public static float SetMorph(int index) {
		if (morpheTargets) {
			// Passes on the value that Play returns; without a MorpherTargets component the result
			// is 0.
			return morpheTargets.Play( index );
		}
		return 0.0f;
	}
	
	public static void Show() {
		hide = false;
		show = true;
		pause = false;
	}
	
	public static void Hide() {
		show = false;
		hide = true;
		pause = false;
	}
}
