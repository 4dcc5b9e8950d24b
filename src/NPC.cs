using UnityEngine;
using System.Collections;

/// <summary>
/// Drives one character's animation, mouth lipsync, show and deferred hide. Legacy Animation and
/// Animator are both supported, and whichever is present is used.
/// </summary>
public class NPC : MonoBehaviour {
	public string animDefault = "loop01";
	public Transform caraMesh;
	public Transform[] caraLipsync;
	public float delay = 0.1f;

	private int indexLipsync;
	private Animation animation;
	private Animator animator;
	private bool pause = true;
	private bool show;
	private bool hide;

	/// <summary>
	/// Static, so every NPC instance shares this flag.
	/// </summary>
	private static bool turn = false;
	public bool play;
	private Vector3 euler;
			
	// Use this for initialization
	void Start () {
		animation = GetComponent<Animation>();
		animator = GetComponent<Animator>();

		// A positive delay postpones the default animation by that many seconds; zero or less
		// starts it at once.
		if (delay > 0) {
			StartCoroutine(IStart());
		}else{
			if (animation) animation.Play(animDefault);
			if (animator) animator.SetBool(animDefault,true);
		}
	}

	// Update is called once per frame
	void Update () {

		if (play) {
			// The mouth texture steps only on even frames, which halves the lipsync rate.
			if (Time.frameCount % 2 == 0 && caraLipsync[indexLipsync] && caraMesh) {
				float z = caraLipsync[indexLipsync].localPosition.z;
				// A lipsync bone pushed past -0.25 on z sets the texture offset's x to 0.75;
				// otherwise to 0. y stays.
				if (z < -0.25f) {
					z = 0.75f;
				}else{
					z = 0;
				}

				Vector2 m = new Vector2(z,caraMesh.renderer.material.mainTextureOffset.y);
				if (caraMesh) caraMesh.renderer.material.mainTextureOffset = m;
			}
		}
				
		// Show, Hide and Rotate clear this; after one request is handled it is set again, so
		// nothing runs until the next call.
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
	
	public void SetAnimation(string name) {
		if (animation) {
			animation.Play(name);
		}

		if (animator) {
			animator.SetBool(name,true);
		}
	}

	public void ResetAnimation(string name) {
		if (animation) {
			animation.Stop();
		}

		if (animator) {
			animator.SetBool(name,false);
		}
	}
	
	/// <summary>
	/// index must be within caraLipsync and that entry must have an Animation.
	/// </summary>
	public void SetLipsync(int index) {
		indexLipsync = index;
		caraLipsync[index].animation.Play();
		play = true;
	}
	
	public void ResetLipsync(int index) {	
		indexLipsync = index;
		caraLipsync[index].animation.Stop();
		play = false;
	}

	public void Show() {
		hide = false;
		show = true;
		pause = false;
		// Update does not run on an inactive object, so Show activates it here.
		gameObject.SetActive(true);
	}
	
	public void Hide() {
		show = false;
		hide = true;
		pause = false;
	}

	public void Rotate(Vector3 euler) {
		this.euler = euler;
		transform.localRotation *= Quaternion.Euler(this.euler);
		pause = false;
		turn = true;
	}

	IEnumerator IStart(){
		yield return new WaitForSeconds(delay);
		if (animation) animation.Play(animDefault);
		if (animator) animator.SetBool(animDefault,true);
	}
}
