/*
 * Uses iTween to slide its object from its Start position by an offset and back. The closed flag
 * makes repeated Close or Open calls do nothing.
 */
using UnityEngine;

public class EnemyMinionSpawner : MonoBehaviour {

	Vector3 openPos;
	bool closed;

	// Use this for initialization
	void Start () {
		openPos = transform.position;
	}

	public void Close (Vector3 amount, float duration) {
		if(!closed)
		{
			closed = true;
			iTween.MoveTo(gameObject, openPos + amount, duration);
		}
	}

	public void Open (float duration) {
		if(closed)
		{
			closed = false;
			iTween.MoveTo(gameObject, openPos, duration);
		}
	}
}
