// A plain stand-in for the Unity engine: the components the scripts use, input, PlayerPrefs kept
// on disk, WWW over HTTP, and the UI and cross-platform input parts. No device, sound or renderer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public class Collider : Component { }
	public class BoxCollider : Collider { public Vector3 size = new Vector3(1, 1, 1); }
	public class Rigidbody : Component { }
	public class AudioSource : Component { public float volume = 1; }
	public class GUIText : Component { public string text = ""; }

	public class Animation : Component {
		/// <summary>
		/// Prints the call instead of playing a clip as Unity would.
		/// </summary>
		public void Play() { Console.WriteLine("Animation.Play on " + gameObject.name); }
	}

	public class Renderer : Component {
		Material copy;
		public Material material { get { return copy ??= new Material(); } }
	}

	public class Material {
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string name, Color color) { colors[name] = color; }
		public Color GetColor(string name) { return colors.GetValueOrDefault(name); }
	}

	public static class Handheld {
		/// <summary>
		/// Prints instead of vibrating the device.
		/// </summary>
		public static void Vibrate() { Console.WriteLine("Handheld.Vibrate"); }
	}

	public enum KeyCode { Escape }

	/// <summary>The host presses a key for the next frame.</summary>
	public static class Input {
		internal static HashSet<string> down = new HashSet<string>(), next = new HashSet<string>();
		public static void Press(string key) { next.Add(key.ToLowerInvariant()); }
		public static bool GetKeyDown(string key) { return down.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString().ToLowerInvariant()); }
	}

	/// <summary>Kept in PlayerPrefs.txt in the working directory between runs; missing keys give 0 or "".</summary>
	public static class PlayerPrefs {
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs = File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static string GetString(string key) { return prefs.GetValueOrDefault(key, ""); }
		public static float GetFloat(string key) { return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0; }
		public static int GetInt(string key) { return int.TryParse(GetString(key), out var i) ? i : 0; }
		public static void SetFloat(string key, float value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void SetString(string key, string value) {
			prefs[key] = value;
			// The whole file is rewritten on every set, while Unity keeps its own store and writes
			// it on PlayerPrefs.Save or on quit.
			File.WriteAllLines(path, prefs.Select(p => p.Key + "\t" + p.Value));
		}

		public static void DeleteAll() {
			prefs.Clear();
			File.Delete(path);
		}
	}

	/// <summary>An HTTP GET started on construction; HttpClient takes the http_proxy setting.</summary>
	public class WWW {
		static HttpClient http = new HttpClient();
		Task<string> answer;
		public WWW(string url) { answer = http.GetStringAsync(url); }
		public bool isDone { get { return answer.IsCompleted; } }
		public string text { get { return answer.IsCompletedSuccessfully ? answer.Result : ""; } }
		public string error { get { return answer.IsFaulted ? answer.Exception.GetBaseException().Message : null; } }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text = ""; public Color color; }
	public class Scrollbar : Component { public float value; }
}

namespace UnityStandardAssets.CrossPlatformInput {
	/// <summary>The on-screen stick; the host sets its axes.</summary>
	public class Joystick : UnityEngine.MonoBehaviour { }

	public static class CrossPlatformInputManager {
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static float GetAxis(string name) { return axes.GetValueOrDefault(name); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
	}
}
