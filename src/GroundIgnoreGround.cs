using UnityEngine;

public class GroundIgnoreGround : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider other)
	{
		if(other.CompareTag("Ground"))
		{
			// Contact with a Ground-tagged trigger turns off collisions between the two colliders.
			Physics.IgnoreCollision(collider, other.collider);
		}
	}
}
