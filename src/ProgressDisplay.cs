/*
 * Shows a chapter title card. Start loads the texture for the current scene and makes the renderer
 * fully transparent. DisplayChapter raises a flag that the next Update turns into a fade-in plus
 * camera following. iTween oncomplete callbacks chain FadeIn to FadeOut to RescindDisplay, which
 * stops the following and parks the object below the view.
 */
using UnityEngine;

public class ProgressDisplay : MonoBehaviour {

	GameObject MainCam;
	
	private Color DisplayColor;
	private bool bDisplayProgress;
	float CamXPos;
	float CamYPos;
	
	private float fDisplayTimer;
	
	bool bFadeInDisplay;
	bool bIsFollowCam;
	
	Texture2D texChapterText;
	int LevelNum;
	string strPath = "Chapters/Chapter";
	
	public float FadeDuration = 2.0f;
	public float DisplayDuration = 10.0f;
	public float OffsetX = 15.0f;
	public float OffsetY = 6.0f;
	
	// Use this for initialization
	void Start ()
	{
		
		MainCam = GameObject.Find("MainCamera");
		
		// The scene index minus one picks the chapter, so scene 3 loads Chapters/Chapter2.
		LevelNum = Application.loadedLevel - 1;
		strPath += LevelNum.ToString();
		texChapterText = Resources.Load(strPath, typeof(Texture2D)) as Texture2D;
		
		gameObject.renderer.material.mainTexture = texChapterText;
		
		DisplayColor = Color.white;
		DisplayColor.a = 0.0f;
		
		gameObject.renderer.material.color = DisplayColor;
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(bDisplayProgress)
		{
			bIsFollowCam = true;
			FadeIn();
			bDisplayProgress = false;
		}
		
		if(bIsFollowCam)
			FollowCamera();
		
	}
	
	void FollowCamera()
	{
		CamXPos = MainCam.transform.position.x;
		CamYPos = MainCam.transform.position.y;
		
		transform.position = new Vector3(CamXPos + OffsetX, CamYPos - OffsetY, -5.0f);
	}
	
	void FadeIn()
	{
		// The fade starts one second after the request and reaches full opacity over FadeDuration.
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 1.0f, "delay", 1.0f, "time", FadeDuration, "oncomplete", "FadeOut"));
	}
	
	void FadeOut()
	{
		// Full opacity is held for DisplayDuration seconds before fading back out over
		// FadeDuration.
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0.0f, "delay", DisplayDuration, "time", FadeDuration, "oncomplete", "RescindDisplay"));
	}
	
	void RescindDisplay()
	{
		bIsFollowCam = false;
		transform.position = new Vector3(0.0f, -100.0f, -5.0f);
	}
	#region Input
	public void DisplayChapter()
	{
		bDisplayProgress = true;
	}
	#endregion
}
