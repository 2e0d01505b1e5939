using UnityEngine;

public class deathTimer : MonoBehaviour {
	public float deathTime = 4f;
	
	// Use this for initialization
	void Start () {
		// Removes the object deathTime seconds after Start, 4 s by default.
		Destroy(gameObject, deathTime);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
