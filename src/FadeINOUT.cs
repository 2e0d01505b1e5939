/*
 * Fades the object named blackscreen to transparent on start, then on the first key press fades it
 * back to opaque over fadeDuration and loads levelToGo once that time has passed.
 */
using UnityEngine;
using System.Collections;

public class FadeINOUT : MonoBehaviour {

	private GameObject blackscreen;
	private bool activated = false;
	
	public string levelToGo = string.Empty;
	public float fadeDuration = 1.0f;
	
	void Start () {
		blackscreen = GameObject.Find("blackscreen");
		iTween.FadeTo (blackscreen, 0f, 1f);
	}
	
	void Update () {
		if(Input.anyKeyDown && activated == false)
		{
			activated = true;
			StartCoroutine("FadeToNextLevel");
		}
	}
	
	IEnumerator FadeToNextLevel()
	{
		iTween.FadeTo (blackscreen, 1f, fadeDuration);
		yield return new WaitForSeconds(fadeDuration);
		
		gotoLevel ();
	}
	
	void gotoLevel()
	{
		Application.LoadLevel(levelToGo);
	}
}
