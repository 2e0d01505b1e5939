/*
 * Uses a simulated pointer and Fire1 button to drive the player's bow, and checks the arrows,
 * sounds, analytics events and levels that result. Further tests put the player among spikes,
 * poison drops, mushrooms, water and a hanging crystal, and cover the following camera and its
 * shake. Player adds a PauseMenu before the shooter is built. Hold presses Fire1 for a set time
 * and then releases it with one step, so the shot is fired before the next check.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
	/// <summary>
	/// The PauseMenu object is created first, before the shooter.
	/// </summary>
	static GameObject Player ()
	{
		Make("PauseMenu").AddComponent<PauseMenu>();
		return Shooter();
	}

	static GameObject Find (string name) { return GameObject.Find(name); }

	static void Hold (float seconds)
	{
		Host.SetButton("Fire1", true);
		Host.Run(seconds);
		Host.SetButton("Fire1", false);
		Host.Step();
	}

	/// <summary>
	/// Passes when the two points are within 0.05 units. The failure message shows the expected
	/// point.
	/// </summary>
	static void Near (Vector3 a, Vector3 b) { Assert.True((a - b).magnitude < 0.05f, b.ToString()); }

	static void Box (GameObject go, bool trigger = true) { go.AddComponent<BoxCollider>().isTrigger = trigger; }

	static GameObject Mushroom (float x, float y, bool poison)
	{
		// The mushroom is a trigger under a Stem parent, and the stem is what gets positioned. The
		// stun test reads the stem's scale.
		GameObject m = Make("Mushroom", Make("Stem").transform, "Mushroom");
		m.transform.parent.position = new Vector3(x, y, 0);
		Box(m);
		m.AddComponent<Renderer>();
		m.AddComponent<AudioSource>();
		m.AddComponent<PoisonMushroom>().ThisIsPoison = poison;
		return m;
	}

	// Job 13: a release before fullChargeDuration drops a weak arrow, one past it fires toward the pointer; the teleporter counts the shots.
	[Fact]
	public void ChargedReleaseFiresTowardPointerEarlyReleaseDrops ()
	{
		GameObject p = null;
		Load("Level1", () => {
			p = Player();
			Make("Global").AddComponent<Global>();
			GameObject t = Make("LevelTeleporter");
			t.transform.position = new Vector3(0, 20, 0);
			Box(t);
			t.AddComponent<LevelTeleporter>().levelToGo = "Level2";
		});
		// Pointing at (1280, 360) aims to the right of the player.
		Host.SetPointer(1280, 360);
		Host.Step();
		// Released after 0.9 s, the shot is a weak dropping arrow moving up and right, with no
		// full Bullet. Held for 1.1 s, a Bullet leaves at (1, 0, -0.5) with velocity (50, 0, 0).
		Hold(0.9f);
		Rigidbody drop = Find("BulletDrop(Clone)").rigidbody;
		Assert.True(drop.velocity.x > 0 && drop.velocity.y > 0);
		Assert.Null(Find("Bullet(Clone)"));
		Assert.Equal("WeakShot", p.audio.clip.name);
		Hold(1.1f);
		GameObject arrow = Find("Bullet(Clone)");
		Assert.Equal(new Vector3(50, 0, 0), arrow.rigidbody.velocity);
		Assert.Equal(new Vector3(1, 0, -0.5f), arrow.transform.position);
		Assert.Equal(Bullet.ArrowType.NORMAL, arrow.GetComponent<Bullet>().arrowType);
		Assert.True(p.audio.isPlaying && p.audio.clip.name == "Shoot");
		Assert.Equal("Player Shoot Position", GA.Events[0].Key);
		Host.Run(1.1f);
		// The arrow is gone within 1.1 s.
		Assert.Null(Find("Bullet(Clone)"));
		// Moving the player onto the teleporter at (0, 20, 0) loads Level2 within one step. A drop
		// and an arrow were fired, yet both the event value and TotalPlayerShoot count 1.
		p.transform.position = new Vector3(0, 20, 0);
		Host.Step();
		Assert.Equal(1f, GA.Events[1].Value);
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.Equal(1, Find("Global").GetComponent<Global>().TotalPlayerShoot);
	}

	// Job 13: upgradeShot fires three arrows on a full charge and, past powerChargeDuration, the glow and the power arrow.
	[Fact]
	public void UpgradeShotFiresThreeArrowsThenPowerArrow ()
	{
		Renderer glow = null;
		Load("Level1", () => {
			PlayerShoot s = Player().GetComponent<PlayerShoot>();
			s.upgradeShot = true;
			s.powerChargeDuration = 2;
			s.upgradeOffsetSpeed = 5;
			s.powerArrowTranslate = new Vector3(0.5f, 1, 0);
			glow = Find("Glow").renderer;
		});
		Host.SetPointer(1280, 360);
		// Two idle seconds leave the glow clear, so the later rise comes from charging.
		Host.Run(2);
		Assert.True(glow.material.color.a < 0.1f);
		Hold(1);
		GameObject[] arrows = GameObject.FindGameObjectsWithTag("Bullet");
		Assert.Equal(3, arrows.Length);
		foreach (GameObject a in arrows) {
			Assert.InRange(a.rigidbody.velocity.x, 45, 55);
			Assert.Equal(0, a.rigidbody.velocity.y);
		}
		// The three arrows all fly flat at about 50 units per second and are spread over y -1, 0
		// and 1.
		Assert.Equal(new[] { -1.0, 0, 1 }, arrows.OrderBy(a => a.transform.position.y).Select(a => System.Math.Round(a.transform.position.y)));
		Host.Run(1.5f);
		Host.SetButton("Fire1", true);
		// With powerChargeDuration 2, the glow is still clear after 1.4 s of holding but brighter
		// than 0.3 at 2 s. Releasing then fires one NORMAL_STRONG PowerBullet.
		Host.Run(1.4f);
		Assert.True(glow.material.color.a < 0.1f);
		Host.Run(0.6f);
		Assert.True(glow.material.color.a > 0.3f);
		Host.SetButton("Fire1", false);
		Host.Step();
		GameObject power = Find("PowerBullet(Clone)");
		Assert.Equal(Bullet.ArrowType.NORMAL_STRONG, power.GetComponent<Bullet>().arrowType);
		Assert.Equal(new Vector3(50, 0, 0), power.rigidbody.velocity);
		// The three earlier arrows are gone by now, so the power arrow is the only object tagged
		// Bullet.
		Assert.Single(GameObject.FindGameObjectsWithTag("Bullet"));
	}

	// Job 14: Spike, SpikeTeeth, PoisonDrop and poison.
	[Fact]
	public void SpikeKillsTeethCyclePoisonDrops ()
	{
		GameObject p = null, up = null, down = null;
		Load("Cave", () => {
			p = Make("Player", null, "Player");
			Box(p, false);
			p.AddComponent<PlayerProperties>();
			// The player starts at y 5, clear of the spike at the origin. The loop below moves it
			// onto the spike to count as a touch.
			p.transform.position = new Vector3(0, 5, 0);
			Box(Make("Spike"));
			Find("Spike").AddComponent<Spike>();
			GameObject t = Make("Teeth");
			t.transform.position = new Vector3(20, 0, 0);
			t.AddComponent<SpikeTeeth>();
			up = Make("SpikeTeethUp", t.transform);
			up.transform.position = new Vector3(20, 3, 0);
			up.transform.localScale = new Vector3(1, 2, 1);
			down = Make("SpikeTeethDown", t.transform);
			down.transform.position = new Vector3(20, -3, 0);
			Make("Drop").AddComponent<PoisonDrop>().transform.position = new Vector3(40, 5, 0);
			GameObject g = Make("Ground", null, "Ground");
			g.transform.position = new Vector3(40, 0, 0);
			Box(g, false);
		});
		// Checks the two teeth as a mirrored pair: the upper at y and the lower at -y.
		System.Action<float> teeth = y => {
			Assert.Equal(y, up.transform.position.y, 1);
			Assert.Equal(-y, down.transform.position.y, 1);
		};
		Host.Step();
		// The first drop appears at once at (40, 5, 0). It is gone by 1.05 s, leaving a green
		// particle, and a new one exists by 3.15 s.
		Assert.Equal(new Vector3(40, 5, 0), Find("poison(Clone)").transform.position);
		Host.Run(0.55f);
		// From the load, the teeth are at 1 at 0.55 s, at 3 at 1.55 s, at 1 at 2.05 s and at 3 at
		// 3.05 s.
		teeth(1);
		Host.Run(0.5f);
		Assert.Null(Find("poison(Clone)"));
		Assert.NotNull(Find("greenParticle(Clone)"));
		Host.Run(0.5f);
		teeth(3);
		Host.Run(0.5f);
		teeth(1);
		Host.Run(1);
		teeth(3);
		Host.Run(0.1f);
		Assert.NotNull(Find("poison(Clone)"));
		// A second touch within the spike's cooldown does no harm.
		for (int i = 0; i < 10; i++) {
			// Expected health is 10, 8, 8, 6, 6, 4, 4, 2, 2, 0. Each touch after a 2 s gap costs
			// 2. Each touch only 0.1 s after the one before costs nothing. The fifth costly touch
			// kills the player.
			Assert.Equal(10 - (i + 1) / 2 * 2, p.GetComponent<PlayerProperties>().Health);
			p.transform.position = Vector3.zero;
			Host.Step();
			p.transform.position = new Vector3(0, 5, 0);
			Host.Run(i % 2 == 0 ? 0.1f : 2);
		}
		Assert.True(p.GetComponent<PlayerProperties>().Dead);
	}

	// Job 14: an arrow through a poison mushroom turns poison and breaks the crystal; the leak stuns and grows a mushroom that stuns the next arrow.
	[Fact]
	public void ArrowsTurnPoisonAndStunAndWaterLeaks ()
	{
		GameObject poisonM = null, stunM = null, pivot = null;
		WaterSource ws = null;
		Load("Cave", () => {
			Player();
			// The poison mushroom sits at x 4 on the arrow's line to the water at x 8. The stun
			// mushroom's stem is 4 units below the water.
			poisonM = Mushroom(4, 0, true);
			stunM = Mushroom(8, -4, false);
			GameObject w = Make("Water");
			Box(w);
			ws = w.AddComponent<WaterSource>();
			pivot = Make("Pivot", w.transform);
			Make("Crystal", pivot.transform).AddComponent<HangingCrystal>();
			w.transform.position = new Vector3(8, 0, 0);
		});
		Host.SetPointer(1280, 360);
		Host.Step();
		Hold(1.1f);
		Host.Run(0.2f);
		Bullet arrow = Find("Bullet(Clone)").GetComponent<Bullet>();
		// Passing the poison mushroom turns the arrow to POISON, tints its bleed particle (0, 1,
		// 0.5) and lightens the mushroom. Reaching the water starts the leak and a droplet.
		Assert.Equal(Bullet.ArrowType.POISON, arrow.arrowType);
		Assert.Equal(new Color(0, 1, 0.5f, 1), Find("bleedParticle(Clone)").particleSystem.startColor);
		Assert.Equal(new Color(0.5f, 1, 0.5f, 1), poisonM.renderer.material.color);
		Assert.True(ws.isLeakWater);
		Assert.NotNull(Find("WaterDroplet(Clone)"));
		Host.Run(2);
		// Two seconds later, the leak has turned the lower mushroom into a stun mushroom and the
		// crystal is gone. Its pivot ends at local (10, -25, 0).
		Assert.True(stunM.GetComponent<PoisonMushroom>().ThisIsStun);
		Assert.NotNull(Find("blueparticle(Clone)"));
		Assert.Null(Find("Crystal"));
		Assert.Equal(new Vector3(10, -25, 0), pivot.transform.localPosition);
		// Aiming at (1216, 72) sends the arrow down toward the stun mushroom. The arrow turns
		// STUN, the stem grows to a scale of about 2.4 to 2.5, and the bleed particle is removed.
		Host.SetPointer(1216, 72);
		Hold(1.1f);
		Host.Run(0.3f);
		Assert.Equal(Bullet.ArrowType.STUN, Find("Bullet(Clone)").GetComponent<Bullet>().arrowType);
		Assert.True(Find("ElectricParticle(Clone)").audio.isPlaying);
		Assert.InRange(stunM.transform.parent.localScale.x, 2.4f, 2.5f);
		Assert.Null(Find("bleedParticle(Clone)"));
		// A second arrow at the water, its crystal gone, stops nothing else.
		Host.SetPointer(1280, 360);
		Host.Run(0.7f);
		Hold(1.1f);
		Host.Run(0.3f);
		Assert.Equal(Bullet.ArrowType.POISON, Find("Bullet(Clone)").GetComponent<Bullet>().arrowType);
	}

	// Job 15: the camera follows the focus, which leads the player; a shake holds the player in cinematic mode, unless already in one.
	[Fact]
	public void CameraFollowsFocusAndShakeHoldsPlayer ()
	{
		GameObject p = null;
		SmoothCamera2D cam = null;
		Load("Level1", () => {
			p = Player();
			cam = Camera.main.gameObject.AddComponent<SmoothCamera2D>();
			Make("PlayerFocus").AddComponent<PlayerFocus>();
		});
		p.transform.position = new Vector3(10, 2, 0);
		Host.Run(1);
		Near(new Vector3(10, 2, 0), cam.transform.position);
		Find("PlayerFocus").GetComponent<PlayerFocus>().Animate = true;
		Host.Run(3);
		// Within one second the camera has reached the player at (10, 2). Once the focus animates,
		// the camera settles 5 units ahead at (15, 2) after three seconds.
		Near(new Vector3(15, 2, 0), cam.transform.position);
		PlayerProperties pp = p.GetComponent<PlayerProperties>();
		Host.SetButton("Fire1", true);
		Host.Run(0.2f);
		// While Fire1 is held, this shake switches on cinematic mode and cancels aiming within the
		// call. It ends between 0.9 and 1.1 s later, and by then the held Horizontal axis has the
		// player walking.
		cam.CameraShake(0.1f, 0.1f, 0, 1, 0);
		Assert.True(pp.CinematicMode);
		Assert.False(p.GetComponent<PlayerShoot>().Aim);
		Host.SetAxis("Horizontal", 1);
		Host.Run(0.9f);
		Assert.True(pp.CinematicMode);
		Host.Run(0.2f);
		Assert.False(pp.CinematicMode);
		Assert.Equal("Walk", p.GetComponent<SkeletonAnimation>().skeleton.Animation);
		// When cinematic mode was already on, the shake leaves it on after it ends.
		pp.CinematicMode = true;
		cam.CameraShake(0.1f, 0.1f, 0, 1, 0);
		Host.Run(1.2f);
		Assert.True(pp.CinematicMode);
	}
}
