using UnityEngine;

public class TriggerGrassEffect : MonoBehaviour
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
		if(particleObject)
		{
			particleHandler = particleObject.GetComponent<ParticleSystem>();
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			particleHandler.Play();
			triggered = true;
			// Disabling the collider makes the effect fire only once.
			collider.enabled = false;
		}
	}
}
