/*
 * Once followGameObject receives an object, this effect follows that object's x and y at z 0.5.
 * When the followed object is gone, the ParticleSystem is stopped (or the object destroyed if it
 * has none) and destruction is scheduled after five seconds. Objects tagged "Particle_Bleed"
 * destroy themselves after three seconds.
 */
using UnityEngine;

public class particle_glow_script : MonoBehaviour {

	private GameObject myFollower;
	private bool followerDetected;



	// Use this for initialization
	void Start () {
		if(this.gameObject.tag == "Particle_Bleed"){
			Destroy(this.gameObject, 3.0f);
		}
	}
	
	public void followGameObject(GameObject follower)
	{
		// A null argument leaves any earlier follower in place.
		if (follower == null) {
			return;
				}
		myFollower = follower;
		followerDetected = true;
	}

	public void fade_destroy()
	{
		if (this.gameObject.GetComponent<ParticleSystem> ()) {
						this.gameObject.GetComponent<ParticleSystem> ().Stop ();
		}
		else
			Destroy(this.gameObject);
	}

	// Update is called once per frame
	void Update () {
		if (followerDetected) {
			if(myFollower == null) {
				fade_destroy();
				// Runs every frame after the follower is gone, so Stop and the delayed Destroy are
				// requested repeatedly.
				Destroy(this.gameObject, 5);
			}
			else
				this.gameObject.transform.position = new Vector3(myFollower.transform.position.x, myFollower.transform.position.y, 0.5f);	// follow gameObject z at 0.5f
		}


	}
}
