/*
 * Per-scene driver for a persistent background-music player. On start it finds the GlobalBgmPlayer
 * object, or creates it from Resources, and hands it this scene's clips and end-cue interval. It
 * then cuts any music still playing, waits startDelay seconds and optionally starts the main
 * track. After that, the public flags act as one-shot commands that Update forwards to the player.
 */
using UnityEngine;
using System.Collections;

public class BgmHandler : MonoBehaviour {

	public AudioClip bgmMain;
	public AudioClip bgmSecond;
	public AudioClip bgmEnd;
	public float startDelay = 0f;
	public bool playStart = false;
	public bool playMain = false;
	public bool playSecond = false;
	public bool playEnd = false;
	public bool playEndOnCue = false;
	public bool stopMain = false;
	public bool stopSecond = false;
	
	private GameObject globalBgmPlayer;
	private GlobalBgmPlayer globalBgmPlayerScript;
	
	public float fadeOutDuration = 1f;
	public float bgmEndTimeInterval = 2f;
	
	IEnumerator Start () {
		
		globalBgmPlayer = GameObject.Find("GlobalBgmPlayer");
		if( globalBgmPlayer == null ) {
			GameObject bgmPlayer = Resources.Load("GlobalBgmPlayer") as GameObject;
			if( bgmPlayer != null) {
				globalBgmPlayer = Instantiate(bgmPlayer, Vector3.zero, Quaternion.identity) as GameObject;
				globalBgmPlayer.name = "GlobalBgmPlayer";
			}
		}
		
		if( globalBgmPlayer != null && globalBgmPlayer.GetComponent<GlobalBgmPlayer>() != null ) {
			globalBgmPlayerScript = globalBgmPlayer.GetComponent<GlobalBgmPlayer>();
		}
		
		if( globalBgmPlayerScript != null ) {
			// Overwriting the clips each time lets the player, which survives scene loads, take on
			// the music of whichever scene started last.
			globalBgmPlayerScript.bgmMain = bgmMain;
			globalBgmPlayerScript.bgmSecond = bgmSecond;
			globalBgmPlayerScript.bgmEnd = bgmEnd;
			globalBgmPlayerScript.bgmEndTimeInterval = bgmEndTimeInterval;
			globalBgmPlayerScript.SetLoop(true);
		}
		
		// A zero duration cuts the previous scene's tracks at once. The null checks matter because
		// a player just created here has not run its own Start yet, so its sources are still
		// unassigned.
		if( globalBgmPlayerScript != null ) {
			if ((globalBgmPlayerScript.SourceMain != null) && (globalBgmPlayerScript.SourceMain.isPlaying)) {
				globalBgmPlayerScript.FadeoutSourceMain(0);
			}
			
			if ((globalBgmPlayerScript.SourceSecond != null) && (globalBgmPlayerScript.SourceSecond.isPlaying)) {
				globalBgmPlayerScript.FadeoutSourceSecond(0);
			}
		}
		
		yield return new WaitForSeconds(startDelay);
		
		// ResetEnd clears a pending end cue and its timer so it cannot fire into the new scene.
		if( globalBgmPlayerScript != null && globalBgmPlayerScript.SourceEnd != null && globalBgmPlayerScript.SourceEnd.isPlaying ) {
			globalBgmPlayerScript.FadeOutSourceEnd(0f);
			globalBgmPlayerScript.ResetEnd();
		}
		
		if( playStart ) {
			playStart = false;
			if( globalBgmPlayerScript != null ) {
				globalBgmPlayerScript.PlayBgmMain();
			}
		}
	}
	
	/// <summary>
	/// Each flag clears itself when handled. The else-if chain handles one flag per frame in this
	/// order, so another flag set in the same frame waits for a later frame.
	/// </summary>
	void Update () {
		if( playMain ) {
			playMain = false;
			if( globalBgmPlayerScript != null ) {
				globalBgmPlayerScript.PlayBgmMain();
			}
		}
		else if( playSecond ) {
			playSecond = false;
			if( globalBgmPlayerScript != null ) {
				globalBgmPlayerScript.PlayBgmSecond();
			}
		}
		else if( playEnd ) {
			playEnd = false;
			if( globalBgmPlayerScript != null ) {
				globalBgmPlayerScript.PlaySourceEnd();
			}
		}
		else if( playEndOnCue ) {
			// With an end clip, the player waits for its interval timer before fading out and
			// starting the end track; without one, the music just fades out.
			playEndOnCue = false;
			if( globalBgmPlayerScript != null ) {
				if( globalBgmPlayerScript.bgmEnd != null ) {
					globalBgmPlayerScript.playEndOnCue = true;
					globalBgmPlayerScript.FadeOutDuration = fadeOutDuration;
				}
				else {
					globalBgmPlayerScript.FadeoutSourceMain(fadeOutDuration);
					globalBgmPlayerScript.FadeoutSourceSecond(fadeOutDuration);
				}
			}
		}
		else if( stopMain ) {
			stopMain = false;
			if( globalBgmPlayerScript != null ) {
				globalBgmPlayerScript.FadeoutSourceMain(fadeOutDuration);
			}
		}
		else if( stopSecond ) {
			stopSecond = false;
			if( globalBgmPlayerScript != null ) {
				globalBgmPlayerScript.FadeoutSourceSecond(fadeOutDuration);
			}
		}
	}
}
