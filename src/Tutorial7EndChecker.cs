/*
 * Once a Bullet-tagged collider enters, fades Tutorial and TutorialCircle to transparent over one
 * second. Both must be assigned, and the fade repeats on every later frame.
 */
using UnityEngine;

public class Tutorial7EndChecker : MonoBehaviour
{
	public bool TutorialEnded;
	public GameObject Tutorial;
	public GameObject TutorialCircle;
	
	float appearDuration = 1.0f;
	
	// Use this for initialization
	void Start()
	{
		TutorialEnded = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		if(TutorialEnded && Tutorial != null && TutorialCircle != null)
		{
			iTween.FadeTo(Tutorial, 0.0f, appearDuration);
			iTween.FadeTo(TutorialCircle, 0.0f, appearDuration);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Bullet"))
		{
			TutorialEnded = true;
		}
	}
}
