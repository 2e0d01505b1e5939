/*
 * After a "Bullet" enters, the child HangingCrystal drops a shard, and one "WaterDroplet" resource
 * spawns 1.5 units below at once. From then on another droplet spawns there each time more than
 * Duration seconds pass.
 */
using UnityEngine;

public class WaterSource : MonoBehaviour {

	GameObject WaterDroplets;
	float Timer;
	public float Duration = 2f;
	public bool isLeakWater;
	// Use this for initialization
	void Start () {
		WaterDroplets = Resources.Load("WaterDroplet") as GameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if (isLeakWater) {
			Timer += Time.deltaTime;
			// With Duration 2, a droplet appears on the first frame the total passes 2 s. The
			// timer then restarts at 0, dropping any leftover time.
			if(Timer > Duration) {
				Timer = 0;
				Vector3 pos = transform.position + new Vector3(0, -1.5f, 0);
				Instantiate(WaterDroplets, pos, Quaternion.identity );
			}
		}
	}

	void StartLeak() {
		isLeakWater = true;
	}

	void OnTriggerEnter(Collider other) {
		if (other.collider.CompareTag("Bullet")) {
			StartLeak();
			gameObject.GetComponentInChildren<HangingCrystal>().DropShard();
			Vector3 pos = transform.position + new Vector3(0, -1.5f, 0);
			Instantiate(WaterDroplets, pos, Quaternion.identity );
		}
	}
}
