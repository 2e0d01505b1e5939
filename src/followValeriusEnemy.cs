/*
 * Keeps this object at a fixed offset from the object named Valerius while its EnemyGhost is not
 * appearing. setPosition must run first, since it captures both the target and the offset.
 */
using UnityEngine;

public class followValeriusEnemy : MonoBehaviour {
	private GameObject enemyToFollow;
	private bool boolIsHit = false;
	private Vector3 padding;

	// Use this for initialization
	void Start () {
		
	}

	public void setPosition(){
		enemyToFollow = GameObject.Find("Valerius");
		padding = gameObject.transform.position-enemyToFollow.transform.position;
	}

	// Update is called once per frame
	void Update () {
		if(!gameObject.GetComponent<EnemyGhost>().isAppear && enemyToFollow){

			Vector3 pos = enemyToFollow.transform.position + padding;
			pos.z = 0;
			this.transform.position = pos;
	    }
	}
}
