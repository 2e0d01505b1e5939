/*
 * Shows an intro card and then loads the next level. On the first frame this object's alpha fades
 * up over FadeDuration, holds for DisplayDuration, then fades back down. Each step's iTween
 * oncomplete starts the next step. After the last fade, the next Update asks LoadManager to load
 * LoadLevelName.
 */
using UnityEngine;

public class IntroScreen : MonoBehaviour
{
	public string LoadLevelName = string.Empty;
	public float FadeDuration;
	public float DisplayDuration;
	
	bool bStartFade;
	bool bLoadScreen;
	float timer;
	
	// Use this for initialization
	void Start ()
	{
		bStartFade = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(bStartFade)
		{
			FadeIn();
			bStartFade = false;
		}
		
		if(bLoadScreen)
		{
			LoadManager.Load(LoadLevelName);
			bLoadScreen = false;
		}
		
	}
	
	void FadeIn()
	{
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 1.0f, 
											"time", FadeDuration,
											"oncomplete", "FadeOut"));
	}
	
	void FadeOut()
	{
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0.0f, 
											"delay", DisplayDuration,
											"time", FadeDuration,
											"oncomplete", "FadeInChapterDisplay"));
	}
	
	void FadeInChapterDisplay()
	{
		// This only raises a flag, so the load runs from Update on the following frame rather than
		// inside the tween callback.
		bLoadScreen = true;
	}

}
