// A plain stand-in for the Unity engine (the host that runs src/), not the engine:
// the frame loop, time, input, scene loads, PlayerPrefs and what is said on standard output,
// plus the host-side calls (Engine.Frame, Input.Press, Input.SetTouches, Application.levels/build).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static int frame;

		internal class Routine { public IEnumerator body; public double until; public int frame; }

		/// <summary>Every line said on standard output (sounds, URLs, Quit, logs), for the host to read.</summary>
		public static readonly List<string> Said = new List<string>();

		public static void Say(string line) { Said.Add(line); Console.WriteLine(line); }

		/// <summary>Calls a message method by name, if the behaviour has one; an exception is logged, as Unity does.</summary>
		internal static void Call(MonoBehaviour b, string method, params object[] args)
		{
			MethodInfo m = b.GetType().GetMethod(method, Any);
			if (m == null) return;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(b.GetType().Name + "." + method + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy) list.AddRange(g.components.OfType<MonoBehaviour>());
			return list;
		}

		internal static void Step(MonoBehaviour owner, Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Console.Error.WriteLine(e); more = false; }
			if (!more) { owner.routines.Remove(r); return; }
			WaitForSeconds w = r.body.Current as WaitForSeconds;
			r.until = w == null ? 0 : Time.now + w.seconds;
			r.frame = frame;
		}

		/// <summary>Runs one frame of dt seconds in Unity's order.</summary>
		public static void Frame(float dt)
		{
			frame++;
			// deltaTime is dt as given and timeScale is never applied, unlike Unity, which scales
			// deltaTime by timeScale.
			Time.deltaTime = dt;
			Time.now += dt;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.enabled) { b.started = true; Call(b, "Start"); }
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour b in live)
				if (b.started && b.isActiveAndEnabled) Call(b, "Update");
			foreach (MonoBehaviour b in live)
				foreach (Routine r in b.routines.ToArray())
					if (b.gameObject.activeInHierarchy && r.frame < frame && Time.now >= r.until) Step(b, r);
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.isActiveAndEnabled) Call(b, "LateUpdate");
			// Physics and its trigger messages run here after LateUpdate and FixedUpdate is never
			// sent, whereas Unity runs its fixed physics step with FixedUpdate and trigger
			// messages before Update.
			Physics(dt);
			foreach (GameObject g in doomed.ToArray()) Remove(g);
			doomed.Clear();
			Load();
			Input.down.Clear();
			// held is cleared together with down, so GetKey is true for one frame only, unlike
			// Unity, where it stays true while the key is held.
			Input.held.Clear();
			Input.touches = new Touch[0];
		}

		static void Physics(float dt)
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject g in objects.ToArray())
			{
				if (!g.activeInHierarchy) continue;
				Rigidbody body = g.GetComponent<Rigidbody>();
				if (body != null && !body.isKinematic && body.useGravity)
				{
					body.velocity += new Vector3(0, -9.81f, 0) * dt;
					g.transform.position += body.velocity * dt;
				}
				colliders.AddRange(g.components.OfType<Collider>().Where(c => c.enabled));
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], c = colliders[j];
					// Any overlapping pair with a Rigidbody on either side gets OnTriggerEnter and
					// OnTriggerExit, without Unity's isTrigger check and with no collision
					// messages.
					if (a.gameObject != c.gameObject && (a.rigidbody != null || c.rigidbody != null) && Overlap(a, c)) now.Add((a, c));
				}
			foreach (var p in touching.Where(p => !now.Contains(p) && colliders.Contains(p.Item1) && colliders.Contains(p.Item2)).ToList())
				Tell(p, "OnTriggerExit");
			foreach (var p in now.Where(p => !touching.Contains(p)).ToList())
				Tell(p, "OnTriggerEnter");
			touching = now;
		}

		static void Tell((Collider, Collider) p, string message)
		{
			foreach (MonoBehaviour b in p.Item1.gameObject.components.OfType<MonoBehaviour>().ToArray()) Call(b, message, p.Item2);
			foreach (MonoBehaviour b in p.Item2.gameObject.components.OfType<MonoBehaviour>().ToArray()) Call(b, message, p.Item1);
		}

		// Boxes at the transform's position: BoxCollider center and size, SphereCollider radius.
		static bool Overlap(Collider a, Collider b)
		{
			Vector3 ca, ha, cb, hb;
			Box(a, out ca, out ha);
			Box(b, out cb, out hb);
			// Rotation and scale are ignored and a sphere is tested as its bounding cube, unlike
			// Unity's real shapes.
			return Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y && Math.Abs(ca.z - cb.z) < ha.z + hb.z;
		}

		static void Box(Collider c, out Vector3 center, out Vector3 half)
		{
			BoxCollider box = c as BoxCollider;
			float r = box == null ? ((SphereCollider)c).radius : 0;
			center = c.transform.position + (box == null ? Vector3.zero : box.center);
			half = box == null ? new Vector3(r, r, r) : box.size * 0.5f;
		}

		static void Remove(GameObject g)
		{
			foreach (Transform child in g.transform) Remove(child.gameObject);
			g.destroyed = true;
			objects.Remove(g);
		}

		/// <summary>Carries out a pending Application.LoadLevel: every object not kept goes and the host builds the scene.</summary>
		public static void Load()
		{
			if (Application.pending == null) return;
			string scene = Application.pending;
			Application.pending = null;
			foreach (GameObject g in objects.ToArray())
			{
				Transform root = g.transform;
				while (root.parent != null) root = root.parent;
				if (!root.gameObject.keep) Remove(g);
			}
			Application.loadedLevel = Array.IndexOf(Application.levels, scene);
			Application.loadedLevelName = scene;
			Application.build(scene);
		}
	}

	public static class Time
	{
		internal static double now;
		public static float deltaTime;
		public static float timeScale = 1;
		/// <summary>The host's frame steps added up, so runs repeat exactly.</summary>
		public static float realtimeSinceStartup { get { return (float)now; } }
	}

	public enum KeyCode { W, A, S, D, Q, Escape, LeftArrow, RightArrow, UpArrow, DownArrow }

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
		internal static Touch[] touches = new Touch[0];
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		/// <summary>Host: the key goes down (and is held) for the next frame.</summary>
		public static void Press(KeyCode key) { down.Add(key); held.Add(key); }
		/// <summary>Host: the touches on the screen for the next frame.</summary>
		public static void SetTouches(params Touch[] frameTouches) { touches = frameTouches; }
	}

	public static class Application
	{
		/// <summary>Host: the build list, and who builds a scene when it is loaded.</summary>
		public static string[] levels = new string[0];
		public static Action<string> build = delegate { };
		public static bool quit;
		internal static string pending;
		public static int loadedLevel;
		public static string loadedLevelName = "";

		/// <summary>
		/// An unknown name or index is ignored silently, while Unity logs an error.
		/// </summary>
		public static void LoadLevel(string name) { if (Array.IndexOf(levels, name) >= 0) pending = name; }
		public static void LoadLevel(int index) { if (index >= 0 && index < levels.Length) pending = levels[index]; }
		public static void Quit() { quit = true; Engine.Say("Application.Quit"); }
		public static void OpenURL(string url) { Engine.Say("OpenURL: " + url); }
	}

	/// <summary>Kept in PlayerPrefs.txt in the working folder.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, object>();
			if (File.Exists(FileName))
				foreach (string line in File.ReadAllLines(FileName))
				{
					string[] f = line.Split('\t');
					if (f.Length == 3) values[f[0]] = f[1] == "i" ? (object)int.Parse(f[2]) : float.Parse(f[2], System.Globalization.CultureInfo.InvariantCulture);
				}
			return values;
		}

		static void Set(string key, object value)
		{
			Values()[key] = value;
			File.WriteAllLines(FileName, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "f") + "\t" + Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture)));
		}

		public static int GetInt(string key) { object v; return Values().TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return Values().TryGetValue(key, out v) && v is float ? (float)v : 0f; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void DeleteAll() { values = new Dictionary<string, object>(); File.Delete(FileName); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Say(message.ToString()); }
	}

	public class WWW
	{
		/// <summary>Escapes text for a URL query (space as '+').</summary>
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}
}
