/*
 * Plays the main menu intro and outro and fades the camera's music. Start hides the buttons and
 * runs the intro tweens, and Update reveals the buttons after IntroDuration. After OutroAnimation,
 * Update waits OutroDuration before LoadIntro copies the slider volumes into the persistent
 * GlobalVar and loads the stored level. The two fade flags step the music volume each frame
 * between 0.05 and MaxVolume.
 */
using UnityEngine;

public class MenuIntro : MonoBehaviour {
	GameObject CircleBig;
	GameObject CircleSmall;
	GameObject WordIris;
	GameObject Vignette;
	GameObject BG;
	GameObject MainCam;
	GameObject buttons;
	
	public 	float	IntroDuration = 2f;
	float	IntroTimer;
	bool	TimerSwitch = true;
	float OutroTimer;
	public 	float	OutroDuration = 5f;
	
	Vector3 IrisPos;
	Vector3 scale;
    GameObject GlobalObject;
	GameObject LastSFXVolume;
	GameObject LastBGMVolume;
	
	float MenuMusicVol;
	public 	float MusicFadeSpeed;
	
	public 	float MaxVolume = 0.5f;
	
	/// <summary>
	/// OutroAnimation sets this and LoadIntro reads it, so it is empty unless the outro has been
	/// started.
	/// </summary>
	string StartLevelName = string.Empty;
	
	bool	bOutroStart;
	bool	bFadeInMusic;
	bool	bFadeOutMusic;
	
	// Use this for initialization
	void Start () {
		IrisPos = new Vector3(0f, 6.5f, 0f);
		scale = new Vector3(32f, 32f, 1f);
		buttons = GameObject.Find("Buttons");
		iTween.FadeTo(buttons, 0f, 0.1f);
				
		CircleBig = GameObject.Find("CircleBig");
		CircleSmall = GameObject.Find("CircleSmall");
		WordIris = GameObject.Find("IrisWord");
		Vignette = GameObject.Find("Moving");
		BG = GameObject.Find("Background");
		GlobalObject = GameObject.Find("GlobalSettings");		
		LastSFXVolume = GameObject.Find("SFXSlider");
		LastBGMVolume = GameObject.Find("MusicSlider");
		MainCam = GameObject.Find("Camera");
		MenuMusicVol = 0.05f;
		
		IntroAnimation();
	}
		
	// Update is called once per frame
	void Update () {		
		if (TimerSwitch) {
			IntroTimer += Time.deltaTime;
			if (IntroTimer > IntroDuration){ 
				RevealButtons();
				TimerSwitch = false;
				// Clearing TimerSwitch makes the reveal happen only once per scene load.
				IntroTimer = 0;
			}
		}
		
		if (bOutroStart) {
			OutroTimer += Time.deltaTime;
			if (OutroTimer > OutroDuration) {
				bOutroStart = false;
				OutroTimer = 0;
				LoadIntro();
			}
		}
		
		if(bFadeInMusic)
		{	if(MenuMusicVol < MaxVolume)
			{	MenuMusicVol += Time.deltaTime * MusicFadeSpeed;
				MainCam.audio.volume = MenuMusicVol; 
			}
			else
			{	bFadeInMusic = false;	}
		}

		if(bFadeOutMusic)
		{	if(MenuMusicVol > 0)
			{	MenuMusicVol -= Time.deltaTime * MusicFadeSpeed;
				MainCam.audio.volume = MenuMusicVol; 
			}
			else
			{	bFadeOutMusic = false;	}
		}
	}
	
	void IntroAnimation()
	{
		iTween.FadeTo(BG, 1.0f, 2.0f);
		// ScaleFrom and MoveFrom start the circles at 32 times their size and the word at y 6.5,
		// then animate them back to their scene values. OutroAnimation plays the reverse with
		// ScaleTo and MoveTo.
		iTween.ScaleFrom(CircleBig, scale, 4f);
		iTween.ScaleFrom(CircleSmall, scale, 3f);
		iTween.MoveFrom(WordIris, IrisPos, 3f);	
		
		bFadeInMusic = true;
	}
	
	public void OutroAnimation(string LevelName)
	{
		// Clears the fade-in so the two volume branches do not work against each other in the same
		// frame.
		bFadeInMusic = false;
		bFadeOutMusic = true;
		HideButtons();
		iTween.FadeTo(BG, 0, 2);
		iTween.ScaleTo(CircleBig, scale, 4f);
		iTween.ScaleTo(CircleSmall, scale, 3f);
		iTween.MoveTo(WordIris, IrisPos, 3f);	
		StartLevelName = LevelName;	
		
		bOutroStart = true;
	}
	
	public void RevealButtons()
	{
		Vector3 pos = new Vector3(-0.03f, -0.03f, 0f);
		iTween.MoveTo(buttons, pos, 2f);
		iTween.FadeTo(buttons, 0.5f, 2f);
	}
	
	public void HideButtons()
	{
		Vector3 pos = new Vector3(-0.03f, -1f, 0f);
		iTween.MoveTo(buttons, pos, 2f);
		iTween.FadeTo(buttons, 0f, 1f);
	}
	
	void LoadIntro()
	{
		// Both values come from the MusicVolume field of the two slider objects; GlobalVar
		// survives the load through DontDestroyOnLoad.
		GlobalObject.GetComponent<GlobalVar>().SFXVolume = LastSFXVolume.GetComponent<VolumeControl>().MusicVolume;
		GlobalObject.GetComponent<GlobalVar>().BGMVolume = LastBGMVolume.GetComponent<VolumeControl>().MusicVolume;
		Application.LoadLevel(StartLevelName);
	}
}
