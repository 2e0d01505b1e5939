/*
 * Animates an object that starts hidden and that other code fades in, drops onto a fixed point and
 * fades out. When the drop tween completes, shakeGround hits the player, plays the blood
 * particles, returns the object to its starting point and shakes the camera.
 */
using UnityEngine;

public class hanger_extra : MonoBehaviour {
	private Vector3 initPos;
	private bool isAttackPlayed = false;

	// Use this for initialization
	void Start () {
		initPos = this.gameObject.transform.position;
		iTween.FadeTo(this.gameObject, 0,0);
	}

	public void disappear(){
		iTween.FadeTo(this.gameObject, 0,0.5f);
	}

	public void attack(){
		iTween.MoveTo(this.gameObject, iTween.Hash("easetype", iTween.EaseType.easeInExpo,"position", new Vector3(-253.2f, -16f, 0), "time", 2f,"delay",1f,"onComplete","shakeGround"));
	}

	void shakeGround(){
		GameObject objPlayer = GameObject.Find("Player");
		// isAttackPlayed limits the player hit to the first completed attack.
		if(objPlayer && !isAttackPlayed){
			objPlayer.GetComponent<PlayerAnimation>().setIsBeingAttacked(true);
			isAttackPlayed = true;
		}

		GameObject blood_particle = GameObject.Find("blood_particle");
		if(blood_particle){
			blood_particle.GetComponent<ParticleSystem>().Play();
		}

		// initPos, captured in Start, is where every attack returns.
		iTween.MoveTo(this.gameObject, iTween.Hash("easetype", iTween.EaseType.easeInExpo,"position", this.initPos, "time", 1f));

		GameObject SmoothCam = GameObject.Find("MainCamera");
		SmoothCam.GetComponent<SmoothCamera2D>().CameraShake(0.3f, 0.3f,0f,1f,0f,false);
	}

	public void appear(){
		iTween.FadeTo(this.gameObject, 1,1);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
