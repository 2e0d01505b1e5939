using UnityEngine;

public class followEnemy : MonoBehaviour {
	public GameObject enemyToFollow;
	public Vector3 padding;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// When the enemy is unset or destroyed, the object stays where it is.
		if(enemyToFollow){

			Vector3 pos = enemyToFollow.transform.position + padding;
			// Z is forced to 0, whatever the enemy's z or the padding.
			pos.z = 0;
			this.transform.position = pos;
	    }
	}
}
