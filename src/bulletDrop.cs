using UnityEngine;

public class bulletDrop : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The fade and the destroy both take 1 s.
		iTween.FadeTo(this.gameObject, 0, 1);
		Destroy (this.gameObject, 1.0f);

	}
	
	// Update is called once per frame
	void Update () {
		// Points the sprite along its velocity; Atan2 radians converted to degrees.
		float angle = Mathf.Atan2(this.rigidbody.velocity.y,this.rigidbody.velocity.x) * 180/Mathf.PI;
		transform.rotation = Quaternion.Euler(0f,0f,angle);
	}
}
