using UnityEngine;

/// <summary>
/// Sets the main camera's orthographic size to this trigger's when the player enters it or when
/// activateCamera is called.
/// </summary>
public class CameraTrigger : MonoBehaviour {

	public float orthographicSize = 10.0f;

	public void activateCamera()
	{
		Camera.main.orthographicSize = orthographicSize;
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			activateCamera();
		}
	}
}
