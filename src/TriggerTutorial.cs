using UnityEngine;

public class TriggerTutorial : MonoBehaviour {

	public GameObject tutorial;
	public float appearDuration = 1f;
	bool activate;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnTriggerEnter (Collider other)
	{
		// Fades the tutorial in on the first player entry only; later entries do nothing.
		if (!activate && other.CompareTag ("Player"))
		{
			activate = true;
			
			if (tutorial != null)
			{
				iTween.FadeTo (tutorial, 1, appearDuration);
			}
		}
	}
}
