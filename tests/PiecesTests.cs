// Jobs 18-20: cutscene pieces, Spine characters and tutorials.
using System.Linq;
using UnityEngine;
using Xunit;

public class PiecesTests : SceneTest
{
	static GameObject F (string name) { return GameObject.Find(name); }
	static Spine.Skeleton S (GameObject go) { return go.GetComponent<SkeletonAnimation>().skeleton; }
	static float A (GameObject go) { return go.renderer.material.color.a; }

	/// <summary>
	/// Places a named, tagged object at (x, y, 0). Spot adds a trigger box and the given component
	/// there.
	/// </summary>
	static GameObject At (string name, float x, float y, string tag = "Untagged") { GameObject go = Make(name, null, tag); go.transform.position = new Vector3(x, y, 0); return go; }
	static T Spot<T> (string name, float x, float y) where T : Component { return Trigger(At(name, x, y)).AddComponent<T>(); }

	static GUIDialogHandler Gui () { return F("GuiDialogHandler").GetComponent<GUIDialogHandler>(); }
	static GameObject Trigger (GameObject go) { go.AddComponent<BoxCollider>().isTrigger = true; return go; }
	static GameObject Skel (string name, float y) { GameObject go = At(name, 0, y); go.AddComponent<SkeletonAnimation>(); return go; }

	/// <summary>
	/// The player body has a box collider and a rigidbody without gravity, so a velocity set by a
	/// test moves it in a straight line across triggers.
	/// </summary>
	static GameObject Body (float x) { GameObject go = At("Player", x, 0, "Player"); go.AddComponent<BoxCollider>(); go.AddComponent<Rigidbody>().useGravity = false; return go; }

	static GameObject Sign (string name, float alpha, float x = 0, float y = 0) { GameObject go = At(name, x, y); go.AddComponent<Renderer>().material.color = new Color(1, 1, 1, alpha); return go; }

	/// <summary>
	/// Finds the SoundWorld child source that holds the given clip. This shows which sound effect
	/// was played.
	/// </summary>
	static AudioSource Source (AudioClip clip) { return F("SoundWorld").GetComponentsInChildren<AudioSource>().First(s => s.clip == clip); }

	static void Shoot (string target)
	{
		// The arrow starts 2 units left of the target and moves at 20 units per second. It reaches
		// the target after about 0.1 s, well before SetDie(0.5) ends it.
		var arrow = (GameObject)Object.Instantiate(Resources.Load("Bullet"), F(target).transform.position - new Vector3(2, 0, 0), Quaternion.identity);
		arrow.rigidbody.velocity = new Vector3(20, 0, 0);
		arrow.GetComponent<Bullet>().SetDie(0.5f);
	}

	[Fact]
	public void Level8TriggerWalksPlayerAndHangerStrikes ()
	{
		Load("Alpha_Level8", () => {
			GameObject p = Body(-2);
			p.AddComponent<PlayerProperties>();
			p.AddComponent<SkeletonAnimation>();
			p.AddComponent<PlayerAnimation>();
			Make("PlayerFocus").AddComponent<PlayerFocus>();
			Spot<Level8Animation>("Level8Trigger", 0, 0);
			Make("blood_particle").AddComponent<ParticleSystem>();
			SmoothCamera2D sc = Make("MainCamera").AddComponent<SmoothCamera2D>();
			sc.cameraFollowX = sc.cameraFollowY = false;
			Sign("Hanger", 1, -253.2f, -10).AddComponent<hanger_extra>();
		});
		GameObject player = F("Player"), hanger = F("Hanger"), cam = F("MainCamera");
		hanger_extra h = hanger.GetComponent<hanger_extra>();
		// Making Hit one second long fixes when the struck player's animation ends.
		S(player).Data.AnimationLengths["Hit"] = 1;
		// From x -2 at 5 units per second, the player reaches the trigger at the origin in about
		// 0.4 s.
		player.rigidbody.velocity = new Vector3(5, 0, 0);
		Host.Run(1);
		// Within a second the trigger has been destroyed. The player is walking in cinematic mode
		// and the focus has moved more than a unit ahead of it.
		Assert.True(player.GetComponent<PlayerProperties>().CinematicMode);
		Assert.True(F("PlayerFocus").transform.position.x - player.transform.position.x > 1);
		Assert.Equal("Walk", S(player).Animation);
		Assert.Null(F("Level8Trigger"));
		Assert.Equal(0, A(hanger));
		h.appear();
		Host.Run(1.1f);
		Assert.Equal(1, A(hanger));
		h.attack();
		// Within 3.1 s of attack, the hanger has dropped to y -16. The player plays Hit, blood
		// particles run and the camera has moved. A second later the hanger is back at y -10.
		Host.Run(3.1f);
		Assert.Equal(-16, hanger.transform.position.y, 1);
		Assert.Equal("Hit", S(player).Animation);
		Assert.True(F("blood_particle").particleSystem.isPlaying);
		Assert.NotEqual(0, cam.transform.position.x);
		Host.Run(1);
		Assert.Equal(-10, hanger.transform.position.y, 2);
		h.disappear();
		Host.Run(0.6f);
		Assert.Equal(0, A(hanger));
	}

	[Fact]
	public void CrystalCrossAndScriptTextFade ()
	{
		Load("Alpha_Level8", () => {
			Body(-3);
			Sign("Crystal", 0, 0, 20).AddComponent<crystal_Cinematic>();
			Sign("Cross", 1, 0, 30).AddComponent<cross>();
			Trigger(Sign("Text", 1)).AddComponent<script_text>();
		});
		GameObject crystal = F("Crystal"), text = F("Text"), player = F("Player"), cr = F("Cross");
		crystal_Cinematic c = crystal.GetComponent<crystal_Cinematic>();
		Host.Step();
		Assert.Equal(0, A(text));
		c.setAppear();
		Host.Run(0.6f);
		Assert.Equal(1, A(crystal));
		c.setAttack();
		Host.Run(1.3f);
		// The crystal's attack ends at (-253.2, -16, 0), the same point the hanger reaches in its
		// strike.
		Assert.Equal(new Vector3(-253.2f, -16, 0), crystal.transform.position);
		cr.GetComponent<cross>().startFadeInOut();
		Host.Run(0.5f);
		// Sampled 0.5, 1.5, 2.5 and 3.5 s after the start, the cross alpha goes low, high, low,
		// high, so the fade repeats about every two seconds.
		for (int i = 0; i < 4; i++, Host.Run(1)) Assert.True(i % 2 == 0 ? A(cr) < 0.45f : A(cr) > 0.95f);
		// From x -3 at 10 units per second, the player crosses the text trigger at the origin
		// within about 0.3 s and is far past it by the first check.
		player.rigidbody.velocity = new Vector3(10, 0, 0);
		Host.Run(2.5f);
		Assert.True(A(text) > 0.99f);
		Host.Run(1.5f);
		// The text is held fully opaque at 4 s after the crossing and is clear again at 6.5 s.
		Assert.Equal(1, A(text));
		Host.Run(2.5f);
		Assert.Equal(0, A(text));
		player.rigidbody.velocity = Vector3.zero;
		// Putting the player back on the trigger does not bring the text back, so it shows only
		// once.
		player.transform.position = Vector3.zero;
		Host.Run(2);
		Assert.Equal(0, A(text));
	}

	/// <summary>
	/// Loads a level holding a player, Siri and, unless dialogs is false, the dialog handler. It
	/// gives her Beginning, Talking and SittingDown a length of one second each.
	/// </summary>
	static Spine.Skeleton Siri (string level, bool dialogs = true)
	{
		Load(level, () => {
			Make("Player").AddComponent<PlayerProperties>();
			if (dialogs) Make("GuiDialogHandler").AddComponent<GUIDialogHandler>();
			Skel("Siri", 0).AddComponent<SiriAnimationScript>();
		});
		foreach (string name in new[] { "Beginning", "Talking", "SittingDown" }) S(F("Siri")).Data.AnimationLengths[name] = 1;
		return S(F("Siri"));
	}

	[Fact]
	public void SiriFollowsLevelHoldCaptureAndTalk ()
	{
		Spine.Skeleton s = Siri("Alpha_Level1");
		// In Alpha_Level1, H starts Beginning, which moves to Holding after its one second.
		// SiriTalk has no effect there.
		Press(KeyCode.H);
		Assert.Equal("Beginning", s.Animation);
		Host.Run(1);
		Assert.Equal("Holding", s.Animation);
		Gui().SiriTalk = true;
		Host.Step();
		Assert.Equal("Holding", s.Animation);
		// CaptureAnimation switches her to Wondering, and she is Captured 1.05 s later.
		F("Siri").GetComponent<SiriAnimationScript>().CaptureAnimation = true;
		Host.Step();
		Assert.Equal("Wondering", s.Animation);
		Host.Run(1.05f);
		Assert.Equal("Captured", s.Animation);

		s = Siri("Alpha_Level11");
		// In Alpha_Level11, SiriTalk seats her. StandUp starts Talking, which moves to IdleMoving
		// once its one second ends.
		Gui().SiriTalk = true;
		Host.Step();
		Assert.Equal("Sit", s.Animation);
		F("Siri").GetComponent<SiriAnimationScript>().StandUp();
		Host.Step();
		Assert.Equal("Talking", s.Animation);
		Host.Run(1);
		Assert.Equal("IdleMoving", s.Animation);

		s = Siri("Alpha_Level13");
		Host.Step();
		Assert.True(s.FlipX);
		Assert.Equal("Praying", s.Animation);
		GUIDialogHandler gui = Gui();
		// In Alpha_Level13 she starts flipped and praying. A cinematic dialog with a path, once
		// activated, makes her talk.
		gui.Cinematic = true;
		gui.DialogPath = "Data/Level1_1.xml";
		gui.Activate = true;
		Host.Step();
		Assert.Equal("Talking", s.Animation);

		// A scene without the dialog handler still animates her.
		s = Siri("Alpha_Level12", false);
		Press(KeyCode.H);
		Assert.Equal("Beginning", s.Animation);
	}

	[Fact]
	public void TikkiCaterpillarTreeAndPortal ()
	{
		// Ten clips are placed in order, so an index can name the sound expected: sfx[4] for the
		// caterpillar hit and sfx[8] for the portal.
		var sfx = Enumerable.Range(0, 10).Select(i => new AudioClip("Sfx" + i, 2)).ToArray();
		Load("Alpha_Level5", () => {
			SoundEnvironment env = Make("SoundWorld").AddComponent<SoundEnvironment>();
			env.SFXClips = sfx;
			env.sfxRockHit = env.sfxArrowHit = new AudioClip[0];
			Body(-5);
			Skel("Tikki", 20).AddComponent<TikkiAnimation>();
			GameObject portal = Trigger(Skel("Portal", 0)), cat = Trigger(Skel("Caterpillar", 10));
			portal.AddComponent<LevelTeleporter>().levelToGo = "Alpha_Level6";
			portal.AddComponent<PortalAnimationScript>();
			cat.AddComponent<CaterpillarPart>();
			cat.AddComponent<CaterpillarAnimationScript>();
			Skel("Tree", 30).AddComponent<SanctuaryTree>().startingState = "DefaultPink";
		});
		Spine.Skeleton tikki = S(F("Tikki")), cat = S(F("Caterpillar")), portal = S(F("Portal")), tree = S(F("Tree"));
		cat.Data.AnimationLengths["Moving"] = 2;
		// Short fixed lengths make the loops easy to trace. Caterpillar Moving is 2 s, its hit and
		// death are 0.5 s, Tikki Idle is 0.75 s and the tree's DefaultPink is 1 s.
		cat.Data.AnimationLengths["BeingAttacked"] = cat.Data.AnimationLengths["Death"] = 0.5f;
		tikki.Data.AnimationLengths["Idle"] = 0.75f;
		tree.Data.AnimationLengths["DefaultPink"] = 1;
		Host.Step();
		Assert.Equal("Idle", tikki.Animation);
		Assert.Equal("DefaultPink", tree.Animation);
		Assert.Equal("PortalMoving", portal.Animation);
		// isMoving plays Moving for one step only; on the next step Tikki is Idle again.
		F("Tikki").GetComponent<TikkiAnimation>().isMoving = true;
		Host.Step();
		Assert.Equal("Moving", tikki.Animation);
		Host.Step();
		Assert.Equal("Idle", tikki.Animation);
		Host.Run(1);
		// After one more second, Idle has looped once: 1 minus 0.75 leaves a time of 0.25, within
		// 0.1 to 0.4. The tree has moved from DefaultPink to Moving.
		Assert.InRange(tikki.Time, 0.1f, 0.4f);
		Assert.Equal("Moving", tree.Animation);
		Assert.Equal("Moving", cat.Animation);
		Assert.True(cat.Time > 0.9f);
		Shoot("Caterpillar");
		Host.Run(0.1f);
		// The hit restarts the caterpillar at BeingAttacked with time near 0 and plays sfx[4].
		Assert.Equal("BeingAttacked", cat.Animation);
		Assert.True(cat.Time < 0.1f);
		Assert.True(Source(sfx[4]).isPlaying);
		Host.Run(2.6f);
		// By 2.6 s the half second hit has ended and Moving has restarted, with its time still
		// under one second.
		Assert.Equal("Moving", cat.Animation);
		Assert.True(cat.Time < 1);
		// Setting correct switches the caterpillar to Death within 0.3 s.
		F("Caterpillar").GetComponent<CaterpillarPart>().correct = true;
		Host.Run(0.3f);
		Assert.Equal("Death", cat.Animation);
		Assert.True(cat.Time > 0.2f);
		AudioSource teleport = Source(sfx[8]);
		// From x -5 at 10 units per second, the player reaches the portal in about 0.5 s. The
		// portal plays Collide and sfx[8], and Alpha_Level6 loads within the second.
		F("Player").rigidbody.velocity = new Vector3(10, 0, 0);
		Host.Run(1);
		Assert.Equal("Collide", portal.Animation);
		Assert.True(teleport.isPlaying);
		Assert.Equal("Alpha_Level6", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialsFadeOnPlayerAndArrows ()
	{
		var g = new GameObject[9][];
		Load("Alpha_Level2", () => {
			Body(-3);
			// Nine sets of three signs are made. Sets 0 and 3 start hidden and all others start
			// shown.
			for (int i = 0; i < 9; i++) g[i] = Enumerable.Range(0, 3).Select(j => Sign("Sign", i == 0 || i == 3 ? 0 : 1)).ToArray();
			Spot<TriggerTutorial>("T0", 0, 0).tutorial = g[0][0];
			// T1 sits at x 5 on the player's path, so it is crossed as well. Its sign is hidden
			// within the two seconds.
			Spot<TutorialEnd1Checker>("T1", 5, 0).Tutorial1 = g[1][0];
			var t2 = Spot<Tutorial2EndChecker>("T2", 0, 10);
			t2.Tutorial2 = g[2][0]; t2.Tutorial2Circle = g[2][1];
			var t3 = Spot<Tutorial3EndChecker>("T3", 0, 20);
			t3.Tutorial3 = g[3][0]; t3.Tutorial3Circle = g[3][1]; t3.Tutorial3Circle1 = g[3][2];
			var t4 = Spot<TutorialEnd4Checker>("T4", 0, 30);
			// T4's Orb is T3's object. T2 to T8 sit at y 10 to 70, off the player's path, so only
			// arrows reach them.
			t4.Tutorial4 = g[4][0]; t4.Tutorial4Circle = g[4][1]; t4.Tutorial4Circle1 = g[4][2]; t4.Orb = t3.gameObject;
			var t5 = Spot<Tutorial5EndChecker>("T5", 0, 40);
			t5.Tutorial5 = g[5][0]; t5.Tutorial5Circle = g[5][1]; t5.Tutorial5Circle1 = g[5][2];
			var t6 = Spot<Tutorial6EndChecker>("T6", 0, 50);
			t6.Tutorial = g[6][0]; t6.TutorialCircle = g[6][1]; t6.TutorialCircle1 = g[6][2];
			var t7 = Spot<Tutorial7EndChecker>("T7", 0, 60);
			t7.Tutorial = g[7][0]; t7.TutorialCircle = g[7][1];
			var t8 = Spot<EnemyWeakpoint>("T8", 0, 70).gameObject.AddComponent<TutorialEnd8Checker>();
			t8.Tutorial = g[8][0]; t8.TutorialCircle = g[8][1];
		});
		F("Player").rigidbody.velocity = new Vector3(10, 0, 0);
		Host.Run(2);
		Assert.Equal(1, A(g[0][0]));
		Assert.Equal(0, A(g[1][0]));
		Shoot("T3");
		Host.Run(1.2f);
		// One arrow at T3 shows all three of its signs within 1.2 s.
		Assert.All(g[3], s => Assert.True(A(s) > 0.95f));
		// Each target is shot in turn 0.2 s apart, and T8 is shot twice.
		foreach (string t in new[] { "T2", "T4", "T5", "T6", "T7", "T8", "T8" }) {
			Shoot(t);
			Host.Run(0.2f);
		}
		Host.Run(1.2f);
		// Sets 2 and 7 have only two signs assigned, so their third sign is left out of the check.
		Assert.All(new[] { 2, 4, 5, 6, 7 }, i => Assert.True(A(g[i][0]) < 0.05f && A(g[i][1]) < 0.05f && (i == 2 || i == 7 || A(g[i][2]) < 0.05f)));
		Assert.False(F("T3").GetComponent<Tutorial3EndChecker>().Tutorial3Ended);
		// After two hits T8's signs still show, and T3 has not ended even though T4 was hit. The
		// third T8 hit below fades them.
		Assert.All(g[3].Concat(g[8]), s => Assert.True(A(s) > 0.95f));
		Shoot("T8");
		Host.Run(1.2f);
		Assert.True(A(g[8][0]) < 0.05f && A(g[8][1]) < 0.05f);
	}
}
