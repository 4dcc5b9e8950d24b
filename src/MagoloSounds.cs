/*
 * Holds the four clips that MagoloController's sound methods play.
 */
using UnityEngine;

public class MagoloSounds : MonoBehaviour {
    public AudioClip idle;
    public AudioClip walk;
    public AudioClip run;
    public AudioClip jump;
}
