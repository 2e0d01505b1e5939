using UnityEngine;

public class miniBoss : MonoBehaviour {
	bool isdead;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (this.gameObject && this.gameObject.GetComponent<EnemyGhost>().health <= 0) {
			moveUp();
		}
	}

	void moveUp()
	{
		// isdead makes the move-back run once, though Update keeps calling this after death.
		if (!isdead)
		{
			isdead = true;
			GameObject pathObj = GameObject.Find("pillarTrigger");
			// Pillars only move back if the fight is flagged as a boss fight.
			if (pathObj.GetComponent<pillarCollider>().isBossFight) {
				pathObj.GetComponent<pillarCollider>().movePillarBack();
			}
		}
	}
}
