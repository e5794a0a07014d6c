using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

/// <summary>The player's side: weapon, rockets, effects, camera, options, top ten.</summary>
public class PlayerTests : SceneTest {
	[Fact]
	public void WeaponShootsTheEnemyInTheCentreAndFiresRockets() {
		var panel = MakePanel();
		var cam = Make("Camera", 0, 6, 0, "MainCamera");
		cam.AddComponent<Camera>();
		var gun = cam.AddComponent<MGE_effectCaster>();
		gun.moveThis = Make("aim");
		gun.crosser = Make("crosser");
		gun.crosser1 = Make("crosser1");
		// The muzzle and rocket spawn points are children of the camera, so they follow it.
		gun.muzzleEffectPlace = Make("muzzleEffectPlace", 0, 7, 0, parent: cam);
		gun.rockpelce = Make("rockpelce", 1, 6, 1, parent: cam);
		gun.muzzleEffect = Enumerable.Range(0, 7).Select(i => Prefab("muzzle" + i)).ToArray();
		gun.impactEffect = new[] { Prefab("impact") };
		gun.guiMuzzleFireText = Make("muzzleText").AddComponent<GUIText>();
		gun.ROCKETTXT = Make("ROCKETTXT").AddComponent<Text>();
		var tank = Tank(0, 20);
		Engine.Frame();

		// One shot at the tank straight ahead should deal 30 damage and add 4 to the panel score.
		gun.Fire();
		Engine.Run(1);
		Assert.Equal(30, tank.damage);
		Assert.Equal(4, panel.score);
		// `crosser1` is on while the aim rests on an enemy, and `crosser` is off.
		Assert.True(gun.crosser1.active && !gun.crosser.active);
		// After the fire state is reset, another second of time must not hit again: damage stays
		// at 30.
		gun.ResetFireState();
		Engine.Run(1);
		Assert.Equal(30, tank.damage);

		gun.Rocket();
		Engine.Run(0.1f);
		Assert.Equal("9", gun.ROCKETTXT.text);
		// The rocket is the seventh muzzle prefab. It must appear at `rockpelce`, to three decimal
		// places.
		var rocket = Engine.objects.Single(o => o.name == "muzzle6(Clone)");
		Assert.Equal(0, Vector3.Distance(rocket.transform.position, gun.rockpelce.transform.position), 3);
		// With `rock` at 0, a rocket call spawns nothing, so one clone remains.
		gun.rock = 0;
		gun.Rocket();
		Engine.Run(0.1f);
		Assert.Equal(1, Count("muzzle6(Clone)"));
		gun.roccont(20);
		Assert.Equal(8, gun.rock);
		gun.RocketADD();
		Assert.Equal("11", gun.ROCKETTXT.text);

		// Each press of `w` moves the muzzle label to the next prefab name: first `muzzle0`, then
		// `muzzle1`.
		Input.Press("w");
		Engine.Run(0.2f);
		Assert.Equal("muzzle0", gun.guiMuzzleFireText.text);
		Input.Press("w");
		Engine.Frame();
		Assert.Equal("muzzle1", gun.guiMuzzleFireText.text);

		// With the tank moved off the line of sight and a wall in front, the crosshair goes back
		// to `crosser`.
		tank.transform.position = new Vector3(50, 6, 20);
		Make("wall", 0, 6, 10).AddComponent<BoxCollider>();
		Engine.Frame();
		Assert.True(gun.crosser.active && !gun.crosser1.active);
	}

	[Fact]
	public void RocketArmsAfterOneSecondAndHitsOnlyEnemies() {
		var panel = MakePanel();
		var tank = Tank(0, 20);
		tank.damage = 500;
		var rocket = Make("rocket", 0, 6, 19);
		var box = rocket.AddComponent<BoxCollider>();
		box.enabled = false;
		rocket.AddComponent<Rigidbody>();
		rocket.AddComponent<MGE_rocketExplosionOnContact>().createThis = Prefab("explosion");
		var wall = Make("wall", 0, 6, 18);
		wall.AddComponent<BoxCollider>();
		Engine.Frame();

		// During its first 0.9 s the rocket's collider stays off, and touching the tank does
		// nothing. At 1.1 s the collider is on.
		Engine.Run(0.9f);
		Engine.Touch(rocket, tank.gameObject);
		Assert.False(box.enabled);
		Assert.Equal(500, tank.damage);
		Engine.Run(0.2f);
		Assert.True(box.enabled);
		// Hitting a wall keeps the rocket's Rigidbody. Hitting the enemy takes 100 damage (500 to
		// 400), spawns the explosion at the rocket's z of 19 and removes the Rigidbody.
		Engine.Touch(rocket, wall);
		Assert.NotNull(rocket.GetComponent<Rigidbody>());
		Engine.Touch(rocket, tank.gameObject);
		Assert.Equal(400, tank.damage);
		var explosion = Engine.objects.Single(o => o.name == "explosion(Clone)");
		Assert.Equal(19, explosion.transform.position.z, 3);
		Assert.Null(rocket.GetComponent<Rigidbody>());
		// After the hit the rocket is still there at 0.9 s and is gone by 1.1 s.
		Engine.Run(0.9f);
		Assert.Contains(rocket, Engine.objects);
		Engine.Run(0.2f);
		Assert.DoesNotContain(rocket, Engine.objects);
	}

	[Fact]
	public void EffectsExpireDetachFadeAndTurn() {
		var timed = Make("timed");
		timed.AddComponent<MGE_destroyThisTimed>().destroyTime = 1;
		var parent = Make("parent", 5, 0, 0);
		var child = Make("child", 6, 0, 0, parent: parent);
		child.AddComponent<MGE_detachToWorld>();
		var fader = Make("fader");
		var renderer = fader.AddComponent<Renderer>();
		fader.AddComponent<MGE_materialAlphaFader>().fadeSpeed = 2;
		var turning = Make("turning");
		var rotation = turning.AddComponent<MGE_randomRotation>();
		rotation.rotationMaxY = 30;

		// After 0.1 s the child is unparented and keeps its world x of 6.
		Engine.Run(0.1f);
		Assert.Null(child.transform.parent);
		Assert.Equal(6, child.transform.position.x, 3);
		Assert.Equal(0.3f, renderer.material.GetColor("_TintColor").a, 3);
		// With `rotationMaxY` at 30, forward keeps z at or above cos 30° ≈ 0.866 and y at 0, so
		// only yaw is randomised.
		var forward = turning.transform.TransformDirection(Vector3.forward);
		Assert.InRange(forward.z, 0.866f, 1);
		Assert.Equal(0, forward.y, 3);
		// With `destroyTime` 1, the object survives at 0.9 s and is gone at 1.1 s.
		Engine.Run(0.8f);
		Assert.Contains(timed, Engine.objects);
		Engine.Run(0.2f);
		Assert.DoesNotContain(timed, Engine.objects);
	}

	[Fact]
	public void CameraTurnsWithTheJoystickWithinItsLimits() {
		var look = Make("Camera").AddComponent<CameraLook>();
		Engine.Frame();
		// When no `speed` is stored, 0.5 is written, and `speed` becomes 25.
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("speed"));
		Assert.Equal(25, look.speed);

		CrossPlatformInputManager.SetAxis("Horizontal", 1);
		Engine.Run(1);
		// One second at full horizontal input turns yaw by 25°. Forward x is then sin 25° ≈ 0.423.
		Assert.Equal(25, look.euler.y, 2);
		Assert.Equal(0.423f, look.transform.TransformDirection(Vector3.forward).x, 2);
		CrossPlatformInputManager.SetAxis("Vertical", 1);
		Engine.Run(5);
		// Five more seconds would reach yaw 150 and pitch −125, but these clamp to 80 and −80.
		Assert.Equal(new Vector3(-80, 80, 0), look.euler);
		CrossPlatformInputManager.SetAxis("Horizontal", -1);
		CrossPlatformInputManager.SetAxis("Vertical", -1);
		Engine.Run(7);
		// Seven seconds in reverse would reach yaw −95 and pitch 95, which clamp to −80 and 55.
		// The limits are yaw ±80 and pitch −80 to 55.
		Assert.Equal(new Vector3(55, -80, 0), look.euler);
	}

	[Fact]
	public void OptionsStoreTheScrollbarAndGoBack() {
		PlayerPrefs.SetFloat("speed", 0.3f);
		var manu1 = Make("manu1");
		manu1.active = false;
		var manu2 = Make("manu2");
		var option = manu2.AddComponent<option>();
		option.manu1 = manu1;
		option.manu2 = manu2;
		option.Scrollbar = manu2.AddComponent<Scrollbar>();
		Engine.Frame();
		// On the first frame the scrollbar loads the stored `speed`.
		Assert.Equal(0.3f, option.Scrollbar.value);

		option.Scrollbar.value = 0.7f;
		Engine.Frame();
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("speed"));
		option.Scrollbar.value = 0;
		Engine.Frame();
		// A scrollbar value of 0 is stored as 0.01, the floor for `speed`.
		Assert.Equal(0.01f, PlayerPrefs.GetFloat("speed"));
		option.GoBack();
		Assert.True(manu1.active && !manu2.active);
	}

	[Fact]
	public void TopTenShowsTheStoredListAndThePlayersRank() {
		// Rank i stores the name under `top_N` + i and the score, as a string, under `top` + i.
		for (int i = 1; i <= 10; i++) {
			PlayerPrefs.SetString("top_N" + i, "name" + i);
			PlayerPrefs.SetString("top" + i, "" + (1000 - i));
		}
		PlayerPrefs.SetString("nickname", "Alice");
		PlayerPrefs.SetInt("INLIST", 14);
		PlayerPrefs.SetInt("TOPSCORE", 500);
		var main = Make("manu1");
		var list = Make("LIST");
		list.active = false;
		var top = list.AddComponent<TopScores>();
		top.LIST = list;
		top.main_LIST = main;
		var lines = Enumerable.Range(1, 10).Select(i => list.AddComponent<Text>()).ToArray();
		// The ten entry fields are found by name through reflection, `ScoreEntryText1` to
		// `ScoreEntryText10`.
		for (int i = 0; i < 10; i++) typeof(TopScores).GetField("ScoreEntryText" + (i + 1)).SetValue(top, lines[i]);
		top.PlayerRankText = list.AddComponent<Text>();

		top.LoadScores();
		Assert.True(list.active);
		Assert.Equal("1: name1 999", lines[0].text);
		Assert.Equal("10: name10 990", lines[9].text);
		// A player outside the ten gets a red line under the list, built from `INLIST`, `nickname`
		// and `TOPSCORE`.
		Assert.Equal("14: Alice 500", top.PlayerRankText.text);
		Assert.Equal(Color.red, top.PlayerRankText.color);

		// Once the nickname appears in the list, that entry turns red and the separate rank line
		// is cleared.
		PlayerPrefs.SetString("top_N3", "Alice");
		top.LoadScores();
		Assert.Equal(Color.red, lines[2].color);
		Assert.NotEqual(Color.red, lines[1].color);
		Assert.Equal("", top.PlayerRankText.text);
		// Escape and `CloseScores` both switch back to the main menu.
		Input.Press("escape");
		Engine.Frame();
		Assert.True(main.active && !list.active);
		list.active = true;
		main.active = false;
		top.CloseScores();
		Assert.True(main.active && !list.active);
	}

	[Fact]
	public void CenterRaycastMovesItsObjectToTheScreenCentre() {
		Make("Camera", 0, 7, 0, "MainCamera").AddComponent<Camera>();
		var aim = Make("aim");
		Make("centre").AddComponent<CenterRaycast>().moveThis = aim;
		Engine.Frame();
		// The aim lands at the asserted point, with a depth of 200.
		Assert.Equal(new Vector3(640, 360, 200), aim.transform.position);
	}
}
