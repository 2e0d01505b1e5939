using UnityEngine;

/// <summary>
/// Quit prompt of the main menu, the parent of its Yes and No ConfirmButtons. The prompt and the
/// buttons are GUITextures that are switched on and off rather than faded, so a hidden Yes button
/// cannot be clicked.
/// </summary>
public class QuitSplash : MonoBehaviour {
	GameObject SplashGrp;
	
	void Start () {
		SplashGrp = GameObject.Find("Move");
		ShowPrompt(false);
	}
	
	public void SplashConfirmation()
	{
		ShowPrompt(true);
		SplashGrp.GetComponent<MenuIntro>().HideButtons();
	}
	
	public void HideConfirmation()
	{
		ShowPrompt(false);
		SplashGrp.GetComponent<MenuIntro>().RevealButtons();
	}
	
	void ShowPrompt(bool show)
	{
		foreach(GUITexture tex in GetComponentsInChildren<GUITexture>())
			tex.enabled = show;
	}
}
