using UnityEngine;

public class cross : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Alpha cycles between 0.4 and 1, one second each way; fadeIn and fadeOut call each other, so
	/// the loop never stops on its own.
	/// </summary>
	public void startFadeInOut(){
		iTween.FadeTo(transform.gameObject, iTween.Hash("alpha",0.4f,"time",1f,"onComplete","fadeIn"));
	}

	void fadeIn(){
		iTween.FadeTo(transform.gameObject, iTween.Hash("alpha",1f,"time",1f,"onComplete","fadeOut"));
	}

	void fadeOut(){
		iTween.FadeTo(transform.gameObject, iTween.Hash("alpha",0.4f,"time",1f,"onComplete","fadeIn"));
	}

	// Update is called once per frame
	void Update () {
	
	}
}
