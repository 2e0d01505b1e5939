/*
 * Checks which audio sources play, at what volume and when, by building scenes in code with sound
 * and music components. Each test loads a scene, advances time with Host.Step or Host.Run, and
 * finds sources by object name or by clip name. Handler sets up a BgmHandler whose clips end up on
 * the GlobalBgmPlayer that Bgm finds by name. Each test calls Bgm only after at least one step
 * following the load. Plays searches a component's own object and its children, so it also matches
 * sources created while the scene runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : SceneTest
{
	/// <summary>
	/// playStart makes the handler begin the main clip by itself. second and end may be null, as
	/// the Level2 load passes. delay is the start delay in seconds that the later waits are timed
	/// against.
	/// </summary>
	static BgmHandler Handler (AudioClip main, AudioClip second, AudioClip end, float delay)
	{
		BgmHandler h = Make("BGM").AddComponent<BgmHandler>();
		h.bgmMain = main; h.bgmSecond = second; h.bgmEnd = end; h.startDelay = delay; h.playStart = true;
		return h;
	}

	/// <summary>
	/// Finds the player by name on each call, so comparing results across a load with Assert.Same
	/// shows the same instance survived it.
	/// </summary>
	static GlobalBgmPlayer Bgm () { return GameObject.Find("GlobalBgmPlayer").GetComponent<GlobalBgmPlayer>(); }

	/// <summary>
	/// Passing awake false leaves the clip idle, so a check that it plays later shows a component
	/// started it after the delay being tested.
	/// </summary>
	static AudioSource At (string name, AudioClip clip, bool awake = true)
	{
		AudioSource a = Make(name).AddComponent<AudioSource>();
		a.clip = clip; a.playOnAwake = awake;
		return a;
	}

	// A source under c holding a clip named so is playing at this volume.
	static void Plays (Component c, string clip, float volume)
	{
		// First throws when no source matches, so a missing clip fails the test. StartsWith lets a
		// name prefix such as Drip match. The volume must equal the given value exactly.
		AudioSource a = c.GetComponentsInChildren<AudioSource>().First(s => s.clip != null && s.clip.name.StartsWith(clip));
		Assert.True(a.isPlaying, clip);
		Assert.Equal(volume, a.volume);
	}

	// Job 9: the handler makes the shared player, plays main and second at GlobalVar's volume, and the player carries over a load.
	[Fact]
	public void MusicPlaysFollowsVolumeAndCarriesOver ()
	{
		AudioClip main = new AudioClip("Main", 60), second = new AudioClip("Second", 60), next = new AudioClip("Next", 60);
		GlobalVar settings = null;
		BgmHandler h = null;
		// GlobalVar is built in the same scene so its volume setting is present when the handler
		// runs. The end clip lasts only 5 seconds.
		Load("Level1", () => { settings = Make("GlobalSettings").AddComponent<GlobalVar>(); h = Handler(main, second, new AudioClip("End", 5), 0); });
		Host.Step();
		GlobalBgmPlayer p = Bgm();
		Assert.True(p.SourceMain.isPlaying);
		Assert.Same(main, p.SourceMain.clip);
		// The volume changes between steps, so the next step must copy 0.5 onto both the main and
		// second sources.
		settings.BGMVolume = 0.5f;
		h.playSecond = true;
		Host.Step();
		Assert.True(p.SourceSecond.isPlaying);
		Assert.Same(second, p.SourceSecond.clip);
		Assert.Equal(0.5f, p.SourceMain.volume);
		Assert.Equal(0.5f, p.SourceSecond.volume);
		// The end cue is set just before the next load. After Level2 loads, the end track must
		// still play on the carried-over player while main and second have stopped.
		h.playEnd = true;
		Host.Step();
		Load("Level2", () => Handler(next, null, null, 1));
		Host.Step();
		Assert.Same(p, Bgm());
		Assert.False(p.SourceMain.isPlaying || p.SourceSecond.isPlaying);
		Assert.True(p.SourceEnd.isPlaying);
		// Level2's handler waits 1 second, so after 1.1 seconds the new main clip is playing, the
		// 5-second end clip has stopped, and the 0.5 volume set in Level1 still applies.
		Host.Run(1.1f);
		Assert.False(p.SourceEnd.isPlaying);
		Assert.Same(next, p.SourceMain.clip);
		Assert.True(p.SourceMain.isPlaying);
		Assert.Equal(0.5f, p.SourceMain.volume);
	}

	// Job 9: the end cue waits for the interval boundary, then the end track plays while the main track fades and stops.
	[Fact]
	public void EndCueWaitsForInterval ()
	{
		BgmHandler h = null;
		// With an interval of 2, the cue set at about 0.5 seconds should fire at the 2-second
		// boundary.
		Load("Level", () => { h = Handler(new AudioClip("Main", 60), null, new AudioClip("End", 10), 0); h.bgmEndTimeInterval = 2; });
		Host.Step();
		GlobalBgmPlayer p = Bgm();
		Host.Run(0.5f);
		h.playEndOnCue = true;
		// At about 1.8 seconds, short of the boundary, nothing has changed and main is still at
		// full volume.
		Host.Run(1.3f);
		Assert.False(p.SourceEnd.isPlaying);
		Assert.Equal(1f, p.SourceMain.volume);
		// At about 2.1 seconds the end track plays while main is still on but fading.
		Host.Run(0.3f);
		Assert.True(p.SourceEnd.isPlaying);
		Assert.True(p.SourceMain.isPlaying);
		Assert.True(p.SourceMain.volume < 1f);
		// At about 3.3 seconds the fade has finished and main has stopped, while the 10-second end
		// clip plays on.
		Host.Run(1.2f);
		Assert.False(p.SourceMain.isPlaying);
		Assert.True(p.SourceEnd.isPlaying);
	}

	// Job 10: the logo music waits its start delay, carries into the menu and fades out after fadeOutDelay; one without a source stops no other.
	[Fact]
	public void LogoMusicPlaysAfterDelayAndFades ()
	{
		AudioSource a = null;
		Load("Logo", () => {
			// A GlobalOpening with no AudioSource sits beside the real one; the later checks show
			// it leaves that one alone.
			Make("Silent").AddComponent<GlobalOpening>();
			a = At("Opening", new AudioClip("Logo", 30), false);
			a.gameObject.AddComponent<GlobalOpening>().startdelay = 2;
		});
		// With startdelay 2, the source is silent at 1.9 seconds and playing by 2.1 seconds.
		Host.Run(1.9f);
		Assert.False(a.isPlaying);
		Host.Run(0.2f);
		Assert.True(a.isPlaying);
		// MainMenu is loaded directly rather than through Load, and the logo source must keep
		// playing across it.
		Host.LoadLevel("MainMenu");
		// At 8.2 seconds after the load, the fade has begun but not finished. One more second
		// brings the volume to exactly 0.
		Host.Run(8.2f);
		Assert.True(a.isPlaying);
		Assert.InRange(a.volume, 0.01f, 0.99f);
		Host.Run(1f);
		Assert.Equal(0f, a.volume);
	}

	// Job 11: SoundEnvironment's effects at GlobalVar's SFX volume, chapter 4 switching the music, a poison drop's splash, CrystalShooterSound with its own clips.
	[Fact]
	public void WorldSoundsPlayAtSfxVolume ()
	{
		AudioClip second = new AudioClip("Second", 60);
		GlobalVar settings = null;
		SoundEnvironment env = null;
		CrystalShooterSound crystal = null;
		Load("Alpha_Level4", () => {
			settings = Make("GlobalSettings").AddComponent<GlobalVar>();
			env = Make("SoundWorld").AddComponent<SoundEnvironment>();
			// Ten clips, fx0 to fx9. Names checked later such as ArrowImpact, Rock_Fall, Totem5
			// and ObjAppear4 are not in this array, so the components must get them some other
			// way.
			env.SFXClips = Enumerable.Range(0, 10).Select(i => new AudioClip("fx" + i, 30)).ToArray();
			env.PoisonDropSFXClips = new[] { new AudioClip("Drip", 30), new AudioClip("Drip", 30) };
			Handler(new AudioClip("Main", 60), second, null, 0);
			Make("PoisonDrop").AddComponent<PoisonDrop>();
			Make("Ground", null, "Ground").AddComponent<BoxCollider>().transform.position = new Vector3(0, -2, 0);
			crystal = At("Crystal", null).gameObject.AddComponent<CrystalShooterSound>();
		});
		Host.Step();
		// The SFX volume is set between steps, before any effect is triggered, so every check
		// below expects 0.4.
		settings.SFXVolume = 0.4f;
		Host.Step();
		env.PlayDoorSFX(); env.PlayDoorCloseSFX(); env.PlayDoorOpenSFX(); env.PlayerTeleport(); env.PlayArrowHitWall(); env.PlayRockHitSFX(); crystal.PlayShootSfx();
		// Plays only proves that some source with each clip is playing at 0.4, not which call
		// started it.
		foreach (string clip in new[] { "fx0", "fx6", "fx7", "fx8", "ArrowImpact", "Rock_Fall" }) Plays(env, clip, 0.4f);
		Plays(crystal, "MissileSFX", 0.4f);
		var heard = new System.Collections.Generic.HashSet<string>();
		// Sixty rounds give calls whose clip can vary the chance to produce each expected one. The
		// union gathers every clip heard at 0.4, and the Superset check needs Totem5, ObjAppear4
		// and Rock_Fall2 among them.
		for (int i = 0; i < 60; i++) {
			env.PlayCubePuzzleSFX(); env.PlayWorldAppearSFX(); env.PlayRockHitSFX();
			heard.UnionWith(env.GetComponentsInChildren<AudioSource>().Where(a => a.isPlaying && a.volume == 0.4f).Select(a => a.clip.name));
		}
		Assert.Superset(new System.Collections.Generic.HashSet<string> { "Totem5", "ObjAppear4", "Rock_Fall2" }, heard);
		// An inspector array of fewer than five shots picks only from its own.
		crystal.shootClip = new[] { new AudioClip("Shot", 30) };
		for (int i = 0; i < 20; i++) crystal.PlayShootSfx();
		Plays(crystal, "Shot", 0.4f);
		// Wall_Rise_C4 must sound at once. After 1.1 seconds the second track plays on the shared
		// player, and the poison drop's splash has played.
		env.PlayChapter4Sequence();
		Plays(env, "Wall_Rise_C4", 0.4f);
		Host.Run(1.1f);
		Assert.Same(second, Bgm().SourceSecond.clip);
		Assert.True(Bgm().SourceSecond.isPlaying);
		Assert.Null(GameObject.Find("poison(Clone)"));
		// The drip plays at volume 1, not at the 0.4 SFX volume.
		Plays(GameObject.Find("PoisonSoundFX").transform, "Drip", 1f);
	}

	// Job 11: SoundAmbience, the boss zone (TriggerBossBGM, MainCamAudioSrc), the dialog click (DialogsfxScript), L10_BGM_Manager's end on its interval, L5CinematicBGM's delay.
	[Fact]
	public void LevelSoundsAndMusicCues ()
	{
		GUIDialogHandler dialog = null;
		L10_BGM_Manager l10 = null;
		AudioSource cam = null, l5 = null;
		GameObject player = null;
		Load("Alpha_Level10", () => {
			cam = At("MainCamera", null);
			cam.transform.position = new Vector3(-60, 3, -10);
			cam.gameObject.AddComponent<MainCamAudioSrc>().bossMusic = new AudioClip("Boss", 60);
			GameObject amb = Make("Ambience");
			// VolumeCtrl 0.3 is the volume the cave ambience is expected to play at after the
			// first step.
			amb.AddComponent<SoundAmbience>().VolumeCtrl = 0.3f;
			At("CaveAmbience", new AudioClip("Cave", 60)).transform.parent = amb.transform;
			At("WaterAmbience", new AudioClip("Water", 60)).transform.parent = amb.transform;
			player = Make("Player", null, "Player");
			player.AddComponent<BoxCollider>().transform.position = new Vector3(20, 0, 0);
			GameObject zone = Make("BossZone");
			zone.AddComponent<BoxCollider>().isTrigger = true;
			zone.AddComponent<TriggerBossBGM>().transform.position = new Vector3(30, 0, 0);
			dialog = Make("Dialog").AddComponent<GUIDialogHandler>();
			dialog.DialogPath = "Data/DialogTest.xml";
			dialog.gameObject.AddComponent<DialogsfxScript>();
			l10 = Make("L10").AddComponent<L10_BGM_Manager>();
			l10.BossBGM = new AudioClip("BossBGM", 60); l10.EndBGM = new AudioClip("EndBGM", 60); l10.BGM_Interval = 2; l10.fadeOutDuration = 0.5f;
			l5 = At("L5", new AudioClip("Cinematic", 1), false);
			l5.gameObject.AddComponent<L5CinematicBGM>().delayAmt = 2;
		});
		Host.Step();
		// The camera stands at (-60, 3, -10). The ambience takes the camera's x and y but keeps z
		// at 0.
		Assert.Equal(new Vector3(-60, 3, 0), GameObject.Find("CaveAmbience").transform.position);
		Plays(GameObject.Find("Ambience").transform, "Cave", 0.3f);
		// Both music calls start at once, so the later waits add up against BGM_Interval 2 and
		// fadeOutDuration 0.5.
		l10.PlayBossBGM();
		l10.TransitToEndBGM();
		// The player starts at x 20, outside the boss zone at 30; moving it in must start the boss
		// clip on the camera's source at volume 1.
		player.transform.position = new Vector3(30, 0, 0);
		Host.Step();
		Plays(cam, "Boss", 1f);
		dialog.Activate = true;
		Host.Run(0.2f);
		Rect r = Host.Drawn.First(d => d.kind == "Button").rect;
		// Drawn rects measure y from the top of the screen, so the centre is flipped to pointer
		// space as Screen.height - r.y - r.height / 2.
		Host.SetPointer(r.x + r.width / 2, Screen.height - r.y - r.height / 2);
		Host.SetMouse(true);
		// The button is held down through two steps before the click sound is checked.
		Host.Step();
		Host.Step();
		Plays(cam, "Menu_Click02", 1f);
		Host.SetMouse(false);
		AudioSource boss = GameObject.Find("BossBGM_GO").audio, end = GameObject.Find("EndBGM_GO").audio;
		// With everything started near time 0, about 1.8 seconds have passed here, short of the
		// 2-second boundary: the end clip is silent and the boss clip is at full volume.
		Host.Run(1.6f);
		Assert.False(end.isPlaying);
		Assert.Equal(1f, boss.volume);
		// Past the boundary the end clip plays and the boss clip is fading. Half a second more,
		// matching fadeOutDuration, and the boss clip has stopped. By then the L5 clip has passed
		// its 2-second delay and is playing.
		Host.Run(0.3f);
		Assert.True(end.isPlaying);
		Assert.InRange(boss.volume, 0.01f, 0.99f);
		Host.Run(0.5f);
		Assert.False(boss.isPlaying);
		Assert.True(l5.isPlaying);
	}
}
