using UnityEngine;

public class EnemyWallChaser : MonoBehaviour {

	public bool isActive;
	public bool dialogEnded;
	public float speed = 3f;

	GameObject player;
	EnemyGhost ghost;

	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player");
		ghost = GetComponent<EnemyGhost>();
	}
	
	// Update is called once per frame
	void Update () {
		// Destroyed once the ghost is dead; chaserAnimationScript waits for this object to be gone.
		if(ghost != null && ghost.health <= 0)
		{
			Destroy(gameObject);
			return;
		}

		// The wall only chases along x, keeping its own height and depth.
		if(isActive && dialogEnded && player != null)
		{
			Vector3 pos = transform.position;
			pos.x = Mathf.MoveTowards(pos.x, player.transform.position.x, speed * Time.deltaTime);
			transform.position = pos;
		}
	}
}
