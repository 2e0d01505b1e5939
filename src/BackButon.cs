/*
 * Drives the back button shown on the options and credits screens, either in the main menu or,
 * with ForPauseMenu set, inside the pause menu. A screen that opens calls InOptionsScreen or
 * InCreditsScreen, which record where the button came from and slide it in. A click, or Escape
 * outside the pause menu, runs GoBackPrevMenu, which closes that screen. Awake captures the
 * texture's authored size before Start loads the hover textures and does a first rescale, and
 * Update rescales again whenever the screen height changes.
 */
using UnityEngine;

public class BackButon : MonoBehaviour {
	public 	bool		ForPauseMenu;
	
	private Texture2D	Tex2D_BackBtn1;
	private Texture2D	Tex2D_BackBtn2;
	
	/// <summary>
	/// InOptionsScreen and InCreditsScreen keep these two flags mutually exclusive, so
	/// GoBackPrevMenu closes only the screen that was opened last.
	/// </summary>
	private bool			FromOptions;
	private bool			FromCredits;
	private GameObject	OptionsScreen;
	private GameObject	CreditsScreen;
	private GameObject	PauseMenuParent;
	private GameObject	ButtonSFX;

	private float	newHeight;
	private float newWidth;
	
	private float screenHeight;
	private float textureHeight;
	private float textureWidth;
	private float textureAspectRatio;
	private float HeightRatio;
	/// <summary>
	/// Screen height at the last rescale; Update compares against it to detect a resolution change.
	/// </summary>
	private float TempHeight;
	
	// Use this for initialization
	void Start () {
		// GameObject
		ButtonSFX = GameObject.Find("MenuSound");
		
		//: Menu button materials
		Tex2D_BackBtn1	= (Texture2D)Resources.Load("MenuButtons/Back_Default",	typeof(Texture2D));
		Tex2D_BackBtn2	= (Texture2D)Resources.Load("MenuButtons/Back_Selected",typeof(Texture2D));
		
		//: Screens
		OptionsScreen = GameObject.Find("OptionsBG");	
		CreditsScreen = GameObject.Find("CreditsBG");
		if(ForPauseMenu)
		{	PauseMenuParent = GameObject.Find("PauseMenu");		}
		
		//: CheckScreenHeight
		TempHeight = Screen.height;
		ReScaleButtons();
	}

	void Awake()
	{
		textureHeight = 		guiTexture.pixelInset.height;
		textureWidth = 			guiTexture.pixelInset.width;
		textureAspectRatio = 	textureWidth / textureHeight;
		// The inset is treated as authored for a 720-pixel-high screen. Example: a 60-pixel-high,
		// 240-pixel-wide inset gives HeightRatio 1/12 and aspect 4, so on a 540-pixel screen
		// ReScaleButtons sets it to 45 by 180.
		HeightRatio = 			textureHeight / 720.0f;				
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape) && !ForPauseMenu) {
			GoBackPrevMenu();
		}	
			
		if(Screen.height != TempHeight)
		{
			ReScaleButtons();
			TempHeight = screenHeight;				
		}
	}
	
	void ReScaleButtons()
	{
				
		screenHeight = Screen.height;
		// This only shrinks the button: at 720 pixels or taller the inset is left as it is.
		if(screenHeight < 720) {
			
			//scales it at the same time
			newHeight = screenHeight * HeightRatio;
			newWidth = newHeight * textureAspectRatio;
	
			guiTexture.pixelInset = new Rect(0,0, newWidth, newHeight);
		}
	}
	
	public void InOptionsScreen()
	{
		FromOptions = true;
		FromCredits = false;
		
		EnterFromLeft();	
	}
	
	public void InCreditsScreen()
	{
		FromCredits = true;
		FromOptions = false;
				
		EnterFromBottom();	
	}
	
	//: Switch to mouse over texture
	void OnMouseEnter()
	{
		ButtonSFX.GetComponent<MenuSound>().MouseOverSFX();
		guiTexture.texture = Tex2D_BackBtn2;
	}
	
	//: Revert to normal play button graphic
	void OnMouseExit()
	{
		guiTexture.texture = Tex2D_BackBtn1;
	}

	//: When click on the button	
	void OnMouseDown()
	{
		ButtonSFX.GetComponent<MenuSound>().BackSFX();
		GoBackPrevMenu();
	}

	void GoBackPrevMenu()
	{
		// The pause menu closes all three of its sub-screens, whichever one was showing.
		if(ForPauseMenu)
		{
			//: Exit from pausemenu respective screens
			PauseMenuParent.GetComponent<PauseMenu>().HideOptions();
			PauseMenuParent.GetComponent<PauseMenu>().HideTutorial();
			PauseMenuParent.GetComponent<PauseMenu>().HideCredits();			
		}
		else
		{
			//: Exit from respective screens
			if(FromOptions){
				FromOptions = false;
				OptionsScreen.GetComponent<OptionsPage>().HideOptions();
				ExitToLeft();
			}
			if(FromCredits){
				FromCredits = false;
				CreditsScreen.GetComponent<CreditsPage>().VanishCredits();
			}
		}
		
	}
	
	void EnterFromLeft()
	{
		// GUITexture positions are in viewport units, so x -5 starts the button well off the left
		// edge.
		Vector3	StartPos = 	new Vector3(-5f, 0.1f, 0.0f); 
		transform.position = StartPos;
	
		Vector3	EndPos = 	new Vector3(0.1f, 0.1f, 0.0f); 
		iTween.MoveTo(gameObject, EndPos, 2f);	
	}
	
	public void ExitToLeft()
	{
		Vector3	ExitPos = 	new Vector3(-5f, 0.1f, 0.0f); 
		iTween.MoveTo(gameObject, ExitPos, 5f);			
	}
	
	void EnterFromBottom()
	{
		Vector3	BtmPos = 	new Vector3(0.05f, -1.0f, 0); 
		transform.position = BtmPos;
	
		Vector3	EndPos = 	new Vector3(0.1f, 0.1f, 0f); 
		iTween.MoveTo(gameObject, EndPos, 5f);	
	}
	
	public void ExitToBottom()
	{
		Vector3	ExitPos = 	new Vector3(0.1f, -1f, 0f); 
		iTween.MoveTo(gameObject, ExitPos, 5f);			
	}
}
