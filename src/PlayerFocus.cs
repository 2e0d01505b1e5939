using UnityEngine;

/// <summary>
/// The camera's target. It stays on the player; while Animate is true it drifts ahead of the player
/// by up to leadOffset. After MoveByCode it holds where it was sent until Animate is set or
/// ResetPosition is called.
/// </summary>
public class PlayerFocus : MonoBehaviour {

	public Vector3 leadOffset = new Vector3(5.0f, 0, 0);
	public float leadSpeed = 2.0f;

	GameObject player;
	Vector3 offset = Vector3.zero;
	bool animate = false;
	bool moveByCode = false;

	#region Getter Setter
	public bool Animate
	{
		get { return animate; }
		set {
				animate = value;
				moveByCode = false;
			}
	}
	#endregion

	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player");
	}

	// Update is called once per frame
	void Update () {
		if(moveByCode)
			return;

		// The lead grows by leadSpeed units per second, e.g. 5 units ahead after 2.5 s by default.
		if(animate)
			offset = Vector3.MoveTowards(offset, leadOffset, leadSpeed * Time.deltaTime);
		else
			offset = Vector3.zero;

		transform.position = player.transform.position + offset;
	}

	/// <summary>
	/// Moves the focus to position over time seconds, then calls method on target.
	/// </summary>
	public void MoveByCode(Vector3 position, float time, GameObject target, string method)
	{
		moveByCode = true;
		iTween.MoveTo(gameObject, iTween.Hash("position", position, "time", time, "oncompletetarget", target, "oncomplete", method));
	}

	public void ResetPosition()
	{
		moveByCode = false;
		offset = Vector3.zero;
		transform.position = player.transform.position;
	}
}
