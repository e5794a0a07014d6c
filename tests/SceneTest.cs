using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's scene, time and PlayerPrefs are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene and PlayerPrefs, with the console captured.</summary>
public abstract class SceneTest {
	protected StringWriter output = new StringWriter();

	protected SceneTest() {
		Engine.Clear();
		PlayerPrefs.DeleteAll();
		c.cont = 0;
		Console.SetOut(output);
	}

	protected static GameObject Make(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged", GameObject parent = null) {
		var g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, z);
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	protected static GameObject Prefab(string name) {
		var g = Make(name);
		g.active = false;
		return g;
	}

	protected static int Count(string name) { return Engine.objects.Count(o => o.name == name); }

	/// <summary>The player's box at (0, 6, 0) and the Panel with its Texts, as the scene holds them.</summary>
	protected static Panel MakePanel() {
		Make("player", 0, 6, 0, "Player").AddComponent<BoxCollider>();
		var panel = Make("Panel");
		var p = panel.AddComponent<Panel>();
		p.GULTXT = panel.AddComponent<Text>();
		p.SCORETXT = panel.AddComponent<Text>();
		p.TANKTXT = panel.AddComponent<Text>();
		return p;
	}

	protected static Enemy Tank(float x, float z, string tag = "Enemy") {
		var tank = Make("tank", x, 6, z, tag);
		tank.AddComponent<BoxCollider>();
		tank.AddComponent<Rigidbody>();
		var e = tank.AddComponent<Enemy>();
		e.Turret = Make("Turret", x, 6, z, parent: tank);
		e.impactEffect = Prefab("impact");
		e.smokeDense = Prefab("smoke");
		return e;
	}
}
