// A plain stand-in for the Unity engine: transforms, vectors, rotations, the camera and raycasts
// against box colliders. Math hands on to System.Numerics.
using System;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine {
	/// <summary>The local pose under parent; position and rotation are world values.</summary>
	public class Transform : Component {
		internal N.Vector3 lp;
		internal N.Quaternion lr = N.Quaternion.Identity;
		internal Transform p;
		internal List<Transform> children = new List<Transform>();

		N.Vector3 wp { get { return p == null ? lp : p.wp + N.Vector3.Transform(lp, p.wr); } }
		N.Quaternion wr { get { return p == null ? lr : p.wr * lr; } }

		public Vector3 position {
			get { return new Vector3(wp); }
			set { lp = p == null ? value.n : N.Vector3.Transform(value.n - p.wp, N.Quaternion.Inverse(p.wr)); }
		}

		public Quaternion rotation {
			get { return new Quaternion(wr); }
			set { lr = p == null ? value.q : N.Quaternion.Inverse(p.wr) * value.q; }
		}

		public Vector3 eulerAngles { set { rotation = Quaternion.Euler(value); } }

		/// <summary>Setting the parent keeps the world pose.</summary>
		public Transform parent {
			get { return p; }
			set {
				var pos = position;
				var rot = rotation;
				p?.children.Remove(this);
				p = value;
				p?.children.Add(this);
				position = pos;
				rotation = rot;
			}
		}

		public Vector3 TransformDirection(Vector3 direction) { return new Vector3(N.Vector3.Transform(direction.n, wr)); }

		public void LookAt(Transform target) {
			var d = target.position - position;
			if (d.n != N.Vector3.Zero) rotation = Quaternion.LookRotation(d);
		}

		public void Rotate(float x, float y, float z) { lr = lr * Quaternion.Euler(new Vector3(x, y, z)).q; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal N.Vector3 n { get { return new N.Vector3(x, y, z); } }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.n - b.n); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.n * d); }
		public static float Distance(Vector3 a, Vector3 b) { return N.Vector3.Distance(a.n, b.n); }
	}

	/// <summary>Euler angles in degrees, applied Z, then X, then Y.</summary>
	public struct Quaternion {
		internal N.Quaternion q;
		internal Quaternion(N.Quaternion q) { this.q = q; }
		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }
		const float Deg = MathF.PI / 180;
		public static Quaternion Euler(Vector3 e) { return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(e.y * Deg, e.x * Deg, e.z * Deg)); }

		/// <summary>Points +z along forward with up kept up.</summary>
		public static Quaternion LookRotation(Vector3 forward) {
			var f = forward;
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(f.x, f.z), MathF.Atan2(-f.y, MathF.Sqrt(f.x * f.x + f.z * f.z)), 0));
		}
	}

	public static class Mathf {
		public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
		public static float Round(float f) { return MathF.Round(f); }
		public static int RoundToInt(float f) { return (int)MathF.Round(f); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// A fixed step of 0.02 seconds scaled by timeScale; Unity's deltaTime comes from the real
		/// frame time.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1280 by 720 in this stub, while Unity reports the real screen or window size.
		/// </summary>
		public const int width = 1280;
		public const int height = 720;
	}

	public struct Ray { public Vector3 origin, direction; }
	public struct RaycastHit { public Collider collider; public Vector3 point; }
	public struct LayerMask { }

	public class Camera : Component {
		public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); } }

		/// <summary>From the camera through that pixel of a 60-degree vertical view.</summary>
		public Ray ScreenPointToRay(Vector3 pos) {
			// The view angle is fixed at 60 degrees here, while Unity reads the camera's
			// fieldOfView.
			float k = MathF.Tan(30 * MathF.PI / 180) / (Screen.height / 2f);
			var d = new N.Vector3((pos.x - Screen.width / 2f) * k, (pos.y - Screen.height / 2f) * k, 1);
			return new Ray { origin = transform.position, direction = transform.TransformDirection(new Vector3(N.Vector3.Normalize(d))) };
		}
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity); }

		/// <summary>The nearest enabled box collider of an active object; a box holding the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			hit = default;
			var o = origin.n;
			var d = N.Vector3.Normalize(direction.n);
			float best = maxDistance;
			foreach (var g in Engine.objects)
				if (g.live)
					foreach (var box in g.GetComponents<BoxCollider>()) {
						// Boxes are axis-aligned at the object's world position: unlike Unity's
						// colliders, they ignore the object's rotation and scale and have no
						// center offset.
						var c = g.transform.position.n;
						var t1 = (c - box.size.n / 2 - o) / d;
						var t2 = (c + box.size.n / 2 - o) / d;
						var near = N.Vector3.Min(t1, t2);
						var far = N.Vector3.Max(t1, t2);
						float enter = MathF.Max(near.X, MathF.Max(near.Y, near.Z));
						float exit = MathF.Min(far.X, MathF.Min(far.Y, far.Z));
						if (box.enabled && enter >= 0 && enter <= exit && enter <= best) {
							best = enter;
							hit = new RaycastHit { collider = box, point = new Vector3(o + d * enter) };
						}
					}
			return hit.collider != null;
		}
	}

	public static class Debug {
		/// <summary>Drawn in the Scene view only, so nothing here.</summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
