/*
 * On the player's entry, the parent's ProgressDisplay shows the chapter, the HealthBar found in
 * Start is shown if it exists, and this trigger destroys itself so it fires once.
 */
using UnityEngine;

public class UITrigger : MonoBehaviour {


	private GameObject HealthBar;




	// Use this for initialization
	void Start () {
		this.HealthBar = GameObject.Find("HealthBar");

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	


	void OnTriggerEnter(Collider other){

		if (other.CompareTag("Player")) {
						// Requires a parent that has a ProgressDisplay component.
						this.transform.parent.gameObject.GetComponent<ProgressDisplay>().DisplayChapter();
						if(this.HealthBar){
							HealthBar.GetComponent<HealthBar>().ShowHealthBar();}
						if(this.gameObject){
						Destroy(this.gameObject);}

				}


	}
}
