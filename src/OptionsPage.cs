using UnityEngine;

/// <summary>
/// Options screen of the main menu; it fades in over the menu and the back button slides in from
/// the left.
/// </summary>
public class OptionsPage : MonoBehaviour {
	GameObject SplashGrp;
	GameObject BackBtn;
	
	void Start () {
		SplashGrp = GameObject.Find("Move");
		BackBtn = GameObject.Find("BackButton");
	}
	
	public void ShowOptions()
	{
		iTween.FadeTo(gameObject, 1.0f, 0.5f);
		SplashGrp.GetComponent<MenuIntro>().HideButtons();
		BackBtn.GetComponent<BackButon>().InOptionsScreen();
	}
	
	// BackButon slides itself out with ExitToLeft after calling this.
	public void HideOptions()
	{
		iTween.FadeTo(gameObject, 0.0f, 1f);
		SplashGrp.GetComponent<MenuIntro>().RevealButtons();
	}
}
