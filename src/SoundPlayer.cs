using UnityEngine;

/// <summary>
/// The player's shot sounds, played at the SFX volume of GlobalSettings.
/// </summary>
public class SoundPlayer : MonoBehaviour {

	private AudioClip shootClip;
	private AudioClip weakShotClip;
	private AudioSource source;
	private GameObject globalSettings;
	private float volume = 1.0f;

	// Use this for initialization
	void Start () {
		source = gameObject.AddComponent<AudioSource>();
		shootClip = Resources.Load("PlayerSFX/Shoot") as AudioClip;
		weakShotClip = Resources.Load("PlayerSFX/WeakShot") as AudioClip;
		globalSettings = GameObject.Find("GlobalSettings");
	}

	// Update is called once per frame
	void Update () {
		if (globalSettings != null && globalSettings.GetComponent<GlobalVar>() != null) {
			volume = globalSettings.GetComponent<GlobalVar>().SFXVolume;
		}
	}

	public void PlaySFXShoots()
	{
		source.clip = shootClip;
		source.volume = volume;
		source.Play();
	}

	public void PlaySFXWeakShot()
	{
		source.clip = weakShotClip;
		source.volume = volume;
		source.Play();
	}
}
