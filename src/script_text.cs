/*
 * Hides this object at start. On the player's first entry it fades in over two seconds, stays
 * fully visible for two seconds, then fades out over two more.
 */
using UnityEngine;

public class script_text : MonoBehaviour {
	private bool shown;

	// Use this for initialization
	void Start () {
		iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 0, "time", 0 ));
	}

	void action()
	{
				iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 1, "time", 2, "oncomplete", "fadeOut" ));


	}

	void fadeOut(){
		// The delay of 2 holds the text visible before the fade begins.
		iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 0, "time", 2, "delay", 2 ,"oncomplete", "disableShown"));
	}

	void disableShown() {
	}

	void OnTriggerEnter (Collider other) {
		if(other.CompareTag("Player") && !shown)
		{
			action();
			shown = true;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
