/*
 * Slides this object to x 15 over two seconds after a one-second delay. After six seconds it jumps
 * to x -15 and slides back to its starting point over three seconds. When that move ends, iTween
 * calls GoToLevel, which loads the next level.
 */
using UnityEngine;

public class TransitionTextAnimation : MonoBehaviour {
	
	bool bSlideOut;
	float timer;

	Vector3 MovePos;
	Vector3 OriginalPos;

	// Use this for initialization
	void Start () {
		OriginalPos = new Vector3(0, 0, -3);
		MovePos = new Vector3 (15, 0, -3);

		iTween.MoveTo (this.gameObject, iTween.Hash ("position", MovePos , "time", 2f, "delay", 1f, "easetype", "linear"));
		bSlideOut = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (bSlideOut) {
				timer += Time.deltaTime;
				// The slide-out is done at about three seconds, so the object rests off to the
				// right for roughly three more seconds before SlideIn runs. Clearing bSlideOut
				// first makes SlideIn run only once.
				if (timer > 6) {
						bSlideOut = false;
						SlideIn ();
				}
		}

	}

	void SlideIn()
	{
		this.gameObject.transform.position = new Vector3(-15, 0, -3);
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", OriginalPos, "time", 3f, "easetype", "linear", "onComplete", "GoToLevel"));
	}

	void GoToLevel()
	{
		Application.LoadLevel ("Alpha_Level11");
	}
}
