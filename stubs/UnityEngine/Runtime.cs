// Stand-in for Unity's runtime services (UnityEngine: Time, Input, Touch, KeyCode, PlayerPrefs, Debug,
// Application, AudioListener), and Engine: the host's frame loop, which is not Unity API. One frame is
// 0.02 s of a simulated clock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get { return Engine.FrameTime; } }
		public static float fixedDeltaTime { get { return Engine.FrameTime; } }
		public static float realtimeSinceStartup { get { return time; } }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { Escape, Menu }

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>The host sets the touches, the mouse and the keys through Engine.</summary>
	public static class Input
	{
		internal static readonly List<Touch> touches = new List<Touch>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int i) { return touches[i]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	/// <summary>Ints kept as "key=value" lines in PlayerPrefs.txt in the working directory.</summary>
	public static class PlayerPrefs
	{
		const string FILE = "PlayerPrefs.txt";

		static Dictionary<string, int> Read()
		{
			Dictionary<string, int> prefs = new Dictionary<string, int>();
			if (File.Exists(FILE))
				foreach (string line in File.ReadAllLines(FILE))
				{
					string[] kv = line.Split('=');
					prefs[kv[0]] = int.Parse(kv[1]);
				}
			return prefs;
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Read().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in prefs) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(FILE, lines);
		}

		public static void DeleteAll() { File.Delete(FILE); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static void Quit() { Engine.HasQuit = true; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>
	/// The host's part of the engine: steps frames, holds the scene and feeds the input. Per frame, for
	/// the scripts on active objects: Awake once (also for disabled scripts, as in Unity), then for the
	/// enabled ones Start once, FixedUpdate, the collision pass, then Update.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<Collider, HashSet<Collider>> touching = new Dictionary<Collider, HashSet<Collider>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Set by Application.Quit.</summary>
		public static bool HasQuit { get; internal set; }

		public static void Step()
		{
			Time.frameCount++;
			Time.time = Time.frameCount * FrameTime;
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.components)
					if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);

			foreach (MonoBehaviour b in scripts)
				if (!b.awoken && b.gameObject.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
			foreach (MonoBehaviour b in scripts)
				if (!b.started && Live(b)) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in scripts)
				if (Live(b)) Call(b, "FixedUpdate");
			Collide();
			foreach (MonoBehaviour b in scripts)
				if (Live(b)) Call(b, "Update");
			Input.keysDown.Clear();
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !HasQuit; i--)
				Step();
		}

		/// <summary>Destroys every object and sets the clock and the input back to the start.</summary>
		public static void Clear()
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.transform.parent) Object.Destroy(g);
			touching.Clear();
			Time.frameCount = 0;
			Time.time = 0;
			Untouch();
			Input.keysDown.Clear();
			HasQuit = false;
		}

		/// <summary>Puts one finger at screen pixels x, y, which is also the mouse position.</summary>
		public static void Touch(float x, float y)
		{
			Input.touches.Clear();
			Input.touches.Add(new Touch { position = new Vector2(x, y) });
			Input.mousePosition = new Vector3(x, y, 0);
		}

		public static void Untouch() { Input.touches.Clear(); }

		/// <summary>The key is down for the next frame only.</summary>
		public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }

		static bool Live(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		/// <summary>
		/// A moving body (active, with a non-kinematic Rigidbody and a BoxCollider) that newly overlaps
		/// another active box gets OnCollisionEnter on its enabled scripts.
		/// </summary>
		static void Collide()
		{
			List<BoxCollider> boxes = new List<BoxCollider>();
			foreach (GameObject g in objects)
			{
				BoxCollider box = g.GetComponent<BoxCollider>();
				if (box && g.activeInHierarchy) boxes.Add(box);
			}
			foreach (BoxCollider mover in boxes)
			{
				Rigidbody body = mover.rigidbody;
				if (!body || body.isKinematic) { touching.Remove(mover); continue; }
				HashSet<Collider> before;
				touching.TryGetValue(mover, out before);
				HashSet<Collider> now = new HashSet<Collider>();
				Bounds bounds = mover.bounds;
				foreach (BoxCollider other in boxes)
					if (other != mover && bounds.Intersects(other.bounds)) now.Add(other);
				touching[mover] = now;
				foreach (Collider other in now)
				{
					if (before != null && before.Contains(other)) continue;
					foreach (Component c in mover.gameObject.components.ToArray())
						if (c is MonoBehaviour && Live((MonoBehaviour)c))
							Call((MonoBehaviour)c, "OnCollisionEnter", new Collision { collider = other });
				}
			}
		}

		/// <summary>
		/// Calls an instance method of any visibility that takes the given arguments, if the script has
		/// one; an exception is printed and the frame goes on, as in Unity.
		/// </summary>
		internal static void Call(MonoBehaviour b, string name, params object[] args)
		{
			Type type = b.GetType();
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				Type[] types = args.Length == 0 ? Type.EmptyTypes : new[] { args[0].GetType() };
				m = methods[key] = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
			}
			if (m == null) return;
			try { m.Invoke(b, args); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
		}
	}
}
