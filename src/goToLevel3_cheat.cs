using UnityEngine;
using System.Collections;

public class goToLevel3_cheat : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Loads the next scene 8 s later, chosen by the current scene name; other scenes stay loaded.
	/// </summary>
	public IEnumerator nextLevel() {
		yield return new WaitForSeconds(8);
		//Loading new scene
		if(Application.loadedLevelName == "Alpha_Level2"){
			Application.LoadLevel("Alpha_Level3");
		}

		if(Application.loadedLevelName == "Alpha_Level3"){
			Application.LoadLevel("Alpha_Level5");
		}

		if(Application.loadedLevelName == "Alpha_Level9"){
			Application.LoadLevel("Alpha_Level12");
		}
	}

	/// <summary>
	/// Any collider entering starts a timer, and each entry starts another one.
	/// </summary>
	void OnTriggerEnter(Collider other){
		StartCoroutine (nextLevel ());
	}
}
