/*
 * Runs scene transitions from static requests. NextLevel loads the build index after the current
 * one, and LoadLevel loads a given index. Update starts one coroutine per request, and NextLevel
 * wins when both are set in the same frame. Each transition pauses the game, stops audio, fades
 * out, shows Loading, fades in, loads the scene asynchronously, waits half a second, fades out,
 * and only then lets the scene activate. At start, the general music and a fade-in begin after 0.5
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class SceneController : MonoBehaviour {
	private AsyncOperation async;

	private static bool begin1 = false;
	private static bool begin2 = false;
	private static int level = 0;

	public SceneController(){
	}

	public static void NextLevel () {begin1 = true;}
	public static void LoadLevel (int level) {SceneController.level=level; begin2 = true;}

	private void Start () {
		StartCoroutine (IStartLevel ());
	}
	
	private void Update () {
		if (begin1) {
			begin1=false;
			StartCoroutine(INextLevel());
		} else if (begin2) {
			begin2=false;
			StartCoroutine(ILoadLevel());
		}
	}

	private IEnumerator IStartLevel(){
		yield return new WaitForSeconds(0.5f);
		FadeUI.In ();
		AudioGlobal.Play (AudioGlobal.Clip.General);
	}

	private IEnumerator INextLevel(){
		EllaTia.Game.Paused = true;
		AudioGlobal.Stop ();
		FadeUI.Out ();
		while (!FadeUI.IsDone) {yield return null;}
		Loading.Enable ();
		yield return null;
		FadeUI.In ();
		while (!FadeUI.IsDone) {yield return null;}
		async = Application.LoadLevelAsync(Application.loadedLevel + 1);			
		// Activation is held back so the final fade-out can finish before the new scene replaces
		// this one.
		async.allowSceneActivation = false;
		while (async == null) {yield return null;}
		yield return new WaitForSeconds(0.5f);
		FadeUI.Out();
		while (!FadeUI.IsDone) {yield return null;}
		async.allowSceneActivation = true;
	}

	private IEnumerator ILoadLevel(){
		EllaTia.Game.Paused = true;
		AudioGlobal.Stop ();
		FadeUI.Out ();
		while (!FadeUI.IsDone) {yield return null;}
		Loading.Enable ();
		yield return null;
		FadeUI.In ();
		while (!FadeUI.IsDone) {yield return null;}
		async = Application.LoadLevelAsync(level);			
		async.allowSceneActivation = false;
		while (async == null) {yield return null;}
		yield return new WaitForSeconds(0.5f);
		FadeUI.Out();
		while (!FadeUI.IsDone) {yield return null;}
		async.allowSceneActivation = true;
	}
}
