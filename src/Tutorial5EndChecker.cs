/*
 * Once a Bullet-tagged collider enters this trigger, fades Tutorial5 and both circle objects to
 * transparent over one second. All three must be assigned, and the fade is reissued on every later
 * frame.
 */
using UnityEngine;

public class Tutorial5EndChecker : MonoBehaviour
{
	public bool Tutorial5Ended;
	public GameObject Tutorial5;
	public GameObject Tutorial5Circle;
	public GameObject Tutorial5Circle1;
	
	float appearDuration = 1.0f;
	
	// Use this for initialization
	void Start()
	{
		Tutorial5Ended = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		if(Tutorial5Ended && Tutorial5 != null  && Tutorial5Circle  != null && Tutorial5Circle1 != null )
		{
			iTween.FadeTo(Tutorial5, 0.0f, appearDuration);
			iTween.FadeTo(Tutorial5Circle, 0.0f, appearDuration);
			iTween.FadeTo(Tutorial5Circle1, 0.0f, appearDuration);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Bullet"))
		{
			Tutorial5Ended = true;
		}
	}
}
