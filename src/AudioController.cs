/*
 * Fades an AudioSource's volume for play, pause, resume and stop requests, scaling each level by
 * Game.Settings.volumen. Each static method raises one flag and clears the others. The next Update
 * of an instance turns the raised flag into a coroutine. Because the flags are static, the first
 * instance to update consumes a request for all instances.
 */
using UnityEngine;
using System.Collections;
using EllaTia;

public class AudioController : MonoBehaviour {
	public float minimumVolumen = 0.5f;
	public float maximumVolumen = 1.0f;
	public float time = 2.0f;
	private static bool _play = false; 
	private static bool _pause;
	private static bool _resume;
	private static bool _stop;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (_play) {
			_play = false;
			// Only a play request halts fades already running; pause, resume and stop start theirs
			// alongside any still going.
			StopAllCoroutines();
			 StartCoroutine(IPlay());
		}

		if (_pause) {
			_pause = false;
			 StartCoroutine(IPause());
		}

		if (_resume) {
			_resume = false;
			 StartCoroutine(IResume());
		}

		if (_stop) {
			_stop = false;
			 StartCoroutine(IStop());
		}

	}

	public static void Play(){
		_stop = false;
		_resume = false;
		_pause = false;
		_play = true;

	}

	public static void Pause() {
		_stop = false;
		_resume = false;
		_pause = true;
	}

	public static void Resume(){
		_stop = false;
		_pause = false;
		_resume = true;
	}

	public static void Stop(){
		_pause = false;
		_resume = false;
		_stop = true;
	}

	IEnumerator IPlay() {
		// Waits one second, then enables the listener and source and starts playback at the
		// maximum level.
		yield return new WaitForSeconds(1.0f);
		GetComponent<AudioListener>().enabled = true;
		float volMax = maximumVolumen * Game.Settings.volumen;
		GetComponent<AudioSource>().volume = volMax;
		GetComponent<AudioSource>().enabled = true;
		GetComponent<AudioSource>().Play();
	}

	public IEnumerator IStop() {
		AudioSource audioSource = GetComponent<AudioSource>();

		float t = 0.0f; 
		float dtime = Time.time;
		while (t < 1.0f) {
			// Dividing by 4 makes this fade last four seconds whatever time is; Lerp clamps t, so
			// the last frame writes 0 before the loop exits.
			t = (Time.time - dtime) / 4;
			float vol = minimumVolumen * Game.Settings.volumen;
			audioSource.volume = Mathf.Lerp(vol,0.0f,t);
			yield return null;
		}

		GetComponent<AudioListener>().enabled = false;
		audioSource.enabled = false;
	}

	public IEnumerator IPause() {
		AudioSource audioSource = GetComponent<AudioSource>();
		
		float t = 0.0f; 
		float dtime = Time.time;
		while (t < 1.0f) {
			// With time 2 and Settings.volumen 0.8, one second in gives t 0.5 and volume Lerp(0.8,
			// 0.4, 0.5) = 0.6.
			t = (Time.time - dtime) / time;
			float volMin = minimumVolumen * Game.Settings.volumen;
			float volMax = maximumVolumen * Game.Settings.volumen;
			audioSource.volume = Mathf.Lerp(volMax,volMin,t);
			yield return null;
		}
	}

	public IEnumerator IResume() {
		AudioSource audioSource = GetComponent<AudioSource>();
		
		float t = 0.0f; 
		float dtime = Time.time;
		while (t < 1.0f) {
			t = (Time.time - dtime) / time;
			float volMin = minimumVolumen * Game.Settings.volumen;
			float volMax = maximumVolumen * Game.Settings.volumen;
			audioSource.volume = Mathf.Lerp(volMin,volMax,t);
			yield return null;
		}
	}

	void OnEnable() {
		StartCoroutine(IResume());
	}

	void OnDisable() {
		if (!gameObject.active) return;
		StartCoroutine(IStop());
	}
}
