using UnityEngine;

public class TutorialEnd1Checker : MonoBehaviour
{
	public GameObject Tutorial1;
	bool activate;
	
	float appearDuration = 1.0f;
	
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	void OnTriggerEnter(Collider other)
	{
		// activate latches on the first player touch, so the fade starts only once.
		if(!activate)
		{
			if(other.CompareTag("Player"))
			{
				activate = true;
				
				if(Tutorial1 != null)
				{
					iTween.FadeTo(Tutorial1, 0.0f, appearDuration);
				}
			}
		}
	}
}
