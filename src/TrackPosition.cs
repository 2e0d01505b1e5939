using UnityEngine;

public class TrackPosition : MonoBehaviour {

	public bool isActive = false;
	public float maxTimer = 1;
	float trackTimer = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(isActive)
		{
			trackTimer += Time.deltaTime;

			if(trackTimer >= maxTimer)
			{
				// One event per maxTimer seconds, named by the object name plus "Position".
				GA.API.Design.NewEvent(name + "Position", transform.position);
				trackTimer = 0;
			}
		}
	}
}
