using UnityEngine;

public class EnemyGhost : MonoBehaviour {

	public int health = 5;
	public bool isAppear;
	public bool activateEye;

	void OnTriggerEnter(Collider other)
	{
		// Not clamped: health can go below 0, which callers check with <= 0.
		if(other.CompareTag("Bullet"))
		{
			health--;
		}
	}
}
