/*
 * Once a Bullet-tagged collider enters this trigger, fades Tutorial2 and Tutorial2Circle to
 * transparent over one second. Both must be assigned, and the fade is reissued on every later
 * frame.
 */
using UnityEngine;

public class Tutorial2EndChecker : MonoBehaviour
{
	public bool Tutorial2Ended;
	public GameObject Tutorial2;
	public GameObject Tutorial2Circle;
	
	float appearDuration = 1.0f;
	
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		if(Tutorial2Ended && Tutorial2 != null && Tutorial2Circle != null)
		{
			iTween.FadeTo(Tutorial2, 0.0f, appearDuration);
			iTween.FadeTo(Tutorial2Circle, 0.0f, appearDuration);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Bullet"))
		{
			Tutorial2Ended = true;
		}
	}
}
