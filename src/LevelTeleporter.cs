using UnityEngine;

/// <summary>
/// Portal to levelToGo. PortalAnimationScript reads and clears isMoving and isCollide.
/// </summary>
public class LevelTeleporter : MonoBehaviour {

	public string levelToGo = string.Empty;
	public bool isMoving;
	public bool isCollide;

	GameObject soundWorld;

	// Use this for initialization
	void Start () {
		soundWorld = GameObject.Find("SoundWorld");
		isMoving = true;
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			isCollide = true;
			if(soundWorld)
				soundWorld.GetComponent<SoundEnvironment>().PlayerTeleport();
			Application.LoadLevel(levelToGo);
		}
	}
}
