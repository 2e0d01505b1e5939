/*
 * detectPlayer stays true while the player is inside this trigger. It is cleared on exit, or in
 * Update as soon as the player is at least notDetectDistance away from this object.
 */
using UnityEngine;

public class TriggerPlayer : MonoBehaviour {

	public bool gizmoToggle = true;
	public bool detectPlayer;
	public float notDetectDistance = 1;
	GameObject player;
	Transform playerTransform;
	
	
	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player");
		if (player != null)
		{
			playerTransform = player.transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (detectPlayer && playerTransform != null)
		{
			// The test is >=, so with notDetectDistance 1 a player exactly 1.0 units away already
			// counts as not detected.
			if (Vector3.Distance (playerTransform.position, transform.position) >= notDetectDistance)
			{
				detectPlayer = false;
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Player"))
		{
			detectPlayer = true;
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		if (other.CompareTag ("Player"))
		{
			detectPlayer = true;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.CompareTag ("Player"))
		{
			detectPlayer = false;
		}
	}

	/// <summary>
	/// Draws the notDetectDistance radius in the editor while gizmoToggle is on.
	/// </summary>
	void OnDrawGizmos ()
	{
		if (gizmoToggle)
		{
			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere (transform.position, notDetectDistance);
		}
	}


	
}
