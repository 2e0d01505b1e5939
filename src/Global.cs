/*
 * Holds the last health value, a health-saved flag and player death, jump and shoot counters.
 * Start marks the object DontDestroyOnLoad, so these values carry across level loads.
 */
using UnityEngine;

public class Global : MonoBehaviour {

	public int lastHealthValue = 10;
	bool healthSaved = false;
	
	int totalPlayerDeath = 0;
	int totalPlayerShoot = 0;
	int totalPlayerJump = 0;
	
	public bool HealthSaved
	{
		get { return healthSaved; }
		set { healthSaved = value; }
	}
	
	public int TotalPlayerDeath
	{
		get { return totalPlayerDeath; }
		set { totalPlayerDeath = value; }
	}
	
	public int TotalPlayerJump
	{
		get { return totalPlayerJump; }
		set { totalPlayerJump = value; }
	}
	
	public int TotalPlayerShoot
	{
		get { return totalPlayerShoot; }
		set { totalPlayerShoot = value; }
	}
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
