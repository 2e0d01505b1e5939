/*
 * Makes the camera trail a target, by default the PlayerFocus object, with separately smoothed x
 * and y movement. It can also shake the camera, optionally holding the player in cinematic mode
 * until the shake ends. Update records the target position and LateUpdate moves toward it, so the
 * camera uses where the target ended up after every other script's Update.
 */
using UnityEngine;

public class SmoothCamera2D : MonoBehaviour {
	
	public Transform cameraTarget;
	public GameObject player;
	public float smoothTime = 0.1f;
	public float turnSmoothTime = 1.0f;
	public float lerpTime = 0.5f;
	public float lerpMaxSpeed = 0.1f;
	public float cameraHeight = 2.5f;
	public float ySpeedup = 2.0f;
	public bool cameraFollowHeight = false;
	public bool cameraFollowX = true;
	public bool cameraFollowY = true;
	
	/// <summary>
	/// SmoothDamp keeps each axis's current speed here between frames; that carried speed is what
	/// makes the motion ease in and out.
	/// </summary>
	private Vector2 velocity;
	private Vector3 newPosition;
	
	private bool isInCinematic;
	
	// Use this for initialization
	void Start () {
		newPosition = transform.position;
		if (player == null)
			player = GameObject.Find("Player");
		if (cameraTarget == null) {
			GameObject target = GameObject.Find("PlayerFocus");
			if (target != null) {
				cameraTarget = target.transform;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if( cameraTarget != null ) {
			newPosition = cameraTarget.position;
		}
	}
	
	void LateUpdate () {
		FollowTarget();
    }
	
	public void FollowTarget () {
		if( cameraFollowX ) {
			float newPositionX = Mathf.SmoothDamp(transform.position.x, newPosition.x, ref velocity.x, smoothTime);
			transform.position = new Vector3(newPositionX, transform.position.y, transform.position.z);
		}
		
		if( cameraFollowY ) {
			// The y axis uses smoothTime times ySpeedup, so with the defaults of 0.1 and 2 it
			// takes about 0.2 seconds to catch up, against 0.1 for x.
			float newPositionY = Mathf.SmoothDamp(transform.position.y, newPosition.y, ref velocity.y, smoothTime*ySpeedup);
			transform.position = new Vector3(transform.position.x, newPositionY, transform.position.z);
		}
		
		// With y following off, cameraFollowHeight pins the camera at cameraHeight; z is never
		// changed.
		if( !cameraFollowY && cameraFollowHeight) {
			camera.transform.position = new Vector3(camera.transform.position.x, cameraHeight, camera.transform.position.z);
		}
	}
	
	public void CameraShake(float x, float y, float z, float duration, float delay, bool enableMovement=true) {
		if( !enableMovement ) {
			Vector3 shake = new Vector3(x, y, z);
			iTween.ShakePosition(gameObject, iTween.Hash("amount", shake, "time", duration, "delay", delay));
		}
		else {
			GameObject thePlayer = GameObject.Find("Player");
			// Only a shake that itself turned cinematic mode on gets the unrestrictMovement
			// callback, so a shake during an existing cinematic does not hand control back early.
			if (!player.GetComponent<PlayerProperties>().CinematicMode) {
				player.GetComponent<PlayerProperties>().CinematicMode = true;
				thePlayer.GetComponent<PlayerAnimation>().ResetPlayerAnimation();
				thePlayer.GetComponent<PlayerAnimation>().AnimMainState.SetAnimation("Idle", true);
				Vector3 shake = new Vector3(x, y, z);
				iTween.ShakePosition(gameObject, iTween.Hash("amount", shake, "time", duration, "delay", delay, "oncomplete", "unrestrictMovement"));
			}
			else {
				Vector3 shake = new Vector3(x, y, z);
				iTween.ShakePosition(gameObject, iTween.Hash("amount", shake, "time", duration, "delay", delay));
			}
		}
	}
	
	/// <summary>
	/// Called by iTween when a shake ends. If horizontal input is held, it switches the player
	/// straight to Walk so the animation matches the movement.
	/// </summary>
	void unrestrictMovement () {
		if( !isInCinematic ) {
			GameObject thePlayer = GameObject.Find("Player");
			if( player.GetComponent<PlayerProperties>() != null ) {
				player.GetComponent<PlayerProperties>().CinematicMode = false;
			}
			
			float dir = Input.GetAxis("Horizontal");
			if( Mathf.Abs( dir ) > 0 ) {
				if( player.GetComponent<PlayerAnimation>() != null ) {
					player.GetComponent<PlayerAnimation>().AnimMainState.SetAnimation("Walk", true);
				}
			}
		}
	}
}
