/*
 * Builds small scenes around level mechanics and checks positions, flags, particle state and
 * recorded analytics events after set amounts of time. At places an object at z 0 and can add a
 * solid or trigger BoxCollider; Player adds PlayerProperties to a solid player. Most tests load,
 * step once, then move the player into a collider and run the clock. The shared base constructor
 * clears GA.Events, so each test counts only its own events.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : SceneTest
{
	/// <summary>
	/// col 0 adds no collider, 1 a solid one and 2 a trigger.
	/// </summary>
	static GameObject At (string name, float x, float y = 0, string tag = "Untagged", int col = 0)
	{
		GameObject g = Make(name, null, tag);
		g.transform.position = new Vector3(x, y, 0);
		if (col > 0) g.AddComponent<BoxCollider>().isTrigger = col == 2;
		return g;
	}

	/// <summary>
	/// eulerAngles.z lies in 0 to 360. Values over 180 are shifted down so small turns to the
	/// negative side compare as negative: 350 becomes -10.
	/// </summary>
	static float Z (GameObject g) { float z = g.transform.eulerAngles.z; return z > 180 ? z - 360 : z; }

	static GameObject Player (float x)
	{
		GameObject p = At("Player", x, 0, "Player", 1);
		p.AddComponent<PlayerProperties>();
		return p;
	}

	[Fact] // Job 21: pillars close on the player with a shake, the boss bar falls with the ghosts' health, miniBoss and a dead ghost move pillars.
	public void BossFightPillarsAndHealthBar ()
	{
		GameObject player = null, p1 = null, p3 = null, ghost = null;
		GUITexture green = null, red = null;
		// Ten three-second clips. playing(i) finds the first SoundWorld source holding clips[i]
		// and throws if none exists.
		AudioClip[] clips = Enumerable.Range(0, 10).Select(i => new AudioClip("sfx" + i, 3)).ToArray();
		Load("Boss", () => {
			player = Player(-10);
			player.AddComponent<SkeletonAnimation>(); player.AddComponent<PlayerAnimation>();
			At("MainCamera", 0).AddComponent<SmoothCamera2D>();
			SoundEnvironment se = At("SoundWorld", 0).AddComponent<SoundEnvironment>();
			se.SFXClips = clips; se.sfxRockHit = se.sfxArrowHit = new AudioClip[0];
			p1 = At("Pillar1", 0, 10);
			pillarCollider pc = At("pillarTrigger", 0, 0, "Untagged", 2).AddComponent<pillarCollider>();
			pc.pillar1 = p1; pc.toBeTriggered = pc.isBossFight = true;
			ghost = At("Ghost", 20, 0, "Untagged", 1);
			// The tracked ghost has health 2 and carries miniBoss. Ghost2, at the same spot, has
			// health 1 and moves Pillar3.
			ghost.AddComponent<EnemyGhost>().health = 2; ghost.AddComponent<miniBoss>();
			GameObject g2 = At("Ghost2", 20, 0, "Untagged", 1);
			g2.AddComponent<EnemyGhost>().health = 1;
			p3 = At("Pillar3", 30, 10);
			g2.AddComponent<pillarCollider>().pillar1 = p3;
			GameObject bar = At("Bar", 0);
			// The bar starts 128 pixels wide. After one hit on health 2 it should be 128 × 1 / 2 =
			// 64, and 0 once that health is gone.
			green = bar.AddComponent<GUITexture>(); green.pixelInset = new Rect(0, 0, 128, 16);
			red = At("GuiBossHealthBarRed", 0).AddComponent<GUITexture>(); red.transform.parent = bar.transform;
			GUIBossHealthBar hb = bar.AddComponent<GUIBossHealthBar>(); hb.target = ghost; hb.activate = true;
		});
		System.Func<int, bool> playing = i => GameObject.Find("SoundWorld").GetComponentsInChildren<AudioSource>().First(a => a.clip == clips[i]).isPlaying;
		Host.Step();
		// Moving from x -10 into the trigger at 0 must play clip 7 and switch on cinematic mode.
		player.transform.position = Vector3.zero;
		Host.Step();
		Assert.True(playing(7));
		Assert.True(player.GetComponent<PlayerProperties>().CinematicMode);
		Host.Run(2.5f);
		// After 2.5 seconds the first pillar has moved from (0, 10) to (-17, 10) and cinematic
		// mode is off again.
		Assert.Equal(new Vector3(-17, 10, 0), p1.transform.position);
		Assert.False(player.GetComponent<PlayerProperties>().CinematicMode);
		// A trigger tagged Bullet is placed at the ghosts' position to count as a hit. The first
		// hit must not play clip 0; the second must play it.
		At("Arrow", 20, 0, "Bullet", 2);
		Host.Step();
		Assert.Equal(64, green.pixelInset.width);
		Assert.True(green.enabled && red.enabled);
		Assert.False(playing(0));
		At("Arrow", 20, 0, "Bullet", 2);
		Host.Step();
		Assert.True(playing(0));
		Host.Run(5.5f);
		// 5.5 seconds later the first pillar is back at (0, 10), the bar is empty, and Pillar3 has
		// moved from x 30 to 13.
		Assert.Equal(new Vector3(0, 10, 0), p1.transform.position);
		Assert.Equal(0, green.pixelInset.width);
		Assert.Equal(new Vector3(13, 10, 0), p3.transform.position);
	}

	[Fact] // Job 21: TriggerFemaleEye closes pillars and spawners on the player and opens them when the player dies.
	public void FemaleEyeTrap ()
	{
		GameObject player = null, pillar = null, spawner = null;
		Load("Eye", () => {
			player = Player(-10);
			At("Eye", 0, 0, "Untagged", 2).AddComponent<TriggerFemaleEye>();
			pillar = At("Pillar", 5, 0, "Pillar");
			// The pillar should move by moveAmount, from (5, 0) to (5, -8). The spawner has no
			// moveAmount set, yet it is expected to drop 8 as well, from (8, 4) to (8, -4).
			pillar.AddComponent<PillarFemaleEye>().moveAmount = new Vector3(0, -8, 0);
			spawner = At("Spawner", 8, 4, "Spawner");
			spawner.AddComponent<EnemyMinionSpawner>();
		});
		Host.Step();
		player.transform.position = Vector3.zero;
		Host.Run(1.5f);
		Assert.Equal(new Vector3(5, -8, 0), pillar.transform.position);
		Assert.Equal(new Vector3(8, -4, 0), spawner.transform.position);
		// Ten damage, after which both objects must return to where they started within 1.5
		// seconds.
		player.GetComponent<PlayerProperties>().TakeDamage(10);
		Host.Run(1.5f);
		Assert.Equal(new Vector3(5, 0, 0), pillar.transform.position);
		Assert.Equal(new Vector3(8, 4, 0), spawner.transform.position);
	}

	[Fact] // Job 21: followEnemy and followValeriusEnemy keep their offsets, dmgTxt shows the damage above the enemy and fades away.
	public void FollowersAndDamageText ()
	{
		GameObject v = null, f = null, g = null, t = null;
		Load("Follow", () => {
			v = At("Valerius", 3, 4);
			f = At("Wisp", 0);
			// With padding (1, 1, 1) and Valerius at (13, 4, 2), the wisp is expected at (14, 5,
			// 0): x and y are offset by 1, and z stays 0.
			followEnemy fe = f.AddComponent<followEnemy>(); fe.enemyToFollow = v; fe.padding = Vector3.one;
			g = At("Eye", 5, 5);
			g.AddComponent<EnemyGhost>(); g.AddComponent<followValeriusEnemy>();
			t = At("Dmg", 0);
			t.AddComponent<TextMesh>(); t.AddComponent<dmgTxt>().setEnemy(v, 3);
		});
		// setPosition runs while the ghost is at (5, 5) and Valerius at (3, 4), fixing an offset
		// of (2, 1). After Valerius moves, the ghost should sit at (15, 5, 0).
		g.GetComponent<followValeriusEnemy>().setPosition();
		v.transform.position = new Vector3(13, 4, 2);
		Host.Run(0.4f);
		// The damage text rises: at 0.4 seconds its y lies between 8.5 and 9. By 0.9 seconds it
		// rests at Valerius's x, 5 above his y, and z -0.2.
		Assert.InRange(t.transform.position.y, 8.5f, 9);
		Host.Run(0.5f);
		Assert.Equal(new Vector3(14, 5, 0), f.transform.position);
		Assert.Equal(new Vector3(15, 5, 0), g.transform.position);
		Assert.Equal("3", t.GetComponent<TextMesh>().text);
		Assert.Equal(new Vector3(13, 9, -0.2f), t.transform.position);
		// Once isAppear is set the ghost stops following and stays at (15, 5) while the wisp moves
		// on to (21, 5).
		g.GetComponent<EnemyGhost>().isAppear = true;
		v.transform.position = new Vector3(20, 4, 2);
		Host.Run(0.2f);
		Assert.Equal(new Vector3(21, 5, 0), f.transform.position);
		Assert.Equal(new Vector3(15, 5, 0), g.transform.position);
		// Assert.False on a Unity object checks that it has been destroyed; the damage text is
		// gone by 1.1 seconds.
		Assert.False(t);
	}

	[Fact] // Job 22: TrackPosition reports each second, TrackPlayer a death once and its totals since its reset once, at the teleporter.
	public void AnalyticsEvents ()
	{
		GameObject player = null;
		Load("Track", () => {
			player = Player(1);
			At("TrackPlayer", 0).AddComponent<TrackPlayer>();
			At("Orb", 3, 4).AddComponent<TrackPosition>().isActive = true;
			At("Portal", 20, 0, "Untagged", 2).AddComponent<LevelTeleporter>().levelToGo = "Next";
		});
		// Running 1.05 seconds, then 1 second and a step, gives two orb reports at (3, 4, 0).
		Host.Run(1.05f);
		// The reset is timed after 1.05 seconds, so the time taken reported at the teleporter
		// covers only the following second and a step, between 1 and 1.05.
		GameObject.Find("TrackPlayer").GetComponent<TrackPlayer>().Reset();
		player.GetComponent<PlayerProperties>().TakeDamage(10);
		Host.Run(1);
		player.transform.position = new Vector3(20, 0, 0);
		Host.Step();
		Assert.Equal("Next", Application.loadedLevelName);
		Assert.Equal(2, GA.Events.Count(e => e.Key == "OrbPosition" && (Vector3)e.Value == new Vector3(3, 4, 0)));
		// The player dies at x 1, so the death position is Vector3.right and the death count is 1.
		Assert.Equal(Vector3.right, (Vector3)GA.Events.Single(e => e.Key == "Player Death Position").Value);
		Assert.Equal(1f, GA.Events.Single(e => e.Key == "Player death count").Value);
		Assert.InRange((float)GA.Events.Single(e => e.Key == "Player time taken on level").Value, 1f, 1.05f);
	}

	[Fact] // Job 23: Rotate, CircleLogo, ChangeColor, particle_glow_script, FeedbackParticle, deathTimer, die_when_created, bulletDrop over time.
	public void TimedEffects ()
	{
		GameObject sign = null, logo = null, plane = null, bleed = null, glow = null, enemy = null, fb = null, smoke = null, spark = null;
		Load("Fx", () => {
			// The sign's angle is expected to swing back and forth rather than keep turning: about
			// 30 at 1 second, near 0 at 2 and about 30 again at 3.
			sign = At("Sign", 0); sign.AddComponent<Rotate>().rotateVector = new Vector3(0, 0, 30);
			logo = At("Logo", 0); logo.AddComponent<CircleLogo>().ReverseRotation = -1;
			plane = At("Plane", 0); plane.AddComponent<Renderer>();
			At("Fader", 0).AddComponent<ChangeColor>();
			bleed = At("Bleed", 0, 0, "Particle_Bleed"); bleed.AddComponent<particle_glow_script>();
			glow = At("Glow", 0); glow.AddComponent<ParticleSystem>().Play(); glow.AddComponent<particle_glow_script>();
			enemy = At("Enemy", 7, 8);
			// SetDeath(0.5) should stop the particles by 1 second while the object lives on. It is
			// gone by 4 seconds.
			fb = At("Feedback", 0); fb.AddComponent<ParticleSystem>().Play(); fb.AddComponent<FeedbackParticle>().SetDeath(0.5f);
			smoke = At("Smoke", 0); smoke.AddComponent<deathTimer>();
			spark = At("Spark", 0); spark.AddComponent<die_when_created>();
		});
		// The glow follows the enemy at (7, 8) with z 0.5. After the enemy is destroyed, the
		// particles stop, the object remains, and it is gone by 7 seconds.
		glow.GetComponent<particle_glow_script>().followGameObject(enemy);
		GameObject drop = (GameObject)Object.Instantiate(Resources.Load("BulletDrop"), Vector3.zero, Quaternion.identity);
		// A sideways velocity should tilt the drop between -45 and -90 degrees and fade its alpha
		// by 0.5 seconds. The drop is gone by 2 seconds.
		drop.rigidbody.velocity = new Vector3(2, 0, 0);
		Host.Run(0.5f);
		Assert.InRange(Z(drop), -90, -45);
		Assert.InRange(drop.renderer.material.color.a, 0.01f, 0.99f);
		Assert.True(spark);
		Host.Run(0.5f);
		Assert.InRange(Z(sign), 25, 31);
		Assert.True(Z(logo) < -1);
		// The plane's colour changes over time: red is about 0.5 at 1 second, red is near 0 and
		// blue full at 2 seconds, and blue is near 0 at 4 seconds.
		Assert.InRange(plane.renderer.material.color.r, 0.49f, 0.51f);
		Assert.Equal(new Vector3(7, 8, 0.5f), glow.transform.position);
		Assert.False(fb.particleSystem.isPlaying);
		Assert.True(fb);
		Object.Destroy(enemy);
		Host.Run(1);
		Assert.InRange(Z(sign), -1, 4);
		Assert.False(spark || drop);
		Assert.False(glow.particleSystem.isPlaying);
		Assert.True(glow);
		Assert.True(plane.renderer.material.color.r < 0.01f && plane.renderer.material.color.b > 0.99f);
		Host.Run(1);
		Assert.InRange(Z(sign), 25, 31);
		Host.Run(1);
		// By 4 seconds the tagged bleed object and the feedback object are gone, while the smoke
		// with deathTimer lasts until some time before 7 seconds.
		Assert.False(bleed || fb);
		Assert.True(smoke);
		Assert.True(plane.renderer.material.color.b < 0.01f);
		Host.Run(3);
		Assert.False(smoke || glow);
	}

	[Fact] // Job 23: grass and crystal effects, TriggerPlayer (set on enter, cleared on exit), triggerChangeCheck, GroundIgnoreGround.
	public void TriggerEffects ()
	{
		GameObject player = null, grass = null;
		ParticleSystem gp = null, cp = null;
		TriggerCrystalEffect crystal = null;
		TriggerPlayer zone = null, ledge = null;
		triggerChangeCheck check = null;
		Load("Trig", () => {
			player = Player(-30);
			player.AddComponent<GroundIgnoreGround>();
			gp = At("GrassFx", 0).AddComponent<ParticleSystem>();
			grass = At("Grass", 0, 0, "Untagged", 2);
			grass.AddComponent<TriggerGrassEffect>().particleObject = gp.gameObject;
			cp = At("CrystalFx", 0).AddComponent<ParticleSystem>();
			crystal = At("Crystal", 0, 0, "Untagged", 2).AddComponent<TriggerCrystalEffect>();
			crystal.particleObject = cp.gameObject;
			zone = At("Zone", 0, 0, "Untagged", 2).AddComponent<TriggerPlayer>();
			ledge = At("Ledge", 0, 0, "Ground", 2).AddComponent<TriggerPlayer>();
			// Both zones use notDetectDistance 10. The ledge is tagged Ground and is expected
			// never to detect the player.
			zone.notDetectDistance = ledge.notDetectDistance = 10;
			check = At("Check", 0, 0, "Untagged", 2).AddComponent<triggerChangeCheck>();
		});
		Host.Step();
		player.transform.position = Vector3.zero;
		Host.Run(0.05f);
		// Entering the grass plays its particles, marks it triggered and disables its collider.
		Assert.True(gp.isPlaying && grass.GetComponent<TriggerGrassEffect>().triggered && !grass.collider.enabled);
		Assert.True(cp.isPlaying && crystal.triggered);
		Assert.True(zone.detectPlayer && check.change);
		// Stepping back to x -3 clears the zone's detectPlayer, while the change flag on the check
		// stays set.
		player.transform.position = new Vector3(-3, 0, 0);
		Host.Step();
		Assert.False(zone.detectPlayer);
		Assert.True(check.change);
		// Leaving to x -30 and returning sets detectPlayer on the zone again.
		player.transform.position = new Vector3(-30, 0, 0);
		Host.Step();
		player.transform.position = Vector3.zero;
		Host.Step();
		Assert.True(zone.detectPlayer);
		Assert.False(ledge.detectPlayer);
	}
}
