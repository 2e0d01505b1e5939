/*
 * When a Player-tagged collider enters, switches that player into cinematic mode, turns on
 * PlayerFocus animation and starts a continuous walk. It then destroys this object so the trigger
 * works once. Any Player-tagged collider destroys it, even one without PlayerProperties.
 */
using UnityEngine;

public class Level8Animation : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player")){
			if(other.GetComponent<PlayerProperties>() != null){
				other.GetComponent<PlayerProperties>().CinematicMode = true;
				
				GameObject PlayerFocus = GameObject.Find ("PlayerFocus");
				if(PlayerFocus){
					if(PlayerFocus.GetComponent<PlayerFocus>() != null){
						PlayerFocus.GetComponent<PlayerFocus>().Animate = true;
					}
				}
				
				other.GetComponent<PlayerAnimation>().StartAnimateWalkContinous(true);
			}
			
			if(gameObject){
				Destroy (gameObject);
			}
		}
	}
}
