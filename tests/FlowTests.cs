/*
 * Runs whole scene sequences on a simulated clock. Each test registers level builders with Host,
 * loads one level, moves time forward with Run or Step, and then checks fades, positions, audio
 * and the loaded level name at chosen moments. The builders are lambdas that fill captured locals,
 * so a test can only read a level's objects after that level has loaded. Most timings are checked
 * on both sides of an expected change, so a transition that comes too early or too late fails.
 */
using UnityEngine;
using Xunit;

public class FlowTests : SceneTest
{
	/// <summary>
	/// Sets the renderer's starting alpha, so a later check can tell whether a fade has moved the
	/// value away from where it started.
	/// </summary>
	static GameObject Panel (string name, float alpha)
	{
		GameObject go = Make(name);
		go.AddComponent<Renderer>().material.color = new Color(1, 1, 1, alpha);
		return go;
	}

	static float Alpha (GameObject go) { return go.renderer.material.color.a; }

	/// <summary>
	/// Puts the Theme clip on the AudioSource before adding GlobalBgmPlayer, and returns that
	/// source so volume and isPlaying can be read.
	/// </summary>
	static AudioSource Music ()
	{
		GameObject go = Make("GlobalBgmPlayer");
		go.AddComponent<AudioSource>().clip = new AudioClip("Theme", 300);
		go.AddComponent<GlobalBgmPlayer>();
		return go.audio;
	}

	// Job 7: IntroScreen fades and LoadManager loads, FadeINOUT and GoToLevel load on a key, the text slides to Alpha_Level11.
	[Fact]
	public void IntroTitleStoryAndTransitionLoadInTurn ()
	{
		GameObject logo = null, black = null, text = null;
		Host.Register("Intro", () => { logo = Panel("Logo", 0); IntroScreen s = logo.AddComponent<IntroScreen>(); s.LoadLevelName = "Title"; s.FadeDuration = 1; s.DisplayDuration = 2; });
		Host.Register("Title", () => { black = Panel("blackscreen", 1); Make("Fader").AddComponent<FadeINOUT>().levelToGo = "Story"; });
		Host.Register("Story", () => Make("AnyKey").AddComponent<GoToLevel>().levelToGo = "Transition");
		Host.Register("Transition", () => text = Make("Text").AddComponent<TransitionTextAnimation>().gameObject);
		Host.LoadLevel("Intro");
		// With FadeDuration 1 and DisplayDuration 2, the logo is fully shown at 1.5 s and partly
		// faded at 3.5 s while Intro is still loaded. At 4.2 s it is gone and Title has loaded.
		Host.Run(1.5f);
		Assert.Equal(1, Alpha(logo), 2);
		Host.Run(2);
		Assert.InRange(Alpha(logo), 0.01f, 0.99f);
		Assert.Equal("Intro", Application.loadedLevelName);
		Host.Run(0.7f);
		Assert.Equal(0, Alpha(logo), 2);
		Assert.Equal("Title", Application.loadedLevelName);
		// Title's black screen starts opaque and must be clear within 1.2 s. Only the H press
		// darkens it again, and Story loads between 0.5 s and 1.1 s after the press.
		Host.Run(1.2f);
		Assert.Equal(0, Alpha(black), 2);
		Press(KeyCode.H);
		Host.Run(0.5f);
		Assert.InRange(Alpha(black), 0.1f, 0.99f);
		Assert.Equal("Title", Application.loadedLevelName);
		Host.Run(0.6f);
		Assert.Equal("Story", Application.loadedLevelName);
		// A second of waiting leaves Story loaded, which shows the load comes from the J press.
		// That press changes level within the same call.
		Host.Run(1);
		Assert.Equal("Story", Application.loadedLevelName);
		Press(KeyCode.J);
		Assert.Equal("Transition", Application.loadedLevelName);
		// The text sits at x 15 at 3.2 s and is partway across at 6.5 s. Alpha_Level11 has loaded
		// by 9.3 s.
		Host.Run(3.2f);
		Assert.Equal(15, text.transform.position.x, 1);
		Host.Run(3.3f);
		Assert.InRange(text.transform.position.x, -14.9f, -0.1f);
		Assert.Equal("Transition", Application.loadedLevelName);
		Host.Run(2.8f);
		Assert.Equal("Alpha_Level11", Application.loadedLevelName);
	}

	// Job 7: the ending panel fades in and scrolls, the music fades out and stops, then MainMenu loads.
	[Fact]
	public void EndingScrollsFadesMusicThenReturnsToMenu ()
	{
		GameObject panel = null;
		AudioSource music = null;
		Load("Ending", () => { music = Music(); panel = Panel("EndingPanel", 1); panel.AddComponent<EndingAnimation>(); });
		// One step after loading, the panel has been reset to alpha 0 even though Panel created it
		// opaque.
		Host.Step();
		Assert.Equal(0, Alpha(panel), 2);
		Host.Run(5);
		Assert.Equal(1, Alpha(panel), 2);
		Assert.Equal(43.4f, panel.transform.position.x, 1);
		// From the load: the panel is opaque at x 43.4 by 5 s. The music stays at volume 1 until
		// 12.8 s and is fading at 14 s. The panel reaches x -33 by 16.5 s, the music has stopped
		// by 19.5 s, and at 23.2 s the panel is clear and MainMenu is loaded.
		Host.Run(7.8f);
		Assert.Equal(1, music.volume, 2);
		Host.Run(1.2f);
		Assert.InRange(music.volume, 0.05f, 0.9f);
		Assert.InRange(panel.transform.position.x, -32, 43);
		Host.Run(2.5f);
		Assert.Equal(-33, panel.transform.position.x, 1);
		Host.Run(3);
		Assert.False(music.isPlaying);
		Assert.Equal("Ending", Application.loadedLevelName);
		Host.Run(3.7f);
		Assert.Equal(0, Alpha(panel), 2);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	// Job 7: the skip prompt blinks once input is on, Enter fades screen and music and skips; the cheat loads 8 s after a touch.
	[Fact]
	public void SkipPromptBlinksEnterSkipsAndCheatLoadsAfterTouch ()
	{
		GameObject screen = null, player = null;
		GUICinematicskip skip = null;
		AudioSource music = null;
		Host.Register("Alpha_Level1", () => {
			music = Music();
			screen = Panel("FadeScreen", 0);
			skip = Make("SkipText").AddComponent<GUICinematicskip>();
			skip.gameObject.AddComponent<GUITexture>();
			skip.skipLevel = "Alpha_Level2";
		});
		Host.Register("Alpha_Level2", () => {
			GameObject cheat = Make("Cheat");
			cheat.AddComponent<BoxCollider>().isTrigger = true;
			cheat.AddComponent<goToLevel3_cheat>();
			player = Make("Player", null, "Player");
			player.AddComponent<BoxCollider>();
			player.transform.position = new Vector3(5, 0, 0);
		});
		Host.LoadLevel("Alpha_Level1");
		Host.Run(0.5f);
		Assert.Equal(0, skip.guiTexture.color.a, 2);
		skip.getInput = true;
		// Before getInput is set, the prompt stays invisible. After it is set, the prompt is
		// opaque at 0.9 s, clear at 1.9 s and partway at 2.4 s.
		Host.Run(0.9f);
		Assert.Equal(1, skip.guiTexture.color.a, 2);
		Host.Run(1);
		Assert.Equal(0, skip.guiTexture.color.a, 2);
		Host.Run(0.5f);
		Assert.InRange(skip.guiTexture.color.a, 0.01f, 0.99f);
		Press(KeyCode.Return);
		// Half a second after Enter, both the screen and the music are partly faded and the level
		// has not changed. By 1.1 s Alpha_Level2 has loaded and the music has stopped.
		Host.Run(0.5f);
		Assert.InRange(Alpha(screen), 0.1f, 0.99f);
		Assert.InRange(music.volume, 0.01f, 0.99f);
		Assert.Equal("Alpha_Level1", Application.loadedLevelName);
		Host.Run(0.6f);
		Assert.Equal("Alpha_Level2", Application.loadedLevelName);
		Assert.False(music.isPlaying);
		// The player starts at x 5, away from the cheat trigger at the origin, so moving it there
		// is the touch. The checks at 7.8 s and 8.2 s fall on either side of the 8 second delay.
		player.transform.position = Vector3.zero;
		Host.Run(7.8f);
		Assert.Equal("Alpha_Level2", Application.loadedLevelName);
		Host.Run(0.4f);
		Assert.Equal("Alpha_Level3", Application.loadedLevelName);
	}

	// Job 8: one touch of UITrigger shows the HealthBar and the build index's chapter card by the camera, which fades in and out and parks.
	[Fact]
	public void ChapterCardShowsOnceFollowsCameraThenParks ()
	{
		GameObject cam = null, card = null, zone = null, bar = null, player = null;
		// These levels are registered ahead of Alpha_Level2 and so fix its place among the
		// registered levels. The card's texture, checked as Chapter2, depends on that place.
		Host.Register("Logo", null);
		Host.Register("MainMenu", MainMenu.Build);
		Host.Register("Alpha_Level1", null);
		Load("Alpha_Level2", () => {
			cam = Make("MainCamera");
			cam.transform.position = new Vector3(10, 2, -10);
			card = Panel("ChapterDisplay", 1);
			card.AddComponent<ProgressDisplay>();
			zone = Make("UITrigger", card.transform);
			zone.AddComponent<BoxCollider>().isTrigger = true;
			zone.AddComponent<UITrigger>();
			bar = Make("HealthBar");
			bar.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 128, 16);
			bar.AddComponent<HealthBar>();
			player = Make("Player", null, "Player");
			player.AddComponent<BoxCollider>();
			player.AddComponent<PlayerProperties>();
			player.transform.position = new Vector3(5, 0, 0);
		});
		Host.Step();
		Assert.Equal("Chapter2", card.renderer.material.mainTexture.name);
		Assert.Equal(0, Alpha(card), 2);
		Assert.False(bar.guiTexture.enabled);
		player.transform.position = Vector3.zero;
		Host.Step();
		// The zone object is destroyed by the touch, which fits a card that shows only once.
		Assert.False(zone);
		Assert.True(bar.guiTexture.enabled);
		// The card is placed relative to the camera. A camera at (10, 2, -10) puts it at (25, -4,
		// -5): 15 to the right, 6 lower, at z -5. When the camera moves to x 20, the card follows
		// to x 35.
		Assert.Equal(new Vector3(25, -4, -5), card.transform.position);
		player.GetComponent<PlayerProperties>().TakeDamage(5);
		cam.transform.position = new Vector3(20, 2, -10);
		Host.Run(3.2f);
		Assert.Equal(1, Alpha(card), 2);
		Assert.Equal(new Vector3(35, -4, -5), card.transform.position);
		// Five points of damage halve the 128 pixel bar to 64 pixels.
		Assert.Equal(64, bar.guiTexture.pixelInset.width, 1);
		// The card stays opaque until 12.8 s after the touch and is clear by 15.2 s. Once it has
		// faded, moving the camera to the origin parks it at (0, -100, -5) instead of following.
		Host.Run(9.6f);
		Assert.Equal(1, Alpha(card), 2);
		Host.Run(2.4f);
		Assert.Equal(0, Alpha(card), 2);
		cam.transform.position = Vector3.zero;
		Host.Step();
		Assert.Equal(new Vector3(0, -100, -5), card.transform.position);
	}

	// Job 24: GlobalVar and Global keep their values through a level load; the scene's other objects go.
	[Fact]
	public void GlobalVarAndGlobalSurviveLevelLoad ()
	{
		GameObject cam = null;
		Load("MainMenu", () => { Make("GlobalSettings").AddComponent<GlobalVar>(); Make("Global").AddComponent<Global>(); cam = Make("Camera"); });
		Host.Step();
		GlobalVar settings = GameObject.Find("GlobalSettings").GetComponent<GlobalVar>();
		Global global = GameObject.Find("Global").GetComponent<Global>();
		settings.BGMVolume = 0.3f;
		settings.SFXVolume = 0.6f;
		global.TotalPlayerShoot = 7;
		global.lastHealthValue = 4;
		Load("Alpha_Level1", () => Make("Level"));
		Host.Run(0.1f);
		// Loading the next level destroys the camera made in MainMenu. Both the references taken
		// before the load and fresh lookups by name still read the values that were set.
		Assert.False(cam);
		Assert.Equal(0.3f, GameObject.Find("GlobalSettings").GetComponent<GlobalVar>().BGMVolume);
		Assert.Equal(0.6f, settings.SFXVolume);
		Assert.Equal(7, GameObject.Find("Global").GetComponent<Global>().TotalPlayerShoot);
		Assert.Equal(4, global.lastHealthValue);
	}
}
