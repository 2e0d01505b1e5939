using UnityEngine;

public class L5CinematicBGM : MonoBehaviour {
	
	public float delayAmt;
	
	// Use this for initialization
	void Start () {
		
		// Plays this object's own AudioSource once, delayAmt seconds after the scene starts.
		GetComponent<AudioSource>().PlayDelayed(delayAmt);	
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
