using UnityEngine;

public class SoundEnemy : MonoBehaviour {

	private AudioSource source;
	private GameObject globalSettings;

	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource>();
		globalSettings = GameObject.Find("GlobalSettings");
	}

	public void PlayBossSFX () {
		if(source != null)
		{
			// Without GlobalSettings the source keeps its own volume.
			if(globalSettings != null && globalSettings.GetComponent<GlobalVar>() != null)
				source.volume = globalSettings.GetComponent<GlobalVar>().SFXVolume;
			source.Play();
		}
	}
}
