/*
 * Once a Bullet-tagged collider enters this trigger, fades Tutorial and both circle objects to
 * transparent over one second. All three must be assigned, and the fade is reissued on every later
 * frame.
 */
using UnityEngine;

public class Tutorial6EndChecker : MonoBehaviour
{
	public bool TutorialEnded;
	public GameObject Tutorial;
	public GameObject TutorialCircle;
	public GameObject TutorialCircle1;
	
	float appearDuration = 1.0f;
	
	// Use this for initialization
	void Start()
	{
		TutorialEnded = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		if(TutorialEnded && Tutorial != null  && TutorialCircle  != null && TutorialCircle1 != null )
		{
			iTween.FadeTo(Tutorial, 0.0f, appearDuration);
			iTween.FadeTo(TutorialCircle, 0.0f, appearDuration);
			iTween.FadeTo(TutorialCircle1, 0.0f, appearDuration);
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
