using UnityEngine;

public class EnemyGhost : MonoBehaviour {

	public int health = 5;
	public bool isAppear;
	public bool activateEye;

	GameObject valeriusEye;

	void Start ()
	{
		valeriusEye = GameObject.Find("valeriusEye");
	}

	void Update ()
	{
		// Set by the chase cutscene when the orb is hit: Valerius's eye fades in.
		if(activateEye)
		{
			activateEye = false;
			if(valeriusEye)
				iTween.FadeTo(valeriusEye, 1, 1);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// Not clamped: health can go below 0, which callers check with <= 0.
		if(other.CompareTag("Bullet"))
		{
			health--;
		}
	}
}
