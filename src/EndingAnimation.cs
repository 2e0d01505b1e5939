using UnityEngine;

/// <summary>
/// Ending panel timeline: fade in, slide across, then fade out and load MainMenu.
/// </summary>
public class EndingAnimation : MonoBehaviour {
	Color PanelColor;
	bool bStartEvent;
	float fEventTimer;
	float fEventDuration;
	bool bFadeBGM;
	float BGMMarker;
	GameObject globalBgmPlayer;
	
	Vector3 StartPos = new Vector3(43.4f,-0.1f,0); 	
	Vector3 EndPos = new Vector3(-33f,-0.1f,0); 	
	
	public float FadeDelay = 1.0f;
	public float FadeDuration = 3.0f;
	
	public float ScrollDelay = 3.0f;
	public float ScrollDuration = 10.0f;
	
	// Use this for initialization
	void Start () {
		bStartEvent = true;
		bFadeBGM = false;
		// Defaults give 3 + 3*2 + 10 = 19 seconds before the fade out.
		fEventDuration = FadeDuration + ScrollDelay *2 +ScrollDuration;
		// Defaults give 13 seconds, the point the music starts to fade.
		BGMMarker = ScrollDuration + ScrollDelay;
		
		transform.position = StartPos;
		
		PanelColor = Color.white ;
		PanelColor.a = 0;
		renderer.material.color = PanelColor;
		
		ScrollPanel();	// Trigger the timeline
		globalBgmPlayer = GameObject.Find("GlobalBgmPlayer");
	}
	
	// Update is called once per frame
	void Update () {
		if(bStartEvent)
		{
			fEventTimer += Time.deltaTime;
			
			if(!bFadeBGM)
			{	if(fEventTimer > BGMMarker)
				{	bFadeBGM = true;
					FadeOutMusic();
				}
			}
			
			if(fEventTimer > fEventDuration)
			{	bStartEvent = false;
				FadeOutPanel();}
		}
	}
	
	//: Start to scroll the ending panel to show
	void ScrollPanel()
	{
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 1.0f, "time", FadeDuration, "delay", FadeDelay));
		iTween.MoveTo(gameObject, iTween.Hash( "position", EndPos, "delay", ScrollDelay + FadeDuration,
			"easetype", "linear", "time", ScrollDuration));
	}
	
	//: Fade out the panel, then return to menu
	void FadeOutPanel()
	{
		iTween.FadeTo(gameObject, 0.0f, FadeDuration);
		// This tween only waits 3 seconds so its oncomplete can call goToMenu after the fade.
		iTween.MoveTo(gameObject, iTween.Hash("opacity", 0.0f, "delay", 3.0f, "oncomplete", "goToMenu"));
	}
	void FadeOutMusic()
	{
		if(null != globalBgmPlayer && null != globalBgmPlayer.GetComponent<GlobalBgmPlayer>())
		{
			globalBgmPlayer.GetComponent<GlobalBgmPlayer>().FadeoutSourceMain(FadeDuration *2);
		}
	}

	//: goes back to menu scene
	void goToMenu()
	{	Application.LoadLevel("MainMenu");
	}
}
