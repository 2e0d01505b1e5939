/*
 * A falling drop that, on touching "Ground", spawns the "blueparticle" resource for three seconds
 * and destroys itself. On a "Mushroom" it first animates and stuns the PoisonMushroom.
 */
using UnityEngine;

public class WaterDrop : MonoBehaviour {

	GameObject BlueParticle;

	// Use this for initialization
	void Start () {
		BlueParticle = Resources.Load("blueparticle") as GameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		if (other.CompareTag("Ground")) {
			MonoBehaviour.print(other);
			GameObject Blue_Particle =  Instantiate(BlueParticle, transform.position, Quaternion.identity ) as GameObject;
			Destroy(Blue_Particle.gameObject, 3);
			Destroy(this.gameObject);
		}

		if (other.CompareTag("Mushroom")) {
			// Assumes every "Mushroom"-tagged collider carries a PoisonMushroom.
			other.GetComponent<PoisonMushroom>().AnimateMushroom();
			other.GetComponent<PoisonMushroom>().TurnMushroomStun();
			GameObject Blue_Particle =  Instantiate(BlueParticle, transform.position, Quaternion.identity ) as GameObject;
			Destroy(Blue_Particle.gameObject, 3);
			Destroy(this.gameObject);
		}

		// Stops physics contact between this drop and bullets or the player.
		if (other.CompareTag("Bullet") || other.CompareTag("Player")) {
			Physics.IgnoreCollision(this.collider, other.collider);
		}
	}
}
