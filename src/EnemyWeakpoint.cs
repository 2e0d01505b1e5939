using UnityEngine;

public class EnemyWeakpoint : MonoBehaviour {

	public int health = 3;

	void OnTriggerEnter(Collider other)
	{
		// Stops at 0, so TutorialEnd8Checker can wait for exactly 0.
		if(other.CompareTag("Bullet") && health > 0)
		{
			health--;
		}
	}
}
