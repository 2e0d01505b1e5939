/*
 * Persistent background-music player with three audio sources. Two looping sources take turns, so
 * a new track can start while the old one fades, and a third, non-looping source plays an end
 * track. BgmHandler feeds it clips and calls its play and fade methods. Fades use iTween to bring
 * a source's volume to zero and then call a completion method that stops the source. While music
 * plays, a timer cycles from zero to bgmEndTimeInterval, and a pending end cue fires when the
 * timer reaches that interval.
 */
using UnityEngine;

public class GlobalBgmPlayer : MonoBehaviour {

	[HideInInspector]
	public AudioClip bgmMain;
	[HideInInspector]
	public AudioClip bgmSecond;
	[HideInInspector]
	public AudioClip bgmEnd;
	[HideInInspector]
	public bool playEndOnCue = false;
	
	/// <summary>
	/// The fade and completion methods use these directly and expect Start to have assigned them.
	/// </summary>
	private AudioSource sourceMain;
	private AudioSource sourceSecond;
	private AudioSource sourceEnd;
	
	private GameObject globalSettings;
	
	private float timer = 0f;
	
	private bool isPlay = false;
	
	private float fadeOutDuration=0;
	
	[HideInInspector]
	public float bgmEndTimeInterval = 2.0f;
	
	private float volume = 1.0f;
	
	public float FadeOutDuration {
		get {
			return fadeOutDuration;
		}
		set {
			fadeOutDuration = value;
		}
	}
	
	public AudioSource SourceMain {
		get {
			return sourceMain;
		}
	}
	
	public AudioSource SourceSecond {
		get {
			return sourceSecond;
		}
	}
	
	public AudioSource SourceEnd {
		get {
			return sourceEnd;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Keeps the object and its sources across scene loads, which is why BgmHandler looks it up
		// by name before creating another.
		DontDestroyOnLoad(gameObject);
		
		sourceMain = GetComponent<AudioSource>();
		sourceSecond = gameObject.AddComponent<AudioSource>();
		if (sourceSecond != null) {
			sourceSecond.playOnAwake = false;
		}
		sourceEnd = gameObject.AddComponent<AudioSource>();
		if (sourceEnd != null) {
			sourceEnd.playOnAwake = false;
		}
		
		globalSettings = GameObject.Find("GlobalSettings");
		if (globalSettings != null && globalSettings.GetComponent<GlobalVar>() != null) {
			volume = globalSettings.GetComponent<GlobalVar>().BGMVolume;
		}
		
		if( sourceMain != null ) {
			sourceMain.loop = true;
		}
		if( sourceSecond != null ) {
			sourceSecond.loop = true;
		}
		
		if( sourceEnd != null ) {
			sourceEnd.loop = false;
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
		// Only a change of the setting is applied, so a running fade-out is not overridden.
		if (globalSettings != null && globalSettings.GetComponent<GlobalVar>() != null && volume != globalSettings.GetComponent<GlobalVar>().BGMVolume) {
			volume = globalSettings.GetComponent<GlobalVar>().BGMVolume;
			if (sourceMain != null) {
				sourceMain.volume = volume;
			}
			if (sourceSecond != null) {
				sourceSecond.volume = volume;
			}
		}
		// Example with interval 2: a cue set while the timer reads 1.2 fires about 0.8 seconds
		// later. The cue check comes before the reset below, so the frame that crosses the
		// interval still fires the cue.
		if( isPlay ) {
			timer += Time.deltaTime;
		}
		
		if( playEndOnCue ) {
			if( timer >= bgmEndTimeInterval ) {
				playEndOnCue = false;
				FadeoutSourceMain(fadeOutDuration);
				FadeoutSourceSecond(fadeOutDuration);
				PlaySourceEnd();
			}
		}
		
		if (timer > bgmEndTimeInterval) {
			timer = 0;
		}
	}
	
	/// <summary>
	/// iTween calls the named oncomplete method on this object when the fade ends. The fade leaves
	/// the source at volume zero, which is why every play method reassigns the volume.
	/// </summary>
	public void FadeoutSourceMain(float fadeOutDuration=0f) {
		if( sourceMain.isPlaying ) {
			iTween.AudioTo(gameObject, iTween.Hash("audiosource", sourceMain, "volume", 0f, "time", fadeOutDuration, "oncomplete", "OnFadeoutSourceMainComplete"));
		}
	}
	
	public void FadeoutSourceSecond(float fadeOutDuration=0f) {
		if( sourceSecond.isPlaying ) {
			iTween.AudioTo(gameObject, iTween.Hash("audiosource", sourceSecond, "volume", 0f, "time", fadeOutDuration, "oncomplete", "OnFadeoutSourceSecondComplete"));
		}
	}
	
	public void FadeOutSourceEnd(float fadeOutDuration=0f) {
		if( sourceEnd.isPlaying ) {
			iTween.AudioTo(gameObject, iTween.Hash("audiosource", sourceEnd, "volume", 0f, "time", fadeOutDuration, "oncomplete", "OnFadeoutSourceEndComplete"));
		}
	}
	
	public void PlayBgmMain() {
		if( bgmMain != null && sourceMain != null ) {
			// A source still playing, for example one in mid fade-out, is left alone and the clip
			// goes to the other source; if both are busy, nothing happens. Restarting the timer
			// lines the end-cue interval up with the new track.
			if( !sourceMain.isPlaying ) {
				sourceMain.clip = bgmMain;
				sourceMain.volume = volume;
				sourceMain.Play();
				isPlay = true;
				timer = 0;
			
			}
			else if( sourceSecond != null && !sourceSecond.isPlaying ) {
				sourceSecond.clip = bgmMain;
				sourceSecond.volume = volume;
				sourceSecond.Play();
				isPlay = true;
				timer = 0;
			}
		}
	}
	
	public void PlayBgmSecond () {
		if( bgmSecond != null && sourceMain != null ) {
			if( !sourceMain.isPlaying ) {
				sourceMain.clip = bgmSecond;
				sourceMain.volume = volume;
				sourceMain.Play();
				isPlay = true;
				timer = 0;
			
			}
			else if( sourceSecond != null && !sourceSecond.isPlaying ) {
				sourceSecond.clip = bgmSecond;
				sourceSecond.volume = volume;
				sourceSecond.Play();
				isPlay = true;
				timer = 0;
			}
		}
	}
	
	public void PlayBgmSecondDelayed () {
		// Main looping is switched off here, and the clip starts after three seconds on whichever
		// source is idle.
		sourceMain.loop = false;
		if( bgmSecond != null && sourceMain != null ) {
			if( !sourceMain.isPlaying ) {
				sourceMain.clip = bgmSecond;
				sourceMain.volume = volume;
				sourceMain.PlayDelayed(3);
				isPlay = true;
				timer = 0;
			
			}
			else if( sourceSecond != null && !sourceSecond.isPlaying ) {
				sourceSecond.clip = bgmSecond;
				sourceSecond.volume = volume;
				sourceSecond.PlayDelayed(3);
				isPlay = true;
				timer = 0;
			}
		}
	}
	
	public void PlaySourceEnd () {
		if( sourceEnd != null && bgmEnd != null ) {
			// The clip is assigned even when the end source is busy, but an end track already
			// playing is not restarted.
			sourceEnd.clip = bgmEnd;
			if( !sourceEnd.isPlaying ) {
				sourceEnd.volume = volume;
				sourceEnd.Play();
			}
		}
	}
	
	void OnFadeoutSourceMainComplete () {
		sourceMain.Stop();
		// isPlay, and with it the cue timer, stops only once neither looping source is playing.
		if( sourceSecond != null && !sourceSecond.isPlaying ) {
			isPlay = false;
		}
	}
	
	void OnFadeoutSourceSecondComplete () {
		sourceSecond.Stop();
		if( sourceMain != null && !sourceMain.isPlaying ) {
			isPlay = false;
		}
	}
	
	void OnFadeoutSourceEndComplete () {
		sourceEnd.Stop();
	}
	
	/// <summary>
	/// Only the looping sources change. While a GlobalVar is found and newVolume differs from its
	/// BGMVolume, the next Update puts the setting back.
	/// </summary>
	public void SetBgmVolume (float newVolume) {
		volume = newVolume;
		if( sourceMain != null ) {
			sourceMain.volume = volume;
		}
		if( sourceSecond != null ) {
			sourceSecond.volume = volume;
		}
	}
	
	public void SetLoop(bool loop=true) {
		if( sourceMain != null ) {
			sourceMain.loop = loop;
		}
		if( sourceSecond != null ) {
			sourceSecond.loop = loop;
		}
		}
	
	public void ResetEnd () {
		playEndOnCue = false;
		timer = 0;
	}
}
