/*
 * Drives one character's legacy Animation or Animator through static methods and queues show, hide
 * and turn requests for the next Update. All fields are static, so instances share the flags and
 * the components from the last Start to run.
 */
using UnityEngine;

public class NPC08 : MonoBehaviour {
	private static Animation animation;
	private static Animator animator;
	private static bool pause = true;
	private static bool show;
	private static bool hide;
	private static bool turn;

	
	// Use this for initialization
	void Start () {
		animation = GetComponent<Animation>();	
		animator = GetComponent<Animator>();	
	}
	
	// Update is called once per frame
	void Update () {
		if (pause) return;
		
		if (turn) {
			turn = false;
			// Euler(-Vector3.up) turns one degree about y; several Rotate calls before a frame
			// still give one degree, since turn is a flag.
			transform.rotation *= Quaternion.Euler(-Vector3.up);			
		}
		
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
		if (animation) {
			animation.Play(name);
		}
		
		if (animator) {
			animator.SetBool(name,true);
		}
	}
	
	public static void ResetAnimation(string name) {
		if (animation) {
			animation.Stop();
		}
		
		if (animator) {
			animator.SetBool(name,false);
		}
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
	
	public static void Rotate() {
		turn = true;
		pause = false;
	}
}
