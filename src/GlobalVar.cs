using UnityEngine;

/// <summary>
/// Volume settings kept across scene loads; Start resets both to full each time it runs.
/// </summary>
public class GlobalVar : MonoBehaviour {
	[Range(0,1)]
	public float BGMVolume = 1 ; // from 0-1 (0-100%)
	[Range(0,1)]
	public float SFXVolume = 1;
	
	// Use this for initialization
	void Start () {
		BGMVolume = 1 ;
		SFXVolume = 1;
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
