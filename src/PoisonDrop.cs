/*
 * Spawns the poison prefab at this object's position, then waits duration seconds before spawning
 * again, and repeats this for as long as it runs. With the default of 3, a drop appears about
 * every 3 seconds.
 */
using UnityEngine;

public class PoisonDrop : MonoBehaviour {

	public GameObject poison;
	public float duration = 3f;
	float durationTimer = 0;

	bool bDrop = true;
	// Use this for initialization
	void Start () 
	{
        if ( poison == null)
        {
            poison = Resources.Load("poison") as GameObject;
        }
	}

	void createDrop()
	{
		// Without a prefab, bDrop stays true and a spawn is attempted every frame.
		if(poison != null)
		{
			Instantiate(poison, transform.position, Quaternion.identity);
			bDrop = false;
		}
	}
	// Update is called once per frame
	void Update () 
	{
		if (bDrop)
		{
			createDrop();
		}
		else
		{
			if(durationTimer >= duration)
			{
				durationTimer = 0;
				bDrop = true;

			}
			durationTimer += Time.deltaTime;
		}
	}
}
