/*
 * Exposes one-shot iTween calls that other code invokes to fade this object in over 0.5 s, slide
 * it to a fixed point, or fade it out either gradually or at once.
 */
using UnityEngine;

public class crystal_Cinematic : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setAppear(){
		iTween.FadeTo(transform.gameObject, 1,0.5f);
	}

	public void setAttack(){
		iTween.MoveTo(transform.gameObject, iTween.Hash("position", new Vector3(-253.2f, -16f, 0), "time", 1f,"delay",0.2f));
	}

	public void setDisappear(){
		iTween.FadeTo(transform.gameObject, 0,0.5f);
	}

	public void setDisappearImmediately(){
		iTween.FadeTo(transform.gameObject, 0,0);
	}
}
