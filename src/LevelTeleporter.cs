using UnityEngine;

/// <summary>
/// Portal to levelToGo. PortalAnimationScript reads and clears isMoving and isCollide. The level's
/// TrackPlayer, on an object named "TrackPlayer", sends its data as the player enters.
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
			GameObject trackPlayer = GameObject.Find("TrackPlayer");
			if(trackPlayer)
				trackPlayer.GetComponent<TrackPlayer>().SendData();
			Application.LoadLevel(levelToGo);
		}
	}
}
