using UnityEngine;

/// <summary>
/// Pause menu of a level; Escape pauses and resumes. Time stands still while paused, so screens are
/// shown and hidden by switching their GUITextures on and off, not by tweens. Its children, found
/// by name: "PauseScreen" (the pause menu itself) and the screens "PauseOptions", "PauseTutorial",
/// "PauseCredits" and "PauseConfirmQuit"; resuming hides all of them. While paused, a click on an
/// entry of PauseScreen, "Options", "Tutorial", "Credits" or "Quit", shows that entry's screen.
/// </summary>
public class PauseMenu : MonoBehaviour {
	public bool PauseGame;
	
	GameObject PauseScreen;
	GameObject OptionsScreen;
	GameObject TutorialScreen;
	GameObject CreditsScreen;
	GameObject ConfirmQuitScreen;
	
	// Use this for initialization
	void Start () {
		PauseScreen = GameObject.Find("PauseScreen");
		OptionsScreen = GameObject.Find("PauseOptions");
		TutorialScreen = GameObject.Find("PauseTutorial");
		CreditsScreen = GameObject.Find("PauseCredits");
		ConfirmQuitScreen = GameObject.Find("PauseConfirmQuit");
		ShowScreen(gameObject, false);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			PauseGame = !PauseGame;
			if(PauseGame)
			{
				Time.timeScale = 0f;
				ShowScreen(PauseScreen, true);
			}
			else
			{
				Time.timeScale = 1f;
				ShowScreen(gameObject, false);
			}
		}

		if(PauseGame && Input.GetMouseButtonDown(0))
		{
			ShowOnClick("Options", OptionsScreen);
			ShowOnClick("Tutorial", TutorialScreen);
			ShowOnClick("Credits", CreditsScreen);
			ShowOnClick("Quit", ConfirmQuitScreen);
		}
	}

	void ShowOnClick(string entry, GameObject screen)
	{
		Transform button = PauseScreen.transform.FindChild(entry);
		if(button && button.guiTexture.HitTest(Input.mousePosition))
			ShowScreen(screen, true);
	}
	
	public void HideOptions()
	{
		ShowScreen(OptionsScreen, false);
	}
	
	public void HideTutorial()
	{
		ShowScreen(TutorialScreen, false);
	}
	
	public void HideCredits()
	{
		ShowScreen(CreditsScreen, false);
	}
	
	public void HideConfirmQuit()
	{
		ShowScreen(ConfirmQuitScreen, false);
	}
	
	void ShowScreen(GameObject screen, bool show)
	{
		foreach(GUITexture tex in screen.GetComponentsInChildren<GUITexture>())
			tex.enabled = show;
	}
}
