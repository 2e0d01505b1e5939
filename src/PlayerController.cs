using UnityEngine;

/// <summary>
/// While RestrictMovement is true, PlayerShoot lets the player neither aim nor shoot.
/// </summary>
public class PlayerController : MonoBehaviour {

	bool restrictMovement = false;

	#region Getter Setter
	public bool RestrictMovement
	{
		get { return restrictMovement; }
		set { restrictMovement = value; }
	}
	#endregion
}
