/*
 * Runs a one-shot cutscene when the player enters this trigger. OnTriggerEnter starts IShow, which
 * pauses the game, freezes the player's physics, hides the HUD and sets lerpForward. Update and
 * LateUpdate read that flag each frame to ease the player and camera toward the reference poses.
 * After onClic sets isPressed, lerpBackward eases both back to the poses saved at the start.
 * Physics is then restored, the game unpaused, Collision1.go set and the collision object
 * destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Collider1 : MonoBehaviour {
	
	public Transform player;
	public Transform camera;
	
	public Transform playerRef;
	public Transform cameraRef;

	public Collider collision;

	public Image aviso;
	public Sprite sprite;

	public Button button;
	
	public bool isEOL;
	public EndLevelController endLevel;
	
	private bool isPressed;
	
	private bool lerpForward;
	private bool lerpBackward;
	
	/// <summary>
	/// False only while IShow runs; it starts true so the sequence counts as finished before it is
	/// ever triggered.
	/// </summary>
	private bool _isDone = true;
	public bool IsDone{get{return _isDone;}set{_isDone = value;}}

	private static bool _isVisible = false;
	public static bool IsVisible{get{return _isVisible;}set{_isVisible = value;}}
	
	private Vector3 backupPlayerPosition;
	private Quaternion backupPlayerRotation;
	
	private Vector3 backupCameraPosition;
	private Quaternion backupCameraRotation;
	
	// Use this for initialization
	void Start () {
		// Replaces any player or camera set in the Inspector, and throws if no object is tagged
		// Player.
		player = GameObject.FindGameObjectWithTag("Player").transform;
		camera = Camera.main.transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(lerpForward){
			// Each frame closes a fraction 4·deltaTime of the remaining gap, about 6.7% at 60 fps,
			// so the pose eases in without ever exactly arriving. Clamp01 keeps a long frame from
			// overshooting.
			player.position = Vector3.Lerp(player.position, playerRef.position, Mathf.Clamp01(4.0f * Time.deltaTime));
			player.rotation = Quaternion.Slerp(player.rotation, playerRef.rotation, Mathf.Clamp01(4.0f * Time.deltaTime));
		}else if(lerpBackward){
			player.position = Vector3.Lerp(player.position, backupPlayerPosition, Mathf.Clamp01(4.0f * Time.deltaTime));
			player.rotation = Quaternion.Slerp(player.rotation, backupPlayerRotation, Mathf.Clamp01(4.0f * Time.deltaTime));
		}
	}
	
	void LateUpdate(){
		// Runs in LateUpdate, after every Update of the frame, so the camera moves after the
		// player.
		if(lerpForward){
			camera.position = Vector3.Lerp(camera.position, cameraRef.position, Mathf.Clamp01(4.0f * Time.deltaTime));
			camera.rotation = Quaternion.Slerp(camera.rotation, cameraRef.rotation, Mathf.Clamp01(4.0f * Time.deltaTime));
		}else if(lerpBackward){
			camera.position = Vector3.Lerp(camera.position, backupCameraPosition, Mathf.Clamp01(4.0f * Time.deltaTime));
			camera.rotation = Quaternion.Slerp(camera.rotation, backupCameraRotation, Mathf.Clamp01(4.0f * Time.deltaTime));
		}
	}
	
	void OnTriggerEnter(Collider other){

		if(EllaTia.Game.Paused)	return;

		if(other.tag == "Player"){
			// Disables this object's own trigger so the sequence cannot start twice.
			collider.enabled = false;
			StartCoroutine(IShow());
		}
	}
	
	IEnumerator IShow(){
		IsDone = false;
		
		EllaTia.Game.Paused = true;

		TouchController.Visible(false);
		
		backupPlayerPosition = player.position;
		backupPlayerRotation = player.rotation;
		
		backupCameraPosition = camera.position;
		backupCameraRotation = camera.rotation;
		
		EllaTia.Game.SetBackupPlayer(player, camera);
		
		Animator animator = player.GetComponent<Animator>();
		if(animator){
			animator.applyRootMotion = false;
		}
		
		player.rigidbody.useGravity = false;
		player.rigidbody.isKinematic = true;
		player.rigidbody.constraints = RigidbodyConstraints.FreezePosition;
		player.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		
		LightInterface.Up();
		
		lerpForward = true;
		
		HUDPuntaje.Hide();
		HUDTareas.Hide();
		HUDBasuras.Hide();
		HUDPanel.Hide();
		
		yield return new WaitForSeconds(3.0f);
		
		button.image.enabled = true;
		button.enabled = true;
		
		float t = 0.0f;
		float dtime = Time.time;
		while(t<1.0f){
			// t runs from 0 to 1 over one second; Color.Lerp clamps the last frame, where t passes
			// 1.
			t = (Time.time - dtime) / 1.0f;
			button.image.color = Color.Lerp(EllaTia.Game.ColorAlphaZero, Color.white, t);
			yield return null;
		}
		
		// Only onClic ends this wait. With isEOL set, onClic never sets isPressed, so the
		// coroutine stays here.
		while(!isPressed){
			yield return null;
		}
		
		lerpForward = false;
		
		t = 0.0f;
		dtime = Time.time;
		while(t<1.0f){
			t = (Time.time - dtime) / 1.0f;
			button.image.color = Color.Lerp(Color.white, EllaTia.Game.ColorAlphaZero, t);
			yield return null;
		}
		
		button.image.enabled = false;
		button.enabled = false;
		
		lerpBackward = true;
		
		yield return new WaitForSeconds(2.0f);
		
		player.rigidbody.isKinematic = false;
		player.rigidbody.useGravity = true;
		player.rigidbody.constraints = RigidbodyConstraints.FreezePosition;
		player.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		
		if(animator){
			animator.applyRootMotion = true;
		}
		
		EllaTia.Game.Paused = false;
		
		// Static flag that Collision1 checks; once it is set, Collision1 stops showing its notice.
		Collision1.go = true;
		
		collision.enabled = false;
		Destroy(collision.gameObject);
		
		lerpBackward = false;

		TouchController.Visible(true);

		// In Nivel0 the HUD returns only after the intro infograph is done; in any other level it
		// stays hidden.
		if(Application.loadedLevelName == EllaTia.Game.Nivel0){
			if(InfogramaIntroCollider.IsDone){
				HUDPuntaje.Show();
				HUDTareas.Show(false);
				HUDBasuras.Show(false);
				HUDPanel.Show();
			}
		}else if(Application.loadedLevelName == EllaTia.Game.Nivel1){
			HUDPuntaje.Show();
			HUDTareas.Show(false);
			HUDBasuras.Show(false);
			HUDPanel.Show();
		}
		
		LightInterface.Down();
	}
	
	/// <summary>
	/// With isEOL the button ends the level instead of resuming the sequence.
	/// </summary>
	public void onClic(){
		EllaTia.Game.Sound2D(EllaTia.Game.SndValidate, 1.0f, 1.0f);
		if(isEOL){
			EllaTia.Game.Paused = false;
			button.enabled = false;
			button.image.enabled = false;
			endLevel.Play();
		}else{
			button.enabled = false;
			isPressed = true;
		}
	}
}
