/*
 * Fades Tutorial and TutorialCircle out once a Bullet-tagged collider enters while this object's
 * EnemyWeakpoint reads health 0. Start replaces healthchecker with that component, so an
 * EnemyWeakpoint must sit on this object.
 */
using UnityEngine;

public class TutorialEnd8Checker : MonoBehaviour
{
	public bool TutorialEnded;
	public GameObject Tutorial;
	public GameObject TutorialCircle;
	public EnemyWeakpoint healthchecker;
	
	float appearDuration = 1.0f;
	
	// Use this for initialization
	void Start()
	{
		TutorialEnded = false;
		
		healthchecker = GetComponent<EnemyWeakpoint>();
	}
	
	// Update is called once per frame
	void Update()
	{
		if(TutorialEnded && Tutorial != null && TutorialCircle != null )
		{
			iTween.FadeTo(Tutorial, 0.0f, appearDuration);
			iTween.FadeTo(TutorialCircle, 0.0f, appearDuration);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		
		if(other.CompareTag("Bullet") && healthchecker.health == 0)
		{
			TutorialEnded = true;
		}
	}
}
