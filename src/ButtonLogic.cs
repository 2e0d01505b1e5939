/*
 * Handles the four main-menu buttons, with the inspector flags choosing which role one instance
 * plays. Start loads normal and hovered textures for every role, finds the screens each role opens
 * and does a first rescale. Update rescales whenever the screen height changes, shrinking the
 * texture the same way the back button does. Hover swaps to the selected texture and plays a
 * sound. A click plays a sound and hands off: Start fades the music and begins the menu outro that
 * later loads startLevelName, Options and Credits open their pages, and Quit shows the quit
 * confirmation.
 */
using UnityEngine;

public class ButtonLogic : MonoBehaviour {
	/// <summary>
	/// This is the scene passed to MenuIntro.OutroAnimation, which loads it once the outro has run;
	/// only the Start role reads it.
	/// </summary>
	public string startLevelName = string.Empty;
	/// <summary>
	/// Each handler checks the flags independently. If more than one is set, a click runs every
	/// matching action and hover shows the last matching texture.
	/// </summary>
	public bool ThisIsStartBtn;
	public bool ThisIsOptionsBtn;
	public bool ThisIsCreditsBtn;
	public bool ThisIsQuitBtn;
	
	private Texture2D	Tex2D_StartBtn1;
	private Texture2D	Tex2D_StartBtn2;
	private Texture2D	Tex2D_OptionsBtn1;
	private Texture2D	Tex2D_OptionsBtn2;
	private Texture2D	Tex2D_CreditsBtn1;
	private Texture2D	Tex2D_CreditsBtn2;
	private Texture2D	Tex2D_QuitBtn1;
	private Texture2D	Tex2D_QuitBtn2;
		
	private GameObject	OptionsScreen;
	private GameObject	CreditsScreen;
	private GameObject	ConfirmText;
	private GameObject	ButtonSFX;
	
	private float	newHeight;
	private float newWidth;
	
	private float screenHeight;
	private float screenWidth;
	private float textureHeight;
	private float textureWidth;
	private float screenAspectRatio;
	private float textureAspectRatio;
	private float HeightRatio;
	private float WidthRatio;
	private float TempHeight;
	
	// Use this for initialization
	void Start () {
		//: Menu button materials
		Tex2D_StartBtn1		= (Texture2D)Resources.Load("MenuButtons/Start_Default",	typeof(Texture2D));
		Tex2D_StartBtn2		= (Texture2D)Resources.Load("MenuButtons/Start_Selected",	typeof(Texture2D));
		Tex2D_OptionsBtn1	= (Texture2D)Resources.Load("MenuButtons/Options_Default",	typeof(Texture2D));
		Tex2D_OptionsBtn2	= (Texture2D)Resources.Load("MenuButtons/Options_Selected",	typeof(Texture2D));
		Tex2D_CreditsBtn1	= (Texture2D)Resources.Load("MenuButtons/Credits_Default",	typeof(Texture2D));
		Tex2D_CreditsBtn2	= (Texture2D)Resources.Load("MenuButtons/Credits_Selected",	typeof(Texture2D));
		Tex2D_QuitBtn1		= (Texture2D)Resources.Load("MenuButtons/QuitGame_Default",typeof(Texture2D));
		Tex2D_QuitBtn2		= (Texture2D)Resources.Load("MenuButtons/QuitGame_Selected",typeof(Texture2D));
		
		//: Screens
		OptionsScreen = GameObject.Find("OptionsBG");	
		CreditsScreen = GameObject.Find("CreditsBG");
		ConfirmText = GameObject.Find("ConfirmQuitText");
		
		//: Audio
		ButtonSFX = GameObject.Find("MenuSound");
		
		//: ScreenHeight
		TempHeight = Screen.height;
		ReScaleButtons();
		
	}
		
	void Awake()
	{
		textureHeight = 		guiTexture.pixelInset.height;
		textureWidth = 			guiTexture.pixelInset.width;
		textureAspectRatio = 	textureWidth / textureHeight;
		// Awake runs before Start, so the authored inset is captured before ReScaleButtons first
		// changes it.
		HeightRatio = 			textureHeight / 720.0f;
		WidthRatio = 			textureWidth / 1280.0f;		
	}
	
	// Update is called once per frame
	void Update () {
		if(Screen.height != TempHeight)
		{
			ReScaleButtons();
			// Stores the height just used so the rescale runs once per change rather than every
			// frame.
			TempHeight = screenHeight;				
		}
	}
	
	void ReScaleButtons()
	{
		screenHeight = Screen.height;
		screenWidth = Screen.width;
		screenAspectRatio =  screenWidth / screenHeight;

		// Below 720 pixels, height scales with the screen and width follows the texture's aspect
		// ratio. For example, a 90-pixel-high inset on a 360-pixel screen becomes 45 high; taller
		// screens keep the current inset.
		if(screenHeight < 720) {
						
			//scales it at the same time
			newHeight = screenHeight * HeightRatio;
			newWidth = newHeight * textureAspectRatio;

			guiTexture.pixelInset = new Rect(0,0, newWidth, newHeight);
		}
	}
	
	//: Switch to mouse over texture
	void OnMouseEnter()
	{
		ButtonSFX.GetComponent<MenuSound>().MouseOverSFX();
		// StartBtn
		if(ThisIsStartBtn)
			guiTexture.texture = Tex2D_StartBtn2;
		// OptionsBtn
		if(ThisIsOptionsBtn)
			guiTexture.texture = Tex2D_OptionsBtn2;
		// CreditsBtn
		if(ThisIsCreditsBtn)
			guiTexture.texture = Tex2D_CreditsBtn2;
		// QuitBtn
		if(ThisIsQuitBtn)
			guiTexture.texture = Tex2D_QuitBtn2;		
	}
	
	//: Revert to normal play button graphic
	void OnMouseExit()
	{
		// StartBtn
		if(ThisIsStartBtn)
			guiTexture.texture = Tex2D_StartBtn1;
		// OptionsBtn
		if(ThisIsOptionsBtn)
			guiTexture.texture = Tex2D_OptionsBtn1;
		// CreditsBtn
		if(ThisIsCreditsBtn)
			guiTexture.texture = Tex2D_CreditsBtn1;
		// QuitBtn
		if(ThisIsQuitBtn)
			guiTexture.texture = Tex2D_QuitBtn1;		
	}

	//: When click on the button	
	void OnMouseDown()
	{
		ButtonSFX.GetComponent<MenuSound>().MouseDownSFX();
		
		//@ start button
		if(ThisIsStartBtn){
			GameObject SplashGrp = GameObject.Find("Move");
			GameObject globalBgmPlayer = GameObject.Find("GlobalBgmPlayer");
			// The music fades over 2 seconds only when a persistent player exists and its main
			// source is playing; the outro still starts when the player is missing.
			if(null != globalBgmPlayer && null != globalBgmPlayer.GetComponent<GlobalBgmPlayer>() && globalBgmPlayer.GetComponent<GlobalBgmPlayer>().SourceMain.isPlaying)
				globalBgmPlayer.GetComponent<GlobalBgmPlayer>().FadeoutSourceMain(2.0f);		
			
			SplashGrp.GetComponent<MenuIntro>().OutroAnimation(startLevelName);
		}
		
		//@ Options button
		if(ThisIsOptionsBtn){
			OptionsScreen.GetComponent<OptionsPage>().ShowOptions();
		}
		
		//@ Credits button
		if(ThisIsCreditsBtn){
			CreditsScreen.GetComponent<CreditsPage>().ScrollCredits();
		}
		
		//@ Quit game
		if(ThisIsQuitBtn){
			ConfirmText.GetComponent<QuitSplash>().SplashConfirmation();
		}

	}

	
}
