using UnityEngine;

public class triggerChangeCheck : MonoBehaviour
{
	public bool change;

	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	/// <summary>
	/// change latches true and nothing here resets it; other scripts read it.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			change = true;
		}
	}
	
}
