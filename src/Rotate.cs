/*
 * Rocks this object back and forth without end. iTween rotates it to rotateVector over duration
 * seconds, then back to zero, and each tween's oncomplete starts the other. Start issues the same
 * tween as RotateToTarget to begin the cycle.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	public Vector3 rotateVector = Vector3.zero;
	public float duration = 1f;

	// Use this for initialization
	void Start () {
		iTween.RotateTo(gameObject, iTween.Hash("rotation", rotateVector,
		                                                 "time", duration,
		                                                 "oncomplete", "RotateToOrigin"));
	}
	
	// Update is called once per frame
	void Update () {
	}

	void RotateToTarget()
	{
		iTween.RotateTo(gameObject, iTween.Hash("rotation", rotateVector,
		                                        "time", duration,
		                                        "oncomplete", "RotateToOrigin"));
	}
	
	void RotateToOrigin()
	{
		iTween.RotateTo(gameObject, iTween.Hash("rotation", Vector3.zero,  
		                                        "time", duration,
		                                        "oncomplete", "RotateToTarget"));
	}
}
