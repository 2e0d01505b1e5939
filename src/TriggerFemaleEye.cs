/*
 * On the player's first entry, every "Pillar" object is closed and every "Spawner" is closed,
 * using a move amount and duration read from the pillars. While the player's PlayerProperties
 * reports Dead, Update reopens them every frame and clears triggered, so the next entry fires
 * again.
 */
using UnityEngine;

public class TriggerFemaleEye : MonoBehaviour {
	
	bool triggered;
	GameObject[] pillarList;
	GameObject[] enemySpawnerList;
	GameObject player;
	// Use this for initialization
	void Start () {
		// Both lists are captured once here; objects destroyed later are skipped by the null
		// checks in the loops.
		pillarList = GameObject.FindGameObjectsWithTag ("Pillar");
		enemySpawnerList = GameObject.FindGameObjectsWithTag("Spawner");
		player = GameObject.Find ("Player");
	}
	
	// Update is called once per frame
	void Update () {
		// This block repeats on every frame for as long as Dead stays true.
		if (player != null && player.GetComponent<PlayerProperties> () != null 
			&& player.GetComponent<PlayerProperties> ().Dead) 
		{
			triggered = false;
			Vector3 moveAmount = Vector3.zero;
			float moveDuration = 0;

			foreach(GameObject obj in pillarList)
			{
				if(obj != null)
				{
					obj.GetComponent<PillarFemaleEye>().Open ();
					// Only the last non-null pillar's values survive the loop; with no pillars,
					// moveDuration stays 0.
					moveAmount = obj.GetComponent<PillarFemaleEye>().moveAmount;
					moveDuration = obj.GetComponent<PillarFemaleEye>().moveDuration;
				}
			}
			foreach(GameObject obj in enemySpawnerList)
			{
				if(obj != null)
				{
					obj.GetComponent<EnemyMinionSpawner>().Open (moveDuration);
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (!triggered && other.CompareTag("Player"))
		{
			triggered = true;

			Vector3 moveAmount = Vector3.zero;
			float moveDuration = 0;
			foreach(GameObject obj in pillarList)
			{
				if(obj != null)
				{
					obj.GetComponent<PillarFemaleEye>().Close ();
					// As in Update, the spawners get the last non-null pillar's moveAmount and
					// moveDuration, or Vector3.zero and 0 when no pillar exists.
					moveAmount = obj.GetComponent<PillarFemaleEye>().moveAmount;
					moveDuration = obj.GetComponent<PillarFemaleEye>().moveDuration;
				}
			}

			foreach(GameObject obj in enemySpawnerList)
			{
				if(obj != null)
				{
					obj.GetComponent<EnemyMinionSpawner>().Close (moveAmount, moveDuration);
				}
			}
		}
	}
}
