using UnityEngine;

/// <summary>
/// Volume slider of the options screen; dragging across its GUITexture sets MusicVolume from 0 at
/// the left edge to 1 at the right. Used for both the music and the SFX slider.
/// </summary>
public class VolumeControl : MonoBehaviour {
	[Range(0,1)]
	public float MusicVolume = 1;
	
	void OnMouseDrag()
	{
		// Screen rect of the texture: its position is a fraction of the screen, the inset is in
		// pixels, e.g. x 0.5 and inset x -100 on a 1280 screen gives a left edge of 540.
		float left = transform.position.x * Screen.width + guiTexture.pixelInset.x;
		MusicVolume = Mathf.Clamp01((Input.mousePosition.x - left) / guiTexture.pixelInset.width);
	}
}
