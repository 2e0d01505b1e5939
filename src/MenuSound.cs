using UnityEngine;

/// <summary>
/// Menu button sounds, played through this object's AudioSource at the SFX volume kept in
/// GlobalSettings.
/// </summary>
public class MenuSound : MonoBehaviour {
	private AudioClip	MouseOverClip;
	private AudioClip	MouseDownClip;
	private AudioClip	BackClip;
	private GameObject	GlobalObject;
	
	// Use this for initialization
	void Start () {
		//: Load from "Assets/Resources/MenuSFX/(FileName)"
		MouseOverClip	= Resources.Load("MenuSFX/Menu_Hover01") as AudioClip;
		MouseDownClip	= Resources.Load("MenuSFX/Menu_Click02") as AudioClip;
		BackClip		= Resources.Load("MenuSFX/Menu_Back01") as AudioClip;
		GlobalObject = GameObject.Find("GlobalSettings");
	}
	
	public void MouseOverSFX()
	{
		PlaySFX(MouseOverClip);
	}
	
	public void MouseDownSFX()
	{
		PlaySFX(MouseDownClip);
	}
	
	public void BackSFX()
	{
		PlaySFX(BackClip);
	}
	
	void PlaySFX(AudioClip clip)
	{
		audio.clip = clip;
		audio.volume = GlobalObject.GetComponent<GlobalVar>().SFXVolume;
		audio.Play();
	}
}
