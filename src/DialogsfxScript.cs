/*
 * Plays a click sound on the main camera's AudioSource whenever this object's dialog reports a
 * click, using a Resources clip if none is assigned.
 */
using UnityEngine;

public class DialogsfxScript : MonoBehaviour {
	
	public AudioClip clickClip;
	
	private GUIDialogHandler dialog;
	private AudioSource audioSrc;
	
	// Use this for initialization
	void Start () {
		dialog = GetComponent<GUIDialogHandler>();
		
		GameObject mainCam = GameObject.Find("MainCamera");
		if( mainCam != null ) {
			audioSrc = mainCam.GetComponent<AudioSource>();
		}
		
		if( clickClip == null ) {
			clickClip = Resources.Load("MenuSFX/Menu_Click02") as AudioClip;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if( dialog != null && dialog.Click ) {
			// Clearing the flag consumes the click so it sounds once; the clip replaces whatever
			// the camera source held.
			dialog.Click = false;
			if( audioSrc != null && clickClip != null ) {
				audioSrc.clip = clickClip;
				audioSrc.Play();
			}
		}
	}
}
