/*
 * Sets isActive when a collider tagged Bullet enters the trigger.
 */
using UnityEngine;

public class OrbTrigger : MonoBehaviour {

	public bool isActive;

	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Bullet"))
		{
			isActive = true;
		}
	}
}
