/*
 * Keeps its object across level loads and plays its AudioSource after startdelay. After
 * fadeOutDelay, counted from Start, it tweens that source to volume and pitch 1 over one second;
 * volume is never assigned, so it is 0.
 */
using UnityEngine;
using System.Collections;

public class GlobalOpening : MonoBehaviour {

	public float fadeOutDelay = 10;
	float fadeOutDuration = 1;
	float pitch = 1;
	public float startdelay;
	
	AudioSource audioSrc;
	float volume;
	
	// Use this for initialization
	void Start () {
	
		DontDestroyOnLoad(gameObject);
		
		audioSrc = GetComponent<AudioSource>();

		iTween.AudioTo(gameObject, iTween.Hash("audiosource", gameObject.GetComponent<AudioSource>(),
												"volume", volume,
												"pitch", pitch,
												"time", fadeOutDuration,
												"delay", fadeOutDelay));

		StartCoroutine("PlayLogoBgm");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator PlayLogoBgm()
	{
		yield return new WaitForSeconds(startdelay);

		if(audioSrc != null)
		{
			audioSrc.Play();
		}
	}
}
