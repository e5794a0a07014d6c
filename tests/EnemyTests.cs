/*
 * Exercises the enemy scripts on small scenes by stepping frames by hand and calling their methods
 * directly or by SendMessage, then reading positions, counts of clones and the Panel's fields. The
 * part field is shared state: Turret creates it, and Shot renames and moves it before each shot,
 * so Shot is only used after Turret in a test. The static c.cont is set by hand at the start of
 * each turret test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The enemies' side: waves, tanks and humvees, and what reaches the Panel.</summary>
public class EnemyTests : SceneTest {
	[Fact]
	public void WaveSpawnsItsPhasesFromTheSixPoints() {
		var panel = MakePanel();
		var waves = Make("Waves").AddComponent<control_enemy>();
		// Six points on the line z = 70 at x -50, -30, -10, 10, 30 and 50, so each spawned copy
		// can be matched to one of them by its x.
		var points = Enumerable.Range(0, 6).Select(i => Make("Enemy_Generator" + i, i * 20 - 50, 6, 70)).ToArray();
		(waves.Enemy_Generator, waves.Enemy_Generator1, waves.Enemy_Generator2) = (points[0], points[1], points[2]);
		(waves.Enemy_Generator3, waves.Enemy_Generator4, waves.Enemy_Generator5) = (points[3], points[4], points[5]);
		(waves.Generator0, waves.Generator, waves.Generator2, waves.Generator3) = (Prefab("G0"), Prefab("G"), Prefab("G2"), Prefab("G3"));
		waves.plant = panel.gameObject;
		var old = Make("old", tag: "Enemy");
		panel.GUL(10);
		Engine.Frame();

		waves.start(10);
		Assert.DoesNotContain(old, Engine.objects);
		Assert.Equal(100, panel.health);
		Assert.Equal(10, c.cont);
		var spawned = new List<(double time, GameObject enemy)>();
		for (int frame = 1; frame <= 3000; frame++) {
			int before = Engine.objects.Count;
			Engine.Frame();
			// New objects are found by how much the list grew, since each GameObject appends
			// itself to Engine.objects; the time is frame × 0.02, rounded, so frame 100 records 2
			// seconds.
			spawned.AddRange(Engine.objects.Skip(before).Select(o => (System.Math.Round(frame * 0.02, 2), o)));
		}
		// Ten spawns for start(10): the first at 2 s, then gaps of 6 s, then of 4 s, then of 3 s.
		Assert.Equal(new double[] { 2, 8, 14, 18, 22, 26, 30, 33, 36, 39 }, spawned.Select(s => s.time));
		Assert.Equal("G0 G0 G0 G0 G0 G G2 G2 G3 G3", string.Join(" ", spawned.Select(s => s.enemy.name.Replace("(Clone)", ""))));
		foreach (var (_, enemy) in spawned) {
			var p = enemy.transform.position;
			// G3 copies appear at z 220 rather than at their point's z of 70, but every copy still
			// takes the x of one of the points.
			Assert.Equal(enemy.name == "G3(Clone)" ? 220 : 70, p.z);
			Assert.Contains(points, point => point.transform.position.x == p.x);
		}

		for (int i = 0; i < 100; i++) waves.NEW();
		Assert.All(points, point => Assert.Contains(Engine.objects, o => o.name.EndsWith("(Clone)") && o.transform.position.x == point.transform.position.x));

		waves.start(4);
		var earlier = Engine.objects.ToList();
		Engine.Run(7);
		// With start(4), seven seconds yield a single new object, while start(10) gave two by 8 s.
		Assert.Single(Engine.objects.Except(earlier));
	}

	[Fact]
	public void EnemyFacesThePlayerScoresAndDiesOnce() {
		var panel = MakePanel();
		var tank = Tank(0, 30);
		tank.transform.position = new Vector3(0, 0, 30);
		Engine.Frame();
		// After one frame the tank faces the player: its forward lies along -Z to within about 18
		// degrees (cos 18° ≈ 0.95), and it stands at y 6.
		Assert.InRange(tank.transform.TransformDirection(Vector3.forward).z, -1, -0.95f);
		Assert.Equal(6, tank.transform.position.y);

		tank.ApplyDamage(5);
		Assert.Equal(1, panel.score);
		Assert.Equal(0, Count("impact(Clone)"));
		tank.ApplyDamage(50);
		tank.ApplyDamage(200);
		// Every ApplyDamage call scores one point; after the three calls, one tank is counted, two
		// impact and two smoke copies exist, and the Rigidbody is gone.
		Assert.Equal("3", panel.SCORETXT.text);
		Assert.Equal(1, panel.tanks);
		Assert.Equal((2, 2), (Count("impact(Clone)"), Count("smoke(Clone)")));
		Assert.Null(tank.GetComponent<Rigidbody>());
		Engine.Run(2.4f);
		Assert.Contains(tank.gameObject, Engine.objects);
		Engine.Run(0.2f);
		// The destroyed tank is removed between 2.4 and 2.6 seconds after its last hit.
		Assert.DoesNotContain(tank.gameObject, Engine.objects);

		var rammer = Tank(0, 2);
		Engine.Frame();
		Engine.Touch(rammer.gameObject, GameObject.Find("player"));
		// A touch with the player takes 3 health, from 100 to 97, counts a second tank and removes
		// the rammer within 1.1 seconds.
		Assert.Equal(97, panel.health);
		Assert.Equal("2", panel.TANKTXT.text);
		Engine.Run(1.1f);
		Assert.DoesNotContain(rammer.gameObject, Engine.objects);
	}

	GameObject part;

	/// <summary>A tank's turret (turned 180 degrees) or a humvee's at the origin, and a Player-tagged part ahead.</summary>
	GameObject Turret(bool tank) {
		Make("GameController", tag: "GameController").AddComponent<Animation>();
		var turret = Make("Turret");
		var shot = Prefab("shot");
		shot.AddComponent<AudioSource>();
		if (tank) {
			turret.transform.eulerAngles = new Vector3(0, 180, 0);
			var fire = turret.AddComponent<FIre>();
			(fire.Impact, fire.muzzleEffect, fire.muzzleEffectRock) = (Prefab("impact"), shot, Prefab("rocket"));
			fire.rockpelce = Make("rockpelce", 0, 2, 0, parent: turret);
		}
		else {
			var humvee = turret.AddComponent<FIrehumvee>();
			(humvee.Impact, humvee.muzzleEffect) = (Prefab("impact"), shot);
		}
		part = Make("part", 0, 0, 10, "Player");
		part.AddComponent<BoxCollider>();
		Engine.Frame();
		return turret;
	}

	/// <summary>Fires once at the part under that name and at that distance: the health taken and the effect's volume.</summary>
	(float, float) Shot(GameObject turret, string name, float distance) {
		part.name = name;
		part.transform.position = new Vector3(0, 0, distance);
		var panel = GameObject.Find("Panel").GetComponent<Panel>();
		float health = panel.health;
		turret.SendMessage("Fire");
		var effect = Engine.objects.LastOrDefault(o => o.name == "shot(Clone)");
		float volume = effect == null ? 0 : effect.GetComponent<AudioSource>().volume;
		if (effect != null) Object.Destroy(effect);
		return ((float)System.Math.Round(health - panel.health, 3), volume);
	}

	[Fact]
	public void TankTurretHitsThePartsWithinItsRange() {
		MakePanel();
		c.cont = 10;
		var turret = Turret(true);
		// At 74 units with c.cont 10, the damage and volume depend on the part's name: Cube (10)
		// costs 6 health at volume 0.8, while Cube (4) costs nothing yet plays at full volume.
		var rows = new[] { ("Cube (10)", 6, 0.8f), ("Cube (9)", 6, 0.8f), ("Cube (8)", 8, 0.6f), ("Cube (6)", 8, 0.6f), ("Cube (5)", 0.4f, 0.4f),
			("Cube (7)", 0.4f, 0.4f), ("Cube (11)", 0.2f, 0.2f), ("Cube (12)", 0.2f, 0.2f), ("player", 1, 1), ("Cube (4)", 0, 1) };
		foreach (var (name, taken, volume) in rows) Assert.Equal((taken, volume), Shot(turret, name, 74));
		Assert.Contains("Handheld.Vibrate\nAnimation.Play on GameController", output.ToString().Replace("\r", ""));
		Assert.Equal((0f, 0f), Shot(turret, "Cube (10)", 76));

		part.transform.position = new Vector3(0, 0, 116);
		turret.SendMessage("Rocket");
		Assert.Equal(0, Count("rocket(Clone)"));
		part.transform.position = new Vector3(0, 0, 114);
		turret.SendMessage("Rocket");
		// The rocket starts firing somewhere between 116 and 114 units, and its copy appears at
		// the height of rockpelce, 2.
		Assert.Equal(2, Engine.objects.Single(o => o.name == "rocket(Clone)").transform.position.y, 3);
	}

	[Fact]
	public void HumveeHitsThePartsWithinItsRange() {
		MakePanel();
		c.cont = 20;
		var turret = Turret(false);
		var rows = new[] { ("Cube (10)", 0.4f, 0.8f), ("Cube (9)", 0.4f, 0.8f), ("Cube (8)", 0.3f, 0.6f), ("Cube (6)", 0.3f, 0.6f),
			("Cube (5)", 0.2f, 0.4f), ("Cube (7)", 0.2f, 0.4f), ("Cube (11)", 0.1f, 0.2f), ("Cube (12)", 0.1f, 0.2f), ("Cube (4)", 0.5f, 1) };
		foreach (var (name, taken, volume) in rows) Assert.Equal((taken, volume), Shot(turret, name, 89));
		Assert.Contains("Handheld.Vibrate", output.ToString());
		// With c.cont 20, the humvee's range ends between 89 and 91 units.
		Assert.Equal((0f, 0f), Shot(turret, "Cube (10)", 91));
	}

	[Fact]
	public void StartTriggerTurnsOnlyEnemiesToThePlayer() {
		MakePanel();
		var trigger = Make("start");
		trigger.AddComponent<BoxCollider>();
		trigger.AddComponent<ENAMY_START>();
		var tank = Tank(0, 30);
		var other = Tank(0, 40, "Untagged");
		Engine.Frame();
		// With the player moved to (30, 6, 30), the Enemy-tagged tank must turn to face +X, while
		// the untagged one keeps facing -Z.
		GameObject.Find("player").transform.position = new Vector3(30, 6, 30);

		Engine.Touch(trigger, other.gameObject);
		Assert.Equal(-1, other.transform.TransformDirection(Vector3.forward).z, 1);
		Engine.Touch(trigger, tank.gameObject);
		Assert.Equal(1, tank.transform.TransformDirection(Vector3.forward).x, 3);
	}

	[Fact]
	public void SpawnPointSpawnsItsGeneratorInPlace() {
		var point = Make("Enemy_Generator", 5, 6, 60);
		point.transform.eulerAngles = new Vector3(0, 90, 0);
		var generator = point.AddComponent<Enemy_Generator>();
		generator.Generator = Prefab("tank");
		generator.NEW();
		var tank = Engine.objects.Single(o => o.name == "tank(Clone)");
		Assert.Equal(new Vector3(5, 6, 60), tank.transform.position);
		// The copy takes the point's position and its 90-degree turn, so its forward is +X.
		Assert.Equal(1, tank.transform.TransformDirection(Vector3.forward).x, 3);
	}
}
