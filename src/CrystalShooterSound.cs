/*
 * Plays a randomly chosen shooting sound on this object's AudioSource at the current SFX volume,
 * loading default clips from Resources when none are assigned.
 */
using UnityEngine;

public class CrystalShooterSound : MonoBehaviour {

	public AudioClip[] shootClip;
	
	private CrystalShooter shooter;
	private AudioSource source;
	private GameObject globalSettings;
	private int playIndex;
	private float volume = 1.0f;
	private int length = 5;
	
	// Use this for initialization
	void Start () {
		// An empty Inspector array is filled with EnemySFX/MissileSFX1 to MissileSFX5; a clip that
		// fails to load stays null.
		if( shootClip.Length == 0 ) {
			shootClip = new AudioClip[length];
			int arrayNo = 0;
			string path = null;
			for( int i=0; i<length; i++ ) {
				arrayNo = i+1;
				path = "EnemySFX/";
				path = path + "MissileSFX" + arrayNo.ToString();
				
				shootClip[i] = Resources.Load(path) as AudioClip;
			}
		}
		
		source = GetComponent<AudioSource>();
		globalSettings = GameObject.Find("GlobalSettings");
	}
	
	// Update is called once per frame
	void Update () {
		if (globalSettings != null && globalSettings.GetComponent<GlobalVar>() != null) {
			volume = globalSettings.GetComponent<GlobalVar>().SFXVolume;
		}
	}
	
	public void PlayShootSfx () {
		if( source != null ) {
			// The integer overload excludes the upper bound, so five clips give indices 0 to 4; a
			// null entry means nothing plays.
			playIndex = Random.Range(0, shootClip.Length);
			if( shootClip[playIndex] != null ) {
				source.clip = shootClip[playIndex];
				source.volume = volume;
				source.Play();
			}
		}
	}
}
