using UnityEngine;

/// <summary>
/// Fades this object in while fullCharge is true and out otherwise; a new fade tween is started
/// every frame.
/// </summary>
public class WeaponFullChargeTrigger : MonoBehaviour
{
    public bool fullCharge;
    public float fadeDuration = 1.0f;

	// Use this for initialization
	void Start ()
    {
        fullCharge = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (fullCharge)
            iTween.FadeTo(gameObject, 1.0f, fadeDuration);
        else
            iTween.FadeTo(gameObject, 0.0f, fadeDuration);

	}
}
