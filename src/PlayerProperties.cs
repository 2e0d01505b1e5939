using UnityEngine;

/// <summary>
/// The player's state: cinematic mode, which the cutscenes and dialogs turn on and off, and health.
/// </summary>
public class PlayerProperties : MonoBehaviour {

	public bool cinematicMode = false;

	int health = 10;
	PlayerShoot playerShoot;

	#region Getter Setter
	/// <summary>
	/// Turning cinematic mode on also drops any shot being charged. The public field skips that.
	/// </summary>
	public bool CinematicMode
	{
		get { return cinematicMode; }
		set {
				cinematicMode = value;
				if(cinematicMode && playerShoot != null)
					playerShoot.CinematicMode();
			}
	}

	public bool Dead
	{
		get { return health <= 0; }
	}

	public int Health
	{
		get { return health; }
	}
	#endregion

	// Use this for initialization
	void Start () {
		playerShoot = GetComponent<PlayerShoot>();
	}

	public void TakeDamage(int damage)
	{
		health -= damage;
	}
}
