// The host's part, which Unity would do: loads the game's scene, built here from the project's
// scripts on the engine stand-in (art is blank placeholders), runs its frames, and hands on the
// player's buttons, keys, joystick and the contacts physics would report, one command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Build wires every object and field once, and Main runs one frame so each script's Start has run
/// before the first command; after that each input line goes through Do, and its exceptions are
/// printed without ending the loop.
/// </summary>
static class Program {
	/// <summary>
	/// Coordinates are world ones: the position is set before the parent, and setting a parent
	/// keeps the world pose, so muzzleEffectPlace at (0.3, 6.7, 1) under the camera at (0, 7, 0)
	/// sits 0.3 below it.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = "Untagged") {
		var g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, z);
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>
	/// Inactive, so the object is not live: Frame runs none of its scripts, and Find, tag searches
	/// and raycasts skip it; Instantiate makes each copy active.
	/// </summary>
	static GameObject Prefab(string name) {
		var g = Make(name);
		g.active = false;
		return g;
	}

	static GameObject Effect(string name) {
		var g = Prefab(name);
		g.AddComponent<MGE_destroyThisTimed>();
		return g;
	}

	static Text Label(string name, GameObject parent, string text = "") {
		var t = Make(name, parent: parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>A tank (turret turned 180 degrees, firing along its -Z) or a humvee (turret firing along +Z).</summary>
	static GameObject Vehicle(string name, bool tank, bool rockets = false) {
		var v = Prefab(name);
		v.tag = "Enemy";
		v.AddComponent<BoxCollider>().size = new Vector3(4, 3, 6);
		v.AddComponent<Rigidbody>();
		var enemy = v.AddComponent<Enemy>();
		enemy.impactEffect = Effect("Explosion");
		enemy.smokeDense = Effect("SmokeDense");
		// The turret is a child, so Instantiate points each copy's Turret field at that copy's own
		// turret; Effect prefabs are not children, so every copy refers to the same ones.
		enemy.Turret = Make("Turret", parent: v);
		var shot = Effect("Shot");
		shot.AddComponent<AudioSource>();
		if (tank) {
			enemy.Turret.transform.eulerAngles = new Vector3(0, 180, 0);
			var fire = enemy.Turret.AddComponent<FIre>();
			(fire.Impact, fire.muzzleEffect) = (Effect("TurretFlash"), shot);
			if (rockets) (fire.muzzleEffectRock, fire.rockpelce) = (Effect("EnemyRocket"), Make("rockpelce", 0, 1, 0, enemy.Turret));
		}
		else {
			var fire = enemy.Turret.AddComponent<FIrehumvee>();
			(fire.Impact, fire.muzzleEffect) = (Effect("TurretFlash"), shot);
		}
		return v;
	}

	static void Build() {
		var cam = Make("Camera", 0, 7, 0, tag: "MainCamera");
		cam.AddComponent<Camera>();
		var joystick = Make("Joystick").AddComponent<Joystick>();
		cam.AddComponent<CameraLook>().joystick = joystick;
		var gun = cam.AddComponent<MGE_effectCaster>();
		cam.AddComponent<CenterRaycast>().moveThis = gun.moveThis = Make("aim");
		(gun.crosser, gun.crosser1, gun.joystick) = (Make("crosser"), Make("crosser1"), joystick);
		gun.muzzleEffectPlace = Make("muzzleEffectPlace", 0.3f, 6.7f, 1, cam);
		gun.cartridgeEffectPlace = Make("cartridgeEffectPlace", 0.3f, 6.8f, 0.8f, cam);
		gun.rockpelce = Make("rockpelce", 0.5f, 6.5f, 1, cam);
		var rocket = Prefab("Rocket");
		rocket.AddComponent<BoxCollider>().enabled = false;
		rocket.AddComponent<Rigidbody>();
		rocket.AddComponent<MGE_detachToWorld>();
		var explosion = Effect("RocketExplosion");
		explosion.AddComponent<MGE_randomRotation>();
		explosion.AddComponent<MGE_materialAlphaFader>();
		explosion.AddComponent<Renderer>();
		rocket.AddComponent<MGE_rocketExplosionOnContact>().createThis = explosion;
		// Seven entries: MuzzleFlash0 to MuzzleFlash5 at indexes 0 to 5, and the rocket prefab
		// last, at index 6.
		gun.muzzleEffect = Enumerable.Range(0, 6).Select(i => Effect("MuzzleFlash" + i)).Append(rocket).ToArray();
		gun.impactEffect = new[] { Effect("Impact0"), Effect("Impact1") };
		gun.cartridgeEffect = new[] { Effect("Cartridge0"), Effect("Cartridge1") };
		var hud = Make("HUD");
		gun.guiMuzzleFireText = Make("MuzzleText", parent: hud).AddComponent<GUIText>();
		gun.guiImpactEffectText = Make("ImpactText", parent: hud).AddComponent<GUIText>();
		gun.guiCartridgeEffectText = Make("CartridgeText", parent: hud).AddComponent<GUIText>();
		gun.ROCKETTXT = Label("ROCKETTXT", hud, "10");

		// The player's position: its box below the camera and parts in the line of each spawn point.
		Make("player", 0, 6, 0, tag: "Player").AddComponent<BoxCollider>();
		// Each pair is a part's number and its bearing in degrees from +Z; the loop puts the part
		// 5 units out at y 6, e.g. (5, -10) gives x = 5 sin(-10°) ≈ -0.87 and z ≈ 4.92.
		var parts = new[] { (10, -50), (8, -30), (5, -10), (11, 30), (4, 50), (6, 150), (7, 170), (9, 190), (12, 210) };
		foreach (var (n, angle) in parts) {
			float a = angle * MathF.PI / 180;
			Make("Cube (" + n + ")", 5 * MathF.Sin(a), 6, 5 * MathF.Cos(a), tag: "Player").AddComponent<BoxCollider>().size = new Vector3(1, 1.6f, 1);
		}
		var panel = Make("Panel", parent: hud).AddComponent<Panel>();
		(panel.GULTXT, panel.SCORETXT, panel.TANKTXT) = (Label("GULTXT", hud, "100"), Label("SCORETXT", hud, "0"), Label("TANKTXT", hud, "0"));
		Make("GameController", tag: "GameController").AddComponent<Animation>();

		var waves = Make("Waves").AddComponent<control_enemy>();
		waves.plant = panel.gameObject;
		(waves.Generator0, waves.Generator, waves.Generator2) = (Vehicle("Tank", true), Vehicle("Humvee", false), Vehicle("RocketTank", true, true));
		waves.Generator3 = waves.Generator0;
		// Six spawn points on a 68-unit circle at bearings -50 to 50 degrees in steps of 20; for i
		// = 0 that gives x ≈ -52.1 and z ≈ 43.7. Each is a child of the wave object and spawns the
		// tank prefab.
		var points = Enumerable.Range(0, 6).Select(i => {
			float a = (i * 20 - 50) * MathF.PI / 180;
			var point = Make("Enemy_Generator" + i, 68 * MathF.Sin(a), 6, 68 * MathF.Cos(a), waves.gameObject);
			point.AddComponent<Enemy_Generator>().Generator = waves.Generator0;
			return point;
		}).ToArray();
		(waves.Enemy_Generator, waves.Enemy_Generator1, waves.Enemy_Generator2) = (points[0], points[1], points[2]);
		(waves.Enemy_Generator3, waves.Enemy_Generator4, waves.Enemy_Generator5) = (points[3], points[4], points[5]);
		// The box spans x -60 to 60, y 18 to 22 and z 40 to 80; contacts with it come only from
		// touch commands, since nothing simulates physics.
		var trigger = Make("EnemyStart", 0, 20, 60);
		trigger.AddComponent<BoxCollider>().size = new Vector3(120, 4, 40);
		trigger.AddComponent<ENAMY_START>();

		var menu = Make("Menu").AddComponent<adduser>();
		menu.manu1 = Make("manu1");
		// A nickname that was never saved gives an empty label, as a missing PlayerPrefs key reads
		// as an empty string.
		menu.NikeName = Label("NikeName", menu.manu1, PlayerPrefs.GetString("nickname"));
		menu.manu3 = Make("manu3");
		(menu.user, menu.nikname, menu.pass) = (Label("user", menu.manu3), Label("nikname", menu.manu3, "name taken"), Label("pass", menu.manu3));
		menu.nikname.enabled = false;
		var manu2 = Make("manu2");
		// Inactive until a click command sets it active; Named can still reach it, because it also
		// searches inactive objects.
		manu2.active = false;
		var option = manu2.AddComponent<option>();
		(option.manu1, option.manu2) = (menu.manu1, manu2);
		option.Scrollbar = Make("Scrollbar", parent: manu2).AddComponent<Scrollbar>();
		var list = Make("LIST");
		list.active = false;
		var top = list.AddComponent<TopScores>();
		(top.LIST, top.main_LIST, top.PlayerRankText) = (list, menu.manu1, Label("PlayerRankText", list));
		var t = Enumerable.Range(1, 10).Select(i => Label("Score" + i, list)).ToArray();
		(top.ScoreEntryText1, top.ScoreEntryText2, top.ScoreEntryText3, top.ScoreEntryText4, top.ScoreEntryText5) = (t[0], t[1], t[2], t[3], t[4]);
		(top.ScoreEntryText6, top.ScoreEntryText7, top.ScoreEntryText8, top.ScoreEntryText9, top.ScoreEntryText10) = (t[5], t[6], t[7], t[8], t[9]);
	}

	/// <summary>
	/// Find returns only live objects, so the fallback reaches inactive ones such as manu2 and
	/// LIST; a name matching nothing throws, and Main prints the message.
	/// </summary>
	static GameObject Named(string name) {
		return GameObject.Find(name) ?? Engine.objects.FirstOrDefault(o => o.name == name) ?? throw new Exception("no object " + name);
	}

	static void Do(string[] w) {
		switch (w[0]) {
			// Seconds become whole frames of 0.02, so run 1 gives 50 frames.
			case "run": Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
			case "click":
				// SetActive is handled by setting the flag, not by a message; the value must read
				// true or false in any letter case, or bool.Parse throws.
				if (w[2] == "SetActive") Named(w[1]).active = bool.Parse(w[3]);
				else Named(w[1]).SendMessage(w[2], w.Length > 3 ? w[3] : null);
				break;
			case "key": Input.Press(w[1]); break;
			case "axis": CrossPlatformInputManager.SetAxis(w[1], float.Parse(w[2], CultureInfo.InvariantCulture)); break;
			case "set":
				var g = Named(w[1]);
				// An object with a Scrollbar takes a number; otherwise every word after the name
				// is joined with single spaces into its Text, so runs of spaces collapse. An
				// object with neither throws, and Main prints that.
				if (g.GetComponent<Scrollbar>() != null) g.GetComponent<Scrollbar>().value = float.Parse(w[2], CultureInfo.InvariantCulture);
				else g.GetComponent<Text>().text = string.Join(" ", w.Skip(2));
				break;
			case "touch": Engine.Touch(Named(w[1]), Named(w[2])); break;
			case "show":
				// Listed: each object that Find resolves to itself, meaning it is live and the
				// first of its name, plus every active Enemy-tagged object, so enemy copies that
				// share one name all show.
				foreach (var o in Engine.objects.Where(o => GameObject.Find(o.name) == o || o.tag == "Enemy" && o.active)) {
					var text = o.GetComponent<Text>();
					if (text != null && text.enabled) Console.WriteLine(o.name + ": " + text.text);
					if (o.GetComponent<GUIText>() != null) Console.WriteLine(o.name + ": " + o.GetComponent<GUIText>().text);
					if (o.GetComponent<CameraLook>() != null) Console.WriteLine("camera angles: " + Show(o.GetComponent<CameraLook>().euler));
					if (o.tag == "Enemy") Console.WriteLine(o.name + " at " + Show(o.transform.position));
				}
				break;
			default: Console.WriteLine("commands: run S, click OBJECT METHOD [VALUE], key K, axis NAME VALUE, set OBJECT VALUE, touch OBJECT OTHER, show"); break;
		}
	}

	/// <summary>
	/// At most one decimal, with invariant digits: (52.09, 6, 43.71) prints as (52.1, 6, 43.7).
	/// </summary>
	static string Show(Vector3 v) { return FormattableString.Invariant($"({v.x:0.#}, {v.y:0.#}, {v.z:0.#})"); }

	static void Main() {
		Build();
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null) {
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try { Do(words); }
			catch (Exception e) { Console.WriteLine(e.Message); }
		}
	}
}
