using UnityEngine;

/// <summary>
/// Hidden until ShowHealthBar is called; then the GUITexture's width follows the player's health.
/// </summary>
public class HealthBar : MonoBehaviour {

	bool activate = false;
	int maxHealth = 10;
	float initWidth = 128f;

	GUITexture bar;
	PlayerProperties playerProperties;

	// Use this for initialization
	void Start () {
		bar = GetComponent<GUITexture>();
		initWidth = bar.pixelInset.width;

		GameObject player = GameObject.Find("Player");
		if(player != null)
			playerProperties = player.GetComponent<PlayerProperties>();

		// Max is the player's health at start, so the bar begins full.
		if(playerProperties != null)
			maxHealth = playerProperties.Health;
	}

	// Update is called once per frame
	void Update () {
		bar.enabled = activate;

		if(playerProperties != null)
		{
			// Clamped so the width stays between 0 and initWidth.
			int health = playerProperties.Health;
			if(health < 0)	health = 0;
			else if(health > maxHealth)	health = maxHealth;
			bar.pixelInset = new Rect(bar.pixelInset.x, bar.pixelInset.y,
				(float)health/(float)maxHealth * initWidth, bar.pixelInset.height);
		}
	}

	public void ShowHealthBar()
	{
		activate = true;
	}
}
