/*
 * Counts player deaths in a level and reports them with the time taken. Update reacts only when
 * Dead changes, so each death logs its position and is counted once, however long Dead stays true.
 * SendData reports the count and elapsed seconds.
 */
using UnityEngine;

public class TrackPlayer : MonoBehaviour {

	GameObject player;

	bool death;
	bool endLevel = false;

	int deathCount = 0;
	float startTime = 0;
	float endTime = 0;
	float curTime = 0;

	// Use this for initialization
	void Start () {
	
		player = GameObject.Find("Player");

		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(death == false)
		{
			if(player != null &&
			   player.GetComponent<PlayerProperties>().Dead == true)
			{
				death = true;
				GA.API.Design.NewEvent("Player Death Position", player.transform.position);
				deathCount ++;
			}
		}
		else
		{
			if(player != null &&
			   player.GetComponent<PlayerProperties>().Dead == false)
			{
				death = false;
			}
		}
	}
	
	public void Reset()
	{
		deathCount = 0;
		// After Reset, the next SendData measures time from the reset.
		startTime = Time.time;
		endTime = 0;
		curTime = 0;
	}
	
	public void SendData()
	{
		// endLevel is never cleared, not even by Reset, so only the first SendData call reports.
		if(endLevel == false)
		{
			endTime = Time.time;
			curTime = endTime - startTime;
	
			GA.API.Design.NewEvent("Player death count", (float)deathCount);
			GA.API.Design.NewEvent("Player time taken on level", curTime);
			endLevel = true;
		}
	}
}
