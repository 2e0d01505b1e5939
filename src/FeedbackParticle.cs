using UnityEngine;

public class FeedbackParticle : MonoBehaviour {

	float deathTimer = 0;
	float deathMaxTimer = 1;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		deathTimer += Time.deltaTime;
		if(deathTimer >= deathMaxTimer)
		{
			GetComponent<ParticleSystem>().Stop();
			// The 3-second delay lets particles already emitted finish before the object is
			// removed.
			Destroy(gameObject, 3);
		}
	}
	
	public void SetDeath(float timer)
	{
		deathMaxTimer = timer;
	}
}
