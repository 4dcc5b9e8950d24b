/*
 * Stages the matinee scene when enabled after Start; Start disables it and sets isBegin, so the
 * initial OnEnable does nothing. On enable it moves the camera to cameraRef, then after two
 * seconds activates the players and others. It fades in, starts the Matinee1 music and enables
 * whichever matinee controller sits on this GameObject.
 */
using System.Collections;
using UnityEngine;
using EllaTia;

public class MatineeSetting : MonoBehaviour {
    public Transform camera;
    public Transform cameraRef;
    public Transform[] players;
    public Transform[] others;

    private bool isBegin;

    private void Start() {
        this.isBegin = true;
        this.enabled = false;
    }

    private void Update() {

    }

    private void OnEnable() {
        if (!this.isBegin) return;
        this.camera.CopyFrom(this.cameraRef);
        StartCoroutine(this.IStart());
    }

    private IEnumerator IStart() {
        yield return new WaitForSeconds(2);
        for (int i = 0; i < this.players.Length; i++) {
            this.players[i].gameObject.SetActive(true);
        }
        for (int i = 0; i < this.others.Length; i++) {
            this.others[i].gameObject.SetActive(true);
        }
        FadeUI.In();
		AudioGlobal.Play(AudioGlobal.Clip.Matinee1);
        // Each controller is checked on its own; if both are attached, both cutscenes start at
        // once.
        if (GetComponent<MatineeController>()) {
            GetComponent<MatineeController>().enabled = true;
        }
        if (GetComponent<Matinee2Controller>()) {
            GetComponent<Matinee2Controller>().enabled = true;
        }
    }
}
