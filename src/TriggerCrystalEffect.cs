using UnityEngine;

public class TriggerCrystalEffect : MonoBehaviour
{
	public bool triggered;
	public GameObject particleObject;
	
	private ParticleSystem particleHandler;
	
	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{
		// The handler is re-fetched every frame. A touch before any particleObject is set only
		// sets triggered.
		if(particleObject)
		{
			particleHandler = particleObject.GetComponent<ParticleSystem>();
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			if(particleHandler != null)
				particleHandler.Play();
			triggered = true;
		}
	}
}
