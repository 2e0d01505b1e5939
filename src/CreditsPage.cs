/*
 * Runs the credits sequence. ScrollCredits moves the menu art away, darkens the background, hides
 * the menu buttons, brings in the back button and scrolls this object up linearly under the tween
 * name ScrollTween. VanishCredits stops that tween and reverses the scene, and Update calls it by
 * itself once the scroll passes CreditsEndPosY.
 */
using UnityEngine;
using System.Collections;

public class CreditsPage : MonoBehaviour {
	GameObject SplashGrp;
	GameObject Vignette;	
	GameObject BackBtn;
	GameObject MenuGameObj;
	
	/// <summary>
	/// This is used as the tween time in seconds, so a larger value scrolls more slowly.
	/// </summary>
	public float ScrollSpeed = 50.0f;
	public float CreditsEndPosY = 11.0f;	
	public float OriginalPosY = 11.0f;	
	
	void Start () {
		Time.timeScale = 1f;
		MenuGameObj = GameObject.Find("DarkenBG");
		SplashGrp = GameObject.Find("Move");
		Vignette = GameObject.Find("Moving");
		BackBtn = GameObject.Find("BackButton");
	}
	
	void Update () {
		if(transform.position.y > CreditsEndPosY)
		{
			ResetToOriginalPos();
			VanishCredits();
		}
		
	}
	
	void ResetToOriginalPos()
	{
		Vector3 OriginalPos = new Vector3(0.0f, OriginalPosY, 0.0f); 
		transform.position = OriginalPos;		
	}
	
	IEnumerator DelayStopTween()
	{
		yield return new WaitForSeconds(1.0f);
	}
	
	public void ScrollCredits()
	{
		// Stopping the named tween first lets the credits restart from OriginalPosY while a scroll
		// is still running.
		iTween.StopByName(gameObject, "ScrollTween");
		DelayStopTween();
		ResetToOriginalPos();
		iTween.FadeTo(gameObject, 1.0f, 0.5f);
		Vector3 ForwardPos = 		new Vector3(0.0f, 10.0f, 0.0f);
		Vector3 ScrollToPos =		new Vector3(0.0f, 12f, 0.0f);
		iTween.FadeTo(Vignette, 0.0f, 2.0f);
		iTween.MoveTo(SplashGrp, ForwardPos, 5f);
		SplashGrp.GetComponent<MenuIntro>().HideButtons();
		BackBtn.GetComponent<BackButon>().InCreditsScreen();		
		
		iTween.MoveTo(gameObject, iTween.Hash("name", "ScrollTween", "easetype", "linear",
				"position", ScrollToPos, "time", ScrollSpeed));
		
		Vector3 PopUpPos = new Vector3(0f, 0f, -1f);
		MenuGameObj.transform.position = PopUpPos;
		
		iTween.FadeTo(MenuGameObj, 0.2f, 1);
		
	}
	
	public void VanishCredits()
	{
		iTween.StopByName(gameObject, "ScrollTween");
		Vector3 BackPos = 			new Vector3(0.0f, 0.3f, 0.0f);
		iTween.FadeTo(Vignette, 1.0f, 2.0f);
		iTween.MoveTo(SplashGrp, BackPos, 5f);
		SplashGrp.GetComponent<MenuIntro>().RevealButtons();
		BackBtn.GetComponent<BackButon>().ExitToBottom();
		
		iTween.FadeTo(gameObject, 0.0f, 1f);	
	}

}
