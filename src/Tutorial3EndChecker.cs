/*
 * Once a Bullet-tagged collider enters this trigger, fades Tutorial3 and both circle objects up to
 * full alpha over one second. All three must be assigned, and the fade is reissued on every later
 * frame.
 */
using UnityEngine;

public class Tutorial3EndChecker : MonoBehaviour
{
	public bool Tutorial3Ended;
	public GameObject Tutorial3;
	public GameObject Tutorial3Circle;
	public GameObject Tutorial3Circle1;
	
	float appearDuration = 1.0f;
	
	// Use this for initialization
	void Start()
	{
		Tutorial3Ended = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		if(Tutorial3Ended && Tutorial3 != null  && Tutorial3Circle  != null && Tutorial3Circle1 != null )
		{
			iTween.FadeTo(Tutorial3, 1.0f, appearDuration);
			iTween.FadeTo(Tutorial3Circle, 1.0f, appearDuration);
			iTween.FadeTo(Tutorial3Circle1, 1.0f, appearDuration);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Bullet"))
		{
			Tutorial3Ended = true;
		}
	}
}
