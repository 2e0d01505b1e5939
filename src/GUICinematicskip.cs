/*
 * Once getInput is set, pulses this object's alpha and waits for Enter. On release it fades the
 * FadeScreen object to opaque, fades the music sources out over skipDuration, and then loads
 * skipLevel.
 */
using UnityEngine;
using System.Collections;

public class GUICinematicskip : MonoBehaviour {

	public float fadeDuration = 1.0f;
	public float skipDuration = 1.0f;
	public string skipLevel = string.Empty;
	
	public bool getInput = false;
	
	private bool activated = false;
	private bool started = false;
	
	private float TRANSPARENT = 0.0f;
	private float OPAQUE = 1.0f;

	// Use this for initialization
	void Start () {
		// A time of 0 hides the object at once, so nothing shows until getInput is raised.
		iTween.FadeTo(this.gameObject, iTween.Hash("alpha",TRANSPARENT, "time",0f));
	}
	
	// Update is called once per frame
	void Update () {
	if(getInput == true)
	{
		if(activated == false)
		{
			activated = true;
			FadeAppear();
		}
		
		if(Input.GetKeyUp(KeyCode.Return)) // Enter
		{
			// Cleared at once so Enter is acted on a single time, even if FadeSkip never reaches
			// the level load.
			getInput = false;
			
			StartCoroutine("FadeSkip");
		}
	}
	}
	
	void FadeAppear()
	{
		// FadeAppear and FadeDisappear each name the other as oncomplete, so the alpha keeps
		// pulsing between clear and opaque.
		iTween.FadeTo(this.gameObject, iTween.Hash("alpha",OPAQUE, "time",fadeDuration, "oncomplete","FadeDisappear"));
	}
	
	void FadeDisappear()
	{
		iTween.FadeTo(this.gameObject, iTween.Hash("alpha",TRANSPARENT, "time",fadeDuration, "oncomplete","FadeAppear"));
	}
	
	IEnumerator FadeSkip()
	{
		GameObject fadeScreen = GameObject.Find("FadeScreen");
		
		// Without a FadeScreen object the coroutine ends here and no level is loaded.
		if(fadeScreen != null)
		{
			iTween.FadeTo(fadeScreen, 1.0f, skipDuration);

			GameObject globalBgmPlayer = GameObject.Find("GlobalBgmPlayer");
			if(globalBgmPlayer != null &&
				globalBgmPlayer.GetComponent<GlobalBgmPlayer>() != null)
			{
				globalBgmPlayer.GetComponent<GlobalBgmPlayer>().FadeoutSourceMain(skipDuration);
				globalBgmPlayer.GetComponent<GlobalBgmPlayer>().FadeoutSourceSecond(skipDuration);
				globalBgmPlayer.GetComponent<GlobalBgmPlayer>().FadeOutSourceEnd(skipDuration);
			}
			
			if(GameObject.Find("CinematicBGMForced"))
			{
				GameObject BGM = GameObject.Find("CinematicBGMForced");
				iTween.AudioTo(BGM, 0f, 1f, skipDuration);
			}
				
			yield return new WaitForSeconds(skipDuration);
			
			SkipLevel ();
		}
	}
	
	void SkipLevel()
	{
		Application.LoadLevel(skipLevel);
	}
}
