/*
 * Builds the main menu or a pause menu, then moves a simulated pointer, mouse button and keys to
 * drive the menu buttons and sliders. It checks textures, alphas, positions, sounds and the time
 * scale that follow. Hover turns a button's viewport position and pixel inset into a screen point.
 * Tex makes a centered 128 by 64 texture at a chosen viewport point. Several checks depend on how
 * long the menu's slide and fade animations take, so a test runs Host for a few seconds before it
 * clicks.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	static GameObject F (string name) { return GameObject.Find(name); }

	/// <summary>
	/// Aims at the centre of the button's drawn rectangle. On a 1280 by 720 screen, a button at
	/// (0.5, 0.5) with inset (-64, -32, 128, 64) gives x 640 - 64 + 64 = 640 and y 360 - 32 + 32 =
	/// 360. The step lets the hover be seen.
	/// </summary>
	static void Hover (GameObject button)
	{
		Rect r = button.guiTexture.pixelInset;
		Vector3 p = button.transform.position;
		Host.SetPointer(p.x * Screen.width + r.x + r.width / 2, p.y * Screen.height + r.y + r.height / 2);
		Host.Step();
	}

	static GameObject Tex (string name, Transform parent, float x, float y, float z)
	{
		GameObject go = Make(name, parent);
		go.transform.position = new Vector3(x, y, z);
		// The inset is centered on the object's position, so Hover aims at the position itself.
		go.AddComponent<GUITexture>().pixelInset = new Rect(-64, -32, 128, 64);
		return go;
	}

	// Job 1: the intro reveals the buttons; Start, clicked while the music still fades in, plays the outro, stores the slider volumes and loads the level.
	[Fact]
	public void IntroRevealsButtonsAndStartLoadsLevelWithSliderVolumes ()
	{
		GlobalBgmPlayer bgm = null;
		Load("MainMenu", () => {
			MainMenu.Build();
			GameObject g = Make("GlobalBgmPlayer");
			g.AddComponent<AudioSource>().clip = new AudioClip("Theme", 60);
			bgm = g.AddComponent<GlobalBgmPlayer>();
		});
		// One second in, the buttons are still parked at y -1 and Start is invisible. By 2.5 s
		// they have risen above -0.5 and Start is more than 0.2 opaque.
		Host.Run(1);
		Transform buttons = F("Buttons").transform;
		Assert.Equal(-1, buttons.position.y, 3);
		Assert.Equal(0, F("Start").guiTexture.color.a, 3);
		Host.Run(1.5f);
		Assert.True(buttons.position.y > -0.5f && F("Start").guiTexture.color.a > 0.2f);
		F("MusicSlider").GetComponent<VolumeControl>().MusicVolume = 0.75f;
		// The SFX slider also stores its value in MusicVolume. Start must copy both values into
		// GlobalSettings.
		F("SFXSlider").GetComponent<VolumeControl>().MusicVolume = 0.25f;
		AudioSource menuMusic = F("Camera").audio;
		Click(F("Start"));
		// Start is clicked 2.5 s after the load, while the 60 unit Theme is still fading in. At
		// 4.9 s after the click the buttons are back at y -1, the menu music is almost silent and
		// the background player has stopped. By 5.1 s Alpha_Level1 has loaded.
		Host.Run(4.9f);
		Assert.Equal(-1, buttons.position.y, 3);
		Assert.True(menuMusic.volume < 0.01f);
		Assert.False(bgm.SourceMain.isPlaying);
		Host.Run(0.2f);
		Assert.Equal("Alpha_Level1", Application.loadedLevelName);
		// GlobalSettings is looked up only after the load, so the volumes are read from the object
		// that exists in the new level.
		GlobalVar settings = F("GlobalSettings").GetComponent<GlobalVar>();
		Assert.Equal(0.75f, settings.BGMVolume);
		Assert.Equal(0.25f, settings.SFXVolume);
	}

	// Job 2: Options opens the page and back button, a drag sets the slider, Back or Escape closes it.
	[Fact]
	public void OptionsOpensSliderDragsAndBackOrEscapeCloses ()
	{
		Load("MainMenu", MainMenu.Build);
		Host.Run(4.5f);
		GameObject page = F("OptionsBG"), back = F("BackButton"), music = F("MusicSlider");
		Transform buttons = F("Buttons").transform;
		Click(F("Options"));
		Host.Run(2.5f);
		Assert.Equal(1, page.renderer.material.color.a, 3);
		Assert.Equal(0.1f, back.transform.position.x, 3);
		Assert.Equal(-1, buttons.position.y, 3);
		// A press at (576, 576), a 128 pixel move to the right and a release, one step each, leave
		// the music slider at 0.75. The SFX slider is untouched and stays at 1.
		Host.SetPointer(576, 576);
		Host.SetMouse(true);
		Host.Step();
		Host.SetPointer(704, 576);
		Host.Step();
		Host.SetMouse(false);
		Host.Step();
		Assert.Equal(0.75f, music.GetComponent<VolumeControl>().MusicVolume, 3);
		Assert.Equal(1, F("SFXSlider").GetComponent<VolumeControl>().MusicVolume);
		Click(back);
		// The back sound is chosen at the click itself, before any time passes.
		Assert.Equal("Menu_Back01", F("MenuSound").audio.clip.name);
		// After 5.5 s the page is clear, the back button has left to x -5 and the buttons rest at
		// y -0.03. Escape gives the same closed state.
		Host.Run(5.5f);
		Assert.Equal(0, page.renderer.material.color.a, 3);
		Assert.Equal(-5, back.transform.position.x, 3);
		Assert.Equal(-0.03f, buttons.position.y, 3);
		Click(F("Options"));
		Host.Run(2.5f);
		Press(KeyCode.Escape);
		Host.Run(2.5f);
		Assert.Equal(0, page.renderer.material.color.a, 3);
		Assert.Equal(-0.03f, buttons.position.y, 3);
	}

	// Job 3: Credits scroll up; past CreditsEndPosY they reset, fade out, and the buttons come back; closed early, they stop.
	[Fact]
	public void CreditsScrollThenVanishAndButtonsReturn ()
	{
		Load("MainMenu", MainMenu.Build);
		Host.Run(4.5f);
		GameObject credits = F("CreditsBG"), back = F("BackButton");
		Transform buttons = F("Buttons").transform;
		Click(F("Credits"));
		Host.Run(6);
		// Six seconds after the click, the credits have scrolled to a y between 5.5 and 6.5. The
		// other buttons stay hidden and the back button is shown at y 0.1.
		Assert.InRange(credits.transform.position.y, 5.5f, 6.5f);
		Assert.Equal(1, credits.renderer.material.color.a, 3);
		Assert.Equal(-1, buttons.position.y, 3);
		Assert.Equal(0.1f, back.transform.position.y, 3);
		Host.Run(11);
		// After 17 s in all, the credits are back at y 0 and clear, the buttons are back at rest,
		// and the back button has returned to y -1.
		Assert.Equal(0, credits.transform.position.y, 3);
		Assert.Equal(0, credits.renderer.material.color.a, 3);
		Assert.Equal(-0.03f, buttons.position.y, 3);
		Assert.Equal(-1, back.transform.position.y, 2);
		// Closed early, the credits scroll no further: the options opened next stay.
		Click(F("Credits"));
		Host.Run(2);
		Press(KeyCode.Escape);
		Host.Run(5.5f);
		Click(F("Options"));
		Host.Run(11);
		// Eleven seconds after Options opens, it is still showing. A scroll left over from the
		// closed credits would have brought the buttons back.
		Assert.Equal(-1, buttons.position.y, 3);
		Assert.Equal(0.1f, back.transform.position.x, 3);
	}

	// Job 4: Quit shows the prompt; No hides it and brings the buttons back, Yes quits.
	[Fact]
	public void QuitPromptNoHidesYesQuits ()
	{
		Load("MainMenu", MainMenu.Build);
		Host.Run(4.5f);
		GameObject prompt = F("ConfirmQuitText"), yes = F("Yes");
		// The quit prompt and Yes are hidden until Quit is clicked. Clicking No hides them again
		// at once.
		Assert.False(prompt.guiTexture.enabled || yes.guiTexture.enabled);
		Click(F("Quit"));
		Assert.True(prompt.guiTexture.enabled && yes.guiTexture.enabled && F("No").guiTexture.enabled);
		Click(F("No"));
		Assert.False(prompt.guiTexture.enabled || yes.guiTexture.enabled);
		// No also brings the buttons back to y -0.03 within 3 s, and no quit has been requested.
		Host.Run(3);
		Assert.Equal(-0.03f, F("Buttons").transform.position.y, 3);
		Assert.False(Host.QuitRequested);
		Click(F("Quit"));
		Click(yes);
		Assert.True(Host.QuitRequested);
	}

	// Job 5: Escape pauses and blocks aiming; its entries open their screens; back closes the screens, No the prompt, Yes goes to MainMenu.
	[Fact]
	public void PauseBlocksAimAndItsButtonsCloseScreensOrLeave ()
	{
		PlayerShoot shoot = null;
		GlobalBgmPlayer bgm = null;
		Load("Level", () => {
			GameObject pause = Make("PauseMenu");
			pause.AddComponent<PauseMenu>();
			// All five pause screens share the same centered spot under PauseMenu. Each one is
			// only shown or hidden through its texture's enabled flag.
			foreach (string s in new[] { "PauseScreen", "PauseOptions", "PauseTutorial", "PauseCredits", "PauseConfirmQuit" })
				Tex(s, pause.transform, 0.5f, 0.5f, 1);
			for (int i = 0; i < 4; i++)
				Tex(new[] { "Options", "Tutorial", "Credits", "Quit" }[i], F("PauseScreen").transform, 0.2f + 0.2f * i, 0.9f, 2);
			Tex("Back", F("PauseOptions").transform, 0.1f, 0.1f, 5).AddComponent<BackButon>().ForPauseMenu = true;
			ConfirmButtons c = Tex("Yes", F("PauseConfirmQuit").transform, 0.4f, 0.4f, 5).AddComponent<ConfirmButtons>();
			c.ForPauseMenu = c.ThisIsYesBtn = true;
			c = Tex("No", F("PauseConfirmQuit").transform, 0.6f, 0.4f, 5).AddComponent<ConfirmButtons>();
			c.ForPauseMenu = c.ThisIsNoBtn = true;
			GameObject sound = Make("MenuSound");
			sound.AddComponent<AudioSource>();
			sound.AddComponent<MenuSound>();
			Make("GlobalSettings").AddComponent<GlobalVar>();
			GameObject music = Make("GlobalBgmPlayer");
			music.AddComponent<AudioSource>().clip = new AudioClip("Theme", 60);
			bgm = music.AddComponent<GlobalBgmPlayer>();
			shoot = Shooter().GetComponent<PlayerShoot>();
		});
		Host.Step();
		Host.SetButton("Fire1", true);
		Host.Step();
		// Before the pause, holding Fire1 starts aiming. This is the baseline for the blocked aim
		// checked after Escape.
		Assert.True(shoot.Aim);
		Host.SetButton("Fire1", false);
		Host.Step();
		GameObject screen = F("PauseScreen"), options = F("PauseOptions"), tutorial = F("PauseTutorial"), credits = F("PauseCredits"), quit = F("PauseConfirmQuit");
		Assert.False(screen.guiTexture.enabled);
		Press(KeyCode.Escape);
		Assert.True(F("PauseMenu").GetComponent<PauseMenu>().PauseGame);
		// Escape pauses within the same call: PauseGame is set and timeScale drops to 0.
		Assert.Equal(0, Time.timeScale);
		Assert.True(screen.guiTexture.enabled);
		Host.SetButton("Fire1", true);
		Host.Step();
		Assert.False(shoot.Aim);
		Host.SetButton("Fire1", false);
		Click(F("Options"));
		Click(F("Tutorial"));
		Click(F("Credits"));
		// Options, Tutorial and Credits each open their own screen and none closes another's, so
		// after three clicks all three are showing. A single Back hides every one of them.
		Assert.True(options.guiTexture.enabled && F("Back").guiTexture.enabled && tutorial.guiTexture.enabled && credits.guiTexture.enabled);
		Assert.False(quit.guiTexture.enabled);
		Click(F("Back"));
		Assert.False(options.guiTexture.enabled || F("Back").guiTexture.enabled || tutorial.guiTexture.enabled || credits.guiTexture.enabled);
		Click(F("Quit"));
		Assert.True(quit.guiTexture.enabled && F("Yes").guiTexture.enabled);
		Click(F("No"));
		Assert.False(quit.guiTexture.enabled || F("Yes").guiTexture.enabled);
		// No closes the prompt but the game stays paused.
		Assert.Equal(0, Time.timeScale);
		Click(F("Quit"));
		// The music is still playing just before Yes. Yes loads MainMenu, restores timeScale 1 and
		// stops the background player.
		Assert.True(bgm.SourceMain.isPlaying);
		Click(F("Yes"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.False(bgm.SourceMain.isPlaying);
	}

	// Job 6: hovering swaps each kind of button's texture with a sound; a screen under 720 px shrinks them.
	[Fact]
	public void ButtonsSwapTextureOnHoverAndShrinkOnShortScreens ()
	{
		Load("MainMenu", MainMenu.Build);
		Host.Run(4.5f);
		GameObject start = F("Start"), back = F("BackButton");
		AudioSource sound = F("MenuSound").audio;
		Hover(start);
		Assert.Equal("Start_Selected", start.guiTexture.texture.name);
		Assert.Equal("Menu_Hover01", sound.clip.name);
		Assert.True(sound.isPlaying);
		// Moving the pointer to (0, 700), away from Start, puts its default texture back.
		Host.SetPointer(0, 700);
		Host.Step();
		Assert.Equal("Start_Default", start.guiTexture.texture.name);
		Click(F("Quit"));
		Hover(F("Yes"));
		Assert.Equal("Yes_Selected", F("Yes").guiTexture.texture.name);
		Click(F("No"));
		Host.Run(2.5f);
		Click(F("Options"));
		Host.Run(2.5f);
		Hover(back);
		Assert.Equal("Back_Selected", back.guiTexture.texture.name);
		// A 360 pixel high screen shrinks Start to a 128 by 32 inset and Back to 64 by 32, both
		// anchored at (0, 0).
		Host.SetScreen(1280, 360);
		Host.Step();
		Assert.Equal(new Rect(0, 0, 128, 32), start.guiTexture.pixelInset);
		Assert.Equal(new Rect(0, 0, 64, 32), back.guiTexture.pixelInset);
	}
}
