using UnityEngine;
using Xunit;

public class CutsceneTests : SceneTest
{
	// Counts the music player's fade-outs of its main source, as iTween reports them to the object.
	class MainFades : MonoBehaviour
	{
		public int count;
		/// <summary>
		/// iTween sends its oncomplete message to the tweened object unless oncompletetarget names
		/// another, so a fade whose oncomplete names this method lands here when it finishes.
		/// </summary>
		void OnFadeoutSourceMainComplete () { count++; }
	}

	/// <summary>
	/// Any object whose animation or bones an assert reads needs a SkeletonAnimation, which
	/// Skeleton later finds by name.
	/// </summary>
	static GameObject Spine (string name)
	{
		GameObject g = Make(name);
		g.AddComponent<SkeletonAnimation>();
		return g;
	}

	/// <summary>
	/// Looks the object up by name on each call rather than holding a reference.
	/// </summary>
	static Spine.Skeleton Skeleton (string name) { return GameObject.Find(name).GetComponent<SkeletonAnimation>().skeleton; }

	/// <summary>
	/// Reads the player's flag fresh each time, so an assert sees its state at that frame.
	/// </summary>
	static bool Cinematic { get { return GameObject.Find("Player").GetComponent<PlayerProperties>().CinematicMode; } }

	[Fact]
	public void Level1RunsThroughDialogsCaptureDoorAndChapter ()
	{
		// The Load callback fills these in, and the asserts after it use them.
		GameObject p = null, cam = null, bar = null, card = null;
		Host.Register("MainMenu", () => { });
		Host.Register("Intro", () => { });
		Load("Alpha_Level1", () => {
			p = DialogTests.Basics();
			p.AddComponent<SkeletonAnimation>();
			p.AddComponent<PlayerAnimation>();
			cam = Make("MainCamera", null, "MainCamera");
			cam.AddComponent<Camera>();
			cam.AddComponent<SmoothCamera2D>();
			Make("PlayerFocus").AddComponent<PlayerFocus>();
			Spine("Siri").AddComponent<SiriAnimationScript>();
			Spine("door").AddComponent<DoorAnimationScript>();
			Make("level1_bg_1").AddComponent<Renderer>();
			Make("Exclam_Mark").AddComponent<Renderer>();
			Make("snow");
			card = Make("ChapterDisplay");
			card.AddComponent<Renderer>();
			card.AddComponent<ProgressDisplay>();
			bar = Make("HealthBar");
			bar.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 128, 16);
			bar.AddComponent<HealthBar>();
			// These two triggers carry the sizes read back later: 7 once the first dialog has been
			// walked through, and 12 when the chapter card shows.
			Make("CameraTrigger_walking").AddComponent<CameraTrigger>().orthographicSize = 7;
			Make("CameraTrigger_to_orginal").AddComponent<CameraTrigger>().orthographicSize = 12;
			GameObject a = Make("Level1_animation");
			a.AddComponent<BoxCollider>().isTrigger = true;
			a.AddComponent<Level1_animation>().enableAnimation = true;
			// Zones sit at x 10, 20 and 90, and only the first two name files. The later asserts
			// still expect the Level1_2 to Level1_4 paths to appear.
			DialogTests.Zone("Dialog0", "Data/Level1_0.xml", 10);
			DialogTests.Zone("Dialog1", "Data/Level1_1.xml", 20).dialog1 = true;
			DialogTests.Zone("Dialog2", string.Empty, 90, true).dialog2 = true;
			DialogTests.Zone("Dialog3", string.Empty, 90).dialog3 = true;
			DialogTests.Zone("Dialog4", string.Empty, 90).dialog4 = true;
		});
		// Summon is given a length of 2. The 3.1 second run after it starts is expected to end
		// cinematic mode.
		Skeleton("Player").Data.AnimationLengths["Summon"] = 2;
		Host.Step();
		Assert.Equal("Holding", Skeleton("Siri").Animation);
		Assert.False(bar.guiTexture.enabled);
		// Moving the player to x 10 enters the first dialog zone, and two clicks go through its
		// lines.
		p.transform.position = new Vector3(10, 0, 0);
		Host.Step();
		DialogTests.Next();
		DialogTests.Next();
		Host.Step();
		Assert.Equal(7f, Camera.main.orthographicSize);
		Assert.Equal("Walk", Skeleton("Player").Animation);
		p.transform.position = new Vector3(20, 0, 0);
		Host.Step();
		DialogTests.Next();
		DialogTests.Next();
		Host.Step();
		Assert.Null(GameObject.Find("snow"));
		int waited = 0;
		// Counts frames until the next dialog activates, giving up at 600. The count must land
		// between 290 and 310 steps.
		for (; waited < 600 && !DialogTests.Gui.Activate; waited++) Host.Step();
		Assert.InRange(waited, 290, 310);
		Assert.NotEqual(0f, Skeleton("Player").FindBone("neck").rotation);
		Assert.Equal("Data/Level1_2.xml", DialogTests.Gui.DialogPath);
		// From here on, time advances in seconds: Siri wonders at 4.1 s, capture follows at 5.1 s,
		// and the focus move and door close are done by 13.0 s.
		Host.Run(4.1f);
		Assert.Equal("Wondering", Skeleton("Siri").Animation);
		Assert.Equal(10f, Skeleton("Player").FindBone("neck").rotation);
		Host.Run(1f);
		Assert.Equal("Captured", Skeleton("Siri").Animation);
		Assert.Equal(0f, GameObject.Find("Exclam_Mark").renderer.material.color.a);
		Host.Run(7.9f);
		// Exact equality, so the focus move is expected to be finished by now.
		Assert.Equal(new Vector3(-103f, 9.34f, 0), GameObject.Find("PlayerFocus").transform.position);
		Assert.Equal("Close", Skeleton("door").Animation);
		Assert.Equal("Data/Level1_3.xml", DialogTests.Gui.DialogPath);
		DialogTests.Next();
		DialogTests.Next();
		Host.Run(4f);
		Assert.Equal("Data/Level1_4.xml", DialogTests.Gui.DialogPath);
		DialogTests.Next();
		Host.Step();
		Assert.Equal("Chanting", Skeleton("Player").Animation);
		DialogTests.Next();
		Host.Step();
		Assert.Equal("Summon", Skeleton("Player").Animation);
		// Summon shows the health bar, hidden at the start, while cinematic mode is still on.
		Assert.True(bar.guiTexture.enabled && Cinematic);
		Host.Run(3.1f);
		Assert.False(Cinematic);
		Assert.Equal(12f, Camera.main.orthographicSize);
		Assert.Equal("Chapter1", card.renderer.material.mainTexture.name);
		Assert.True(card.renderer.material.color.a > 0);
		// The chapter card is expected 15 units right of the camera, compared to one decimal
		// place.
		Assert.Equal(cam.transform.position.x + 15, card.transform.position.x, 1);
	}

	/// <summary>
	/// Fires a Bullet from (0,1,0) at 20 units a second toward the target. Aimed at the orb at
	/// (10,5,0), the direction is (10,4,0) over about 10.77, giving a velocity near (18.57, 7.43,
	/// 0). The cast needs Resources to find Bullet.prefab, since only that extension yields a
	/// GameObject.
	/// </summary>
	static void Shoot (Vector3 at)
	{
		Vector3 from = new Vector3(0, 1, 0);
		GameObject b = (GameObject)GameObject.Instantiate(Resources.Load("Bullet"), from, Quaternion.identity);
		b.rigidbody.velocity = (at - from).normalized * 20f;
	}

	[Fact]
	public void ChaseRunsFromOrbThroughDialogsAndChaserToPortal ()
	{
		GameObject p = null, wall = null, portal = null;
		GlobalBgmPlayer bgm = null;
		Load("Alpha_Level12", () => {
			p = DialogTests.Basics();
			GameObject orb = Make("OrbTrigger_chaser");
			orb.transform.position = new Vector3(10, 5, 0);
			orb.AddComponent<SphereCollider>().isTrigger = true;
			orb.AddComponent<OrbTrigger>();
			wall = Make("EnemyGhost_wall_of_flesh");
			wall.transform.position = new Vector3(-15, 0, 0);
			wall.AddComponent<BoxCollider>().size = new Vector3(2, 20, 1);
			wall.AddComponent<EnemyGhost>();
			wall.AddComponent<EnemyWallChaser>();
			AudioSource s = wall.AddComponent<AudioSource>();
			s.clip = new AudioClip("boss", 5);
			s.playOnAwake = false;
			wall.AddComponent<SoundEnemy>();
			DialogTests.Zone("TriggerDialog", string.Empty, 90, true);
			DialogTests.Zone("TriggerDialog_end", string.Empty, 90);
			portal = Spine("LevelTeleporter");
			portal.transform.position = new Vector3(50, 50, 0);
			portal.AddComponent<BoxCollider>().isTrigger = true;
			portal.AddComponent<LevelTeleporter>().levelToGo = "Alpha_Level13";
			portal.AddComponent<PortalAnimationScript>();
			GameObject g = Make("GlobalBgmPlayer");
			g.AddComponent<AudioSource>().clip = new AudioClip("main", 60);
			bgm = g.AddComponent<GlobalBgmPlayer>();
			bgm.bgmSecond = new AudioClip("second", 60);
			g.AddComponent<MainFades>();
			Make("valeriusEye").AddComponent<Renderer>();
			Make("chaser").AddComponent<chaserAnimationScript>();
		});
		Host.Step();
		Shoot(new Vector3(10, 5, 0));
		GameObject eye = GameObject.Find("valeriusEye");
		// The eye starts fully transparent and is expected above half alpha one second after the
		// orb is hit.
		Assert.Equal(0, eye.renderer.material.color.a);
		Host.Run(1f);
		Assert.True(eye.renderer.material.color.a > 0.5f && Cinematic);
		Assert.Equal("data/Level12.xml", DialogTests.Gui.DialogPath);
		// By now the main source is expected to play the second clip, after exactly one fade-out
		// of the main source has completed.
		Assert.True(bgm.SourceMain.clip == bgm.bgmSecond && bgm.SourceMain.isPlaying);
		Assert.Equal(1, bgm.GetComponent<MainFades>().count);
		Host.Run(7.5f);
		Assert.True(eye.renderer.material.color.a < 0.01f);
		Assert.False(Cinematic);
		Assert.True(wall.audio.isPlaying);
		Assert.True(wall.transform.position.x > -15);
		// Five level shots toward x -20, 0.2 s apart, hit the advancing wall. A second later the
		// wall is expected gone and the end dialog up.
		for (int i = 0; i < 5; i++) {
			Shoot(new Vector3(-20, 1, 0));
			Host.Run(0.2f);
		}
		Host.Run(1f);
		Assert.False(wall);
		Assert.Equal("data/Level12_1.xml", DialogTests.Gui.DialogPath);
		Host.Run(3f);
		// The portal, placed at (50,50,0), is expected at (5,0,0) three seconds later.
		Assert.Equal(new Vector3(5, 0, 0), portal.transform.position);
		Assert.Equal("PortalMoving", Skeleton("LevelTeleporter").Animation);
		Assert.True(Cinematic);
		DialogTests.Next();
		DialogTests.Next();
		Assert.False(Cinematic);
		// Stepping onto the portal once the dialog is over loads the level named in levelToGo.
		p.transform.position = portal.transform.position;
		Host.Step();
		Assert.Equal("Alpha_Level13", Application.loadedLevelName);
	}
}
