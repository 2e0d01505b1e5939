using UnityEngine;

/// <summary>
/// Turns by RotationSpeed times ReverseRotation over 1000 seconds; ReverseRotation of -1 spins the
/// other way.
/// </summary>
public class CircleLogo : MonoBehaviour {
	public int RotationSpeed = 10;
	public int ReverseRotation = 1;
	
	// Use this for initialization
	void Start () {
		Vector3 rot = (new Vector3(0f, 0f, RotationSpeed) * ReverseRotation);
		float duration = 1000f;
		iTween.RotateBy(gameObject, rot, duration);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
