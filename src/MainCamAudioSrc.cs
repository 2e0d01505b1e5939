/*
 * Switches this object's AudioSource to bossMusic and starts it. Start must run before
 * ChangeToBossMusic.
 */
using UnityEngine;

public class MainCamAudioSrc : MonoBehaviour {

	public AudioClip bossMusic;

	private AudioSource source;

	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource>();
	}

	public void ChangeToBossMusic () {
		source.clip = bossMusic;
		source.Play();
	}
}
