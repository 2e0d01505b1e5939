using UnityEngine;

public class die_when_created : MonoBehaviour {
	public float dieTimer = 1;

	// Use this for initialization
	void Start () {
		// Removes the object dieTimer seconds after Start, 1 s by default.
		Destroy(gameObject,dieTimer);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
