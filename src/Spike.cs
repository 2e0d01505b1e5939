/*
 * Damages a Player-tagged collider by damageValue on contact, then disables this collider for
 * cooldownDuration seconds so one touch counts once.
 */
using UnityEngine;
using System.Collections;

public class Spike : MonoBehaviour
{
	const float FULL_ALPHA = 1;
	
	public int damageValue = 2;
	
	public float cooldownDuration = 2;
	public float cooldownFadeAmount = 0.5f;
	public float cooldownTime = 0.5f;

	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{

	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			other.GetComponent<PlayerProperties>().TakeDamage(damageValue);
			StartCoroutine(Cooldown());
		}
		else
		{
			// Non-player colliders are told to ignore this collider from then on.
			Physics.IgnoreCollision(other.collider, collider);
		}
	}
	
	public IEnumerator Cooldown()
	{
		collider.enabled = false;
		yield return new WaitForSeconds(cooldownDuration);
		collider.enabled = true;
	}
}
