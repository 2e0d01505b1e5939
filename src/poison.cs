/*
 * A poison drop or shard that, on hitting "Ground" or "Mushroom", spawns the green particle for
 * three seconds, plays a random drop sound and destroys itself. When greenParticle is set in the
 * inspector it counts as a shard, and a "Bullet" hit also destroys the bullet. Otherwise the
 * "greenParticle" resource is loaded and bullets have no effect.
 */
using UnityEngine;

public class poison : MonoBehaviour {
	public GameObject greenParticle;
	private bool isShard = true;
	
	private GameObject PoisonDropSFXObj;
	private GameObject SoundLibrary;
	private AudioSource PoisonDropAudioSrc;

	// Use this for initialization
	void Start () {
		if (greenParticle == null) 
		{
			greenParticle = Resources.Load ("greenParticle") as GameObject;
			isShard = false;
		}
		
		// The sound plays from its own object, placed where the drop started, so destroying the
		// drop does not stop it. That object is destroyed two seconds after impact.
		PoisonDropSFXObj = new GameObject("PoisonSoundFX");
		PoisonDropSFXObj.transform.position = this.gameObject.transform.position;
		PoisonDropAudioSrc = PoisonDropSFXObj.AddComponent("AudioSource") as AudioSource;
		PoisonDropAudioSrc.rolloffMode = AudioRolloffMode.Logarithmic;
		PoisonDropAudioSrc.panLevel = 1.0f;
		PoisonDropAudioSrc.volume = 1.0f;
		
		SoundLibrary = GameObject.Find ("SoundWorld");
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.collider.CompareTag ("Ground") || other.collider.CompareTag ("Mushroom")) {
			GameObject greenParticleObj = Instantiate (greenParticle, transform.position, Quaternion.identity) as GameObject;
			
			PlayPoisonDropSFX();
			
			Destroy (PoisonDropSFXObj, 2);
			Destroy (greenParticleObj.gameObject, 3);
			Destroy (this.gameObject);
		}

		if (other.collider.CompareTag("Bullet") && isShard) {
			GameObject greenParticleObj = Instantiate (greenParticle, transform.position, Quaternion.identity) as GameObject;
			
			PlayPoisonDropSFX();
			
			Destroy (PoisonDropSFXObj, 2);
			Destroy (greenParticleObj.gameObject, 3);
			Destroy (this.gameObject);
			Destroy (other.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void PlayPoisonDropSFX()
	{
		// Random.Range with int arguments excludes the maximum, so index is 0 or 1 and
		// PoisonDropSFXClips needs at least two clips.
		int index = Random.Range (0, 2);
		
		if (SoundLibrary)
		{
			PoisonDropAudioSrc.clip = SoundLibrary.GetComponent<SoundEnvironment>().PoisonDropSFXClips[index];
			PoisonDropAudioSrc.Play();
		}
	}
}
