// The MainMenu scene as the host builds it: the objects the menu scripts find by name, with the real
// classes and the inspector values a scene would hold. Positions of GUITextures are viewport
// fractions; insets are pixels on a 1280x720 screen.
using UnityEngine;

/// <summary>
/// Build is the callback Program registers with Host under "MainMenu". Make, Texture and Button are
/// its helpers.
/// </summary>
public static class MainMenu
{
	public static void Build ()
	{
		// OptionsPage and QuitSplash look this object up by the name "Move" to reach MenuIntro.
		var move = Make("Move", null, Vector3.zero);
		move.AddComponent<MenuIntro>().MusicFadeSpeed = 0.15f;

		// With no rotation or scale, a child's world position is this offset plus its local
		// position. For example, Start sits at (0.53, -0.55, 1), below the viewport.
		var buttons = Make("Buttons", null, new Vector3(-0.03f, -1f, 0));
		ButtonLogic start = Button("Start", buttons, 0.45f);
		start.ThisIsStartBtn = true;
		start.startLevelName = "Alpha_Level1";
		Button("Options", buttons, 0.35f).ThisIsOptionsBtn = true;
		Button("Credits", buttons, 0.25f).ThisIsCreditsBtn = true;
		Button("Quit", buttons, 0.15f).ThisIsQuitBtn = true;

		var options = Make("OptionsBG", null, Vector3.zero);
		// The page starts fully transparent, and OptionsPage fades it in.
		options.AddComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
		options.AddComponent<OptionsPage>();
		foreach (GameObject slider in new[] { Texture("MusicSlider", options, new Vector3(0.5f, 0.8f, 2), 256, 32), Texture("SFXSlider", options, new Vector3(0.5f, 0.9f, 2), 256, 32) }) {
			slider.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0);
			slider.AddComponent<VolumeControl>();
		}

		var credits = Make("CreditsBG", null, Vector3.zero);
		credits.AddComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
		CreditsPage page = credits.AddComponent<CreditsPage>();
		page.OriginalPosY = 0;
		page.ScrollSpeed = 12;

		var quit = Texture("ConfirmQuitText", null, new Vector3(0.5f, 0.7f, 3), 512, 64);
		quit.AddComponent<QuitSplash>();
		Texture("Yes", quit, new Vector3(0.4f, 0.6f, 3), 128, 64).AddComponent<ConfirmButtons>().ThisIsYesBtn = true;
		Texture("No", quit, new Vector3(0.6f, 0.6f, 3), 128, 64).AddComponent<ConfirmButtons>().ThisIsNoBtn = true;

		// An x of -5 puts the back button far left of the viewport.
		Texture("BackButton", null, new Vector3(-5f, 0.1f, 4), 128, 64).AddComponent<BackButon>();
		var sound = Make("MenuSound", null, Vector3.zero);
		sound.AddComponent<AudioSource>();
		sound.AddComponent<MenuSound>();
		// MenuSound finds this object by name to read SFXVolume.
		Make("GlobalSettings", null, Vector3.zero).AddComponent<GlobalVar>();

		var cam = Make("Camera", null, new Vector3(0, 0, -10));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		AudioSource music = cam.AddComponent<AudioSource>();
		music.clip = new AudioClip("MenuTheme", 120f);
		music.loop = true;
		music.volume = 0.05f;

		foreach (string name in new[] { "CircleBig", "CircleSmall", "IrisWord", "Moving", "Background", "DarkenBG" })
			Make(name, null, Vector3.zero).AddComponent<Renderer>();
	}

	static GameObject Make (string name, GameObject parent, Vector3 position)
	{
		var go = new GameObject(name);
		// The parent is set before the position, so the position is in world space.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = position;
		return go;
	}

	// A GUITexture centred on its position.
	static GameObject Texture (string name, GameObject parent, Vector3 position, float width, float height)
	{
		var go = Make(name, parent, position);
		// The inset is centred on the position: a width of 256 gives an inset x of -128.
		go.AddComponent<GUITexture>().pixelInset = new Rect(-width / 2, -height / 2, width, height);
		return go;
	}

	static ButtonLogic Button (string name, GameObject buttons, float y)
	{
		GameObject button = Texture(name, buttons, Vector3.zero, 256, 64);
		// This overwrites the zero position with one relative to the Buttons parent.
		button.transform.localPosition = new Vector3(0.56f, y, 1);
		return button.AddComponent<ButtonLogic>();
	}
}
