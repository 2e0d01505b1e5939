/*
 * Once a "Bullet" enters this trigger, tutorial 4 is marked ended and Tutorial3Ended is cleared on
 * the orb's checker. From then on the three tutorial objects fade to transparent over one second.
 */
using UnityEngine;

public class TutorialEnd4Checker : MonoBehaviour {

	public bool 		Tutorial4Ended;
	public GameObject 	Tutorial4;
	public GameObject 	Tutorial4Circle;
	public GameObject 	Tutorial4Circle1;
	public GameObject	Orb;
	public Tutorial3EndChecker tutorial3checker;

	private float appearDuration = 1f;

	// Use this for initialization
	void Start () {
		Tutorial4Ended = false;
		if (Orb) {
				// Overrides any checker assigned in the inspector whenever Orb is set.
				tutorial3checker = Orb.GetComponent<Tutorial3EndChecker>();
		}
	}

	// Update is called once per frame
	void Update () {
		// A new FadeTo is started on every frame while the flag is set and all three objects
		// exist.
		if (Tutorial4Ended && Tutorial4 != null && Tutorial4Circle != null && Tutorial4Circle1 != null) {
			iTween.FadeTo (Tutorial4, 0f, appearDuration);
			iTween.FadeTo (Tutorial4Circle, 0f, appearDuration);
			iTween.FadeTo (Tutorial4Circle1, 0f, appearDuration);
		}
	}

	void OnTriggerEnter(Collider other) {
		if (other.CompareTag ("Bullet")) {
			Tutorial4Ended = true;
			tutorial3checker.Tutorial3Ended = false;
		}
	}
}
