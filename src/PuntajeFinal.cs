/*
 * Plays the final score screen. Play sets a static request that Update turns into IStart. IStart
 * fades fondo and the digit images in over about one second, counts up from 0 to Game.Score while
 * SndPuntaje plays, then waits for release and a fresh C or touch before setting IsDone.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PuntajeFinal : MonoBehaviour {
	public Image fondo;
	public Image[] numeros;
	public Sprite[] digitos;

	private static bool _isDone = false;
	private static bool _play;

	public static bool IsDone{ get{ return _isDone;} 
		set{_isDone=value;}}

	private void Start () {
		IsDone = false;
	}
	
	private void Update () {
		if(_play){_play=false;
		StartCoroutine(IStart());}
	}

	public static void Play(){_play=true;}

	private IEnumerator IStart() {
		IsDone = false;
		fondo.enabled = true;
		for(int i=0;i<numeros.Length;i++){
			numeros[i].enabled=true;
		}
		float t =0.0f;
		float dtime = Time.time;
		while (t<1.0f) {
			fondo.color = Color.Lerp (EllaTia.Game.ColorAlphaZero, Color.white, t);
			for(int i=0;i<numeros.Length;i++){
				numeros[i].color = Color.Lerp (EllaTia.Game.ColorAlphaZero, Color.white, t);
				t=Time.time-dtime;
			}
			yield return null;
		}		
		int score = EllaTia.Game.Score;
		float acum = 0;
		t =0.0f;
		dtime = Time.time;
		float length = EllaTia.Game.Sound2D(EllaTia.Game.SndPuntaje,1.5f,1.0f);
		while (t<length) {
			// Mathf.Lerp clamps t to 1, so the count reaches the full score after one second and
			// holds there for the rest of the sound.
			acum = Mathf.Lerp (0, score, t);
			// The score is padded to six digits, so 1234 becomes 001234. Each character picks its
			// sprite from digitos, which means numeros needs six entries and digitos ten.
			string s = ((int)acum).ToString("000000");
			for(int i=0;i<s.Length;i++){
				numeros[i].sprite=digitos[int.Parse(s[i].ToString())];
			}
			t=Time.time-dtime;
			yield return null;
		}
		EllaTia.Game.Sound2D(EllaTia.Game.SndValidate,1.5f,1.0f);
		yield return null;
		yield return new WaitForSeconds(1.0f);
		while (Input.touchCount>0) {yield return null;}
		yield return new WaitForSeconds(1.0f);
		while(!Input.GetKey(KeyCode.C) && Input.touchCount==0){yield return null;}
		IsDone = true;
	}
}
