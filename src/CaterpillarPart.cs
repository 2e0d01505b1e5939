using UnityEngine;

/// <summary>
/// Flags read by CaterpillarAnimationScript; defaultMov and beingHit are cleared there once played.
/// </summary>
public class CaterpillarPart : MonoBehaviour {

	public bool defaultMov;
	public bool beingHit;
	public bool correct;

	GameObject soundWorld;

	// Use this for initialization
	void Start () {
		soundWorld = GameObject.Find("SoundWorld");
		defaultMov = true;
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Bullet"))
		{
			beingHit = true;
			if(soundWorld)
				soundWorld.GetComponent<SoundEnvironment>().PlayCaterpillarSFX();
		}
	}
}
