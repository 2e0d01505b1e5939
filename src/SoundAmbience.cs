/*
 * Moves two ambience objects along with the main camera depending on its x position, and sets all
 * child AudioSources to VolumeCtrl once at start.
 */
using UnityEngine;

public class SoundAmbience : MonoBehaviour {

	public float VolumeCtrl;
	
	private GameObject CaveAmb_GO, WaterAmb_GO, MainCam;
	private AudioSource[] Amb_AudioSrc;
	private float CamXPos, CamYPos;
	private bool PlayCaveAmb, PlayWaterAmb;
	
	// Use this for initialization
	void Start () {
		MainCam = GameObject.Find("MainCamera");
		CaveAmb_GO = GameObject.Find("CaveAmbience");
		WaterAmb_GO = GameObject.Find("WaterAmbience");
		// This also picks up an AudioSource on this object itself; later changes to VolumeCtrl are
		// not applied, because SetVolume runs only here.
		Amb_AudioSrc = gameObject.GetComponentsInChildren<AudioSource>();
		
		SetVolume ();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Left of -55 the cave ambience follows the camera; between -55 and -25 the water ambience
		// sits at a fixed point; right of -25 it follows the camera. At exactly -55 or -25 nothing
		// moves.
		if(MainCam.transform.position.x < -55) {
			FollowCamera(CaveAmb_GO);
		}
		
		if(MainCam.transform.position.x > -55) {
			if(MainCam.transform.position.x < -25) { PlaceWaterAudioSrc(); }
		}
		
		if(MainCam.transform.position.x > -25) {
			FollowCamera(WaterAmb_GO);
		}
		
		
	}
	
	void SetVolume(){
		foreach(AudioSource AS in Amb_AudioSrc) {
			AS.volume = VolumeCtrl;
		}
	}
	
	void FollowCamera (GameObject GO) {
		CamXPos = MainCam.transform.position.x;
		CamYPos = MainCam.transform.position.y;
		GO.transform.position = new Vector3(CamXPos, CamYPos, 0);
	}
	
	void PlaceWaterAudioSrc() {
		WaterAmb_GO.transform.position = new Vector3(-25, -8, 0);
	}
}
