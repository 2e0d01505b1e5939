/*
 * Scales this object's GUITexture width to the boss's share of health, and shows or hides it
 * together with the child red texture to match activate. Start records the full width and copies
 * the green rect onto the red one. Update then reads health from the target's EnemyGhost each
 * frame, clamps it, and resizes only the green bar.
 */
using UnityEngine;

public class GUIBossHealthBar : MonoBehaviour {

	public int maxHealth = 5;
	public int health = 5;
	
	public GameObject target;
	public bool activate = false;
	
	GUITexture greenbar;
	GUITexture redbar;
	
	float initWidth = 128f;
	
	// Use this for initialization
	void Start () {
	
		greenbar = GetComponent<GUITexture>();
		if(greenbar != null)
			initWidth = greenbar.pixelInset.width;
		
		GameObject reference = transform.FindChild("GuiBossHealthBarRed").gameObject;
		if(reference != null)
			redbar = reference.GetComponent<GUITexture>();
		
		if(redbar != null)
			redbar.pixelInset = greenbar.pixelInset;
		
		if(activate == false)
		{
			if(greenbar != null)
				greenbar.enabled = false;
			if(redbar != null)
				redbar.enabled = false;
		}
		
		if(target != null &&
		   target.GetComponent<EnemyGhost>() != null)
		{
			health = target.GetComponent<EnemyGhost>().health;
			// maxHealth is taken from the target's health at Start, so the bar begins full
			// whatever the inspector values were.
			maxHealth = target.GetComponent<EnemyGhost>().health;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(target != null &&
		   target.GetComponent<EnemyGhost>() != null)
		{
			health = target.GetComponent<EnemyGhost>().health;
		}
		
		if(health < 0)	health = 0;
		else if(health > maxHealth)	health = maxHealth;
		
		if(greenbar != null)
		{
			if(greenbar.enabled == false)
			{
				if(activate == true)
					greenbar.enabled = true;
			}
			else
			{
				if(activate == false)
					greenbar.enabled = false;
			}
		
			// The width is health over maxHealth times the width recorded in Start. For example, 3
			// of 5 with 128 gives 76.8 pixels.
			greenbar.pixelInset = new Rect(greenbar.pixelInset.x, greenbar.pixelInset.y,
				(float)health/(float)maxHealth * initWidth, greenbar.pixelInset.height);
		}
		
		if(redbar != null)
		{
		
			if(redbar.enabled == false)
			{
				if(activate == true)
					redbar.enabled = true;
			}
			else
			{
				if(activate == false)
					redbar.enabled = false;
			}
		}
	}
}
