/*
 * Drives the Yes and No buttons of a quit confirmation, either on the main menu or, with
 * ForPauseMenu, in the pause menu. Hover swaps to the selected texture. A click on Yes either
 * returns to the MainMenu scene or quits the application, and a click on No hides the
 * confirmation.
 */
using UnityEngine;

public class ConfirmButtons : MonoBehaviour {
	public	bool		ForPauseMenu;
	// Yes Button
	public	bool		ThisIsYesBtn;
	string				PathYesBtn1;
	string				PathYesBtn2;
	Texture2D			Tex2D_YesBtn1;
	Texture2D			Tex2D_YesBtn2;
	// No Button
	public	bool		ThisIsNoBtn;
	string				PathNoBtn1;
	string				PathNoBtn2;
	Texture2D			Tex2D_NoBtn1;
	Texture2D			Tex2D_NoBtn2;
	
	GameObject			MainPauseMenu;
	GameObject			ButtonSFX;
	GameObject  globalBgmPlayer;
	
	// Use this for initialization
	void Start () {
		//: Load PNG from "Assets/Resources/MenuButtons/(FileName)"
		//yesBtn
		Tex2D_YesBtn1 = (Texture2D)Resources.Load("MenuButtons/Yes_Default", typeof(Texture2D));
		Tex2D_YesBtn2 = (Texture2D)Resources.Load("MenuButtons/Yes_Selected", typeof(Texture2D));
		//noBtn
		Tex2D_NoBtn1 = (Texture2D)Resources.Load("MenuButtons/No_Default", typeof(Texture2D));
		Tex2D_NoBtn2 = (Texture2D)Resources.Load("MenuButtons/No_Selected", typeof(Texture2D));
		//Main Pause Menu
		MainPauseMenu = GameObject.Find("PauseMenu");
		ButtonSFX = GameObject.Find("MenuSound");
		
		globalBgmPlayer = GameObject.Find("GlobalBgmPlayer");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseEnter()
	{
		ButtonSFX.GetComponent<MenuSound>().MouseOverSFX();
		// Both flags are checked, so when both are set the No texture wins.
		if(ThisIsYesBtn)
		{	guiTexture.texture = Tex2D_YesBtn2;		}
		if(ThisIsNoBtn)
		{	guiTexture.texture = Tex2D_NoBtn2;		}
	}
	
	void OnMouseExit()
	{
		if(ThisIsYesBtn)
		{	guiTexture.texture = Tex2D_YesBtn1;		}
		if(ThisIsNoBtn)
		{	guiTexture.texture = Tex2D_NoBtn1;		}
	}
	
	void OnMouseDown()
	{
		if(ThisIsYesBtn)
		{	
			ButtonSFX.GetComponent<MenuSound>().MouseDownSFX();
			if(ForPauseMenu)
			{
				// Restores normal time before leaving, since the time scale carries over to the
				// loaded scene; the music sources are faded with zero duration first.
				Time.timeScale = 1f;
				if(null != globalBgmPlayer && null != globalBgmPlayer.GetComponent<GlobalBgmPlayer>())
				{
					globalBgmPlayer.GetComponent<GlobalBgmPlayer>().FadeoutSourceMain(0.0f);
					globalBgmPlayer.GetComponent<GlobalBgmPlayer>().FadeoutSourceSecond(0.0f);
				}
				Application.LoadLevel("MainMenu");	
			}
			else
			{	Application.Quit();	}
			
		}
		if(ThisIsNoBtn)
		{
			ButtonSFX.GetComponent<MenuSound>().BackSFX();
			if(ForPauseMenu)
			{	MainPauseMenu.GetComponent<PauseMenu>().HideConfirmQuit();	}
			else
			{	transform.parent.GetComponent<QuitSplash>().HideConfirmation();	}
		}
	}
}
