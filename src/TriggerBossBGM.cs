/*
 * When the player enters this trigger, the main camera's music switches to the boss track. The
 * collider is then made solid and the object is moved to (-100,-100,-100).
 */
using UnityEngine;

public class TriggerBossBGM : MonoBehaviour {


	void Start () {
		
	}
	

	void Update () {

	}

	void OnTriggerEnter(Collider other){
		if(other.CompareTag ("Player")){
			GameObject Main_Camera = GameObject.Find("MainCamera");
			Main_Camera.GetComponent<MainCamAudioSrc>().ChangeToBossMusic();
			this.gameObject.collider.isTrigger = false;
			this.gameObject.transform.position = new Vector3(-100,-100,-100);
		}
	}


}
