using UnityEngine;

public class PillarFemaleEye : MonoBehaviour {

	public Vector3 moveAmount;
	public float moveDuration = 1f;

	Vector3 openPos;
	bool closed;

	// Use this for initialization
	void Start () {
		openPos = transform.position;
	}

	/// <summary>
	/// Moves by moveAmount from the open position; does nothing if already closed.
	/// </summary>
	public void Close () {
		if(!closed)
		{
			closed = true;
			iTween.MoveTo(gameObject, openPos + moveAmount, moveDuration);
		}
	}

	/// <summary>
	/// Moves back to the open position; does nothing if already open, so calling it every frame is safe.
	/// </summary>
	public void Open () {
		if(closed)
		{
			closed = false;
			iTween.MoveTo(gameObject, openPos, moveDuration);
		}
	}
}
