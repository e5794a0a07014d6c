// A plain stand-in for the Unity engine: the scene, its objects and components, and the frames
// that run the scripts. It renders nothing and simulates no forces.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine {
	/// <summary>The host's part: the scene's objects, frames, and the contacts physics reports.</summary>
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		internal static double now;
		internal static List<Inv> invokes = new List<Inv>();
		internal static List<(Object obj, double due)> destroys = new List<(Object, double)>();

		internal class Inv { public MonoBehaviour mb; public string method; public double due; public float every; }

		/// <summary>One frame: Start for new scripts, Update for each, then what has come due.</summary>
		public static void Frame() {
			now += Time.deltaTime;
			Input.down = Input.next;
			Input.next = new HashSet<string>();
			var scripts = objects.Where(o => o.live).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (var s in scripts)
				if (!s.started && s.enabled) { s.started = true; Call(s, "Start"); }
			foreach (var s in scripts)
				if (s.started && s.enabled && s.gameObject.live && s.gameObject.components.Contains(s)) Call(s, "Update");
			foreach (var i in invokes.Where(i => i.due <= now + 1e-4).OrderBy(i => i.due).ToList()) {
				if (!invokes.Contains(i)) continue;
				if (i.every > 0) i.due += i.every; else invokes.Remove(i);
				Call(i.mb, i.method);
			}
			foreach (var d in destroys.Where(d => d.due <= now + 1e-4).ToList()) {
				destroys.Remove(d);
				Remove(d.obj);
			}
		}

		public static void Run(float seconds) {
			for (int n = (int)Math.Round(seconds / 0.02f); n > 0; n--) Frame();
		}

		/// <summary>A contact that physics would report: OnTriggerEnter on each with the other's collider.</summary>
		public static void Touch(GameObject a, GameObject b) {
			var ca = a.GetComponent<Collider>();
			var cb = b.GetComponent<Collider>();
			// Calls OnTriggerEnter directly on every script of both objects whenever both
			// colliders are enabled; unlike Unity, this stub needs no Rigidbody or trigger flag.
			if (ca == null || cb == null || !ca.enabled || !cb.enabled) return;
			foreach (var s in a.components.OfType<MonoBehaviour>().ToList()) Call(s, "OnTriggerEnter", cb);
			foreach (var s in b.components.OfType<MonoBehaviour>().ToList()) Call(s, "OnTriggerEnter", ca);
		}

		public static void Clear() {
			objects.Clear();
			invokes.Clear();
			destroys.Clear();
			now = 0;
			Time.timeScale = 1;
			Input.next.Clear();
			Input.down.Clear();
			CrossPlatformInputManager.axes.Clear();
		}

		/// <summary>Calls a script's method by name, public or not, converting the value to its parameter.</summary>
		internal static bool Call(Component s, string name, object value = null) {
			var m = s.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			var ps = m.GetParameters();
			if (ps.Length == 1 && value != null && !ps[0].ParameterType.IsInstanceOfType(value))
				value = Convert.ChangeType(value, ps[0].ParameterType, CultureInfo.InvariantCulture);
			try { m.Invoke(s, ps.Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
			return true;
		}

		internal static void Remove(Object o) {
			if (o is GameObject g) {
				foreach (var t in g.transform.children.ToList()) Remove(t.gameObject);
				g.destroyed = true;
				objects.Remove(g);
				g.transform.p?.children.Remove(g.transform);
				invokes.RemoveAll(i => i.mb.gameObject == g);
			}
			else if (o is Component c) {
				c.gameObject.components.Remove(c);
				invokes.RemoveAll(i => i.mb == c);
			}
		}

		internal static GameObject Copy(GameObject o, Dictionary<Object, Object> map) {
			var g = new GameObject(o.name) { tag = o.tag, active = o.active };
			map[o] = g;
			map[o.transform] = g.transform;
			g.transform.lp = o.transform.lp;
			g.transform.lr = o.transform.lr;
			foreach (var c in o.components.Where(c => !(c is Transform))) {
				var k = c.Clone();
				k.gameObject = g;
				if (k is MonoBehaviour mb) mb.started = false;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (var t in o.transform.children) {
				var kid = Copy(t.gameObject, map).transform;
				kid.p = g.transform;
				g.transform.children.Add(kid);
			}
			return g;
		}
	}

	public class Object {
		public string name;

		/// <summary>Copies the object with its children and components; fields that point inside the copy follow it.</summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			var g = Engine.Copy(original, map);
			foreach (var k in map.Values.OfType<Component>())
				for (var t = k.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(k) is Object v && map.TryGetValue(v, out var n)) f.SetValue(k, n);
			g.name += "(Clone)";
			// This stub always makes the copy active, while Unity's Instantiate keeps the
			// original's active state, so an inactive prefab gives an inactive copy there.
			g.active = true;
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		public static void Destroy(Object obj, float t) {
			if (obj == null) return;
			// A zero delay removes the object at once, mid-frame, in this stub; Unity defers every
			// Destroy until after the current Update loop.
			if (t <= 0) Engine.Remove(obj);
			else Engine.destroys.Add((obj, Engine.now + t));
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		internal bool live { get { return !destroyed && active && (transform.p == null || transform.p.gameObject.live); } }

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.live && o.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(o => o.live && o.tag == tag).ToArray(); }

		public void SendMessage(string method) { SendMessage(method, null); }

		public void SendMessage(string method, object value) {
			bool received = false;
			foreach (var s in components.OfType<MonoBehaviour>().ToList())
				received |= Engine.Call(s, method, value);
			if (!received) Console.Error.WriteLine("SendMessage " + method + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public bool enabled = true;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		internal Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void Invoke(string method, float time) { InvokeRepeating(method, time, 0); }

		public void InvokeRepeating(string method, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Inv { mb = this, method = method, due = Engine.now + time, every = repeatRate });
		}

		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.mb == this); }
		public static void print(object message) { Console.WriteLine(message); }
	}
}
