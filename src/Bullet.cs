using UnityEngine;

/// <summary>
/// An arrow. PlayerShoot sets its type and life; a poison or stun mushroom it passes through
/// changes its type.
/// </summary>
public class Bullet : MonoBehaviour {

	public enum ArrowType
	{
		NORMAL,
		NORMAL_STRONG,
		POISON,
		STUN
	}

	public ArrowType arrowType = ArrowType.NORMAL;

	/// <summary>
	/// The arrow is destroyed after the given seconds.
	/// </summary>
	public void SetDie(float seconds)
	{
		Destroy(gameObject, seconds);
	}

	public void ChangeToPoison()
	{
		arrowType = ArrowType.POISON;
	}

	public void ChangeToStun()
	{
		arrowType = ArrowType.STUN;
	}
}
