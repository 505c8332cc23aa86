// Stand-in for the Unity engine's player loop (UnityEngine): the host-facing side that a start or a test
// drives. It holds the host's scene list, loads levels, runs frames of 1/50 s (Start, FixedUpdate,
// physics, Update, coroutines, OnGUI), takes the finger's position and writes the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frameTime = 0.02f;
		public static TextWriter output = Console.Out;
		/// <summary>The build's scene list: each name with the code that builds its objects.</summary>
		public static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		/// <summary>The finger's screen point while it is down, null when it is up.</summary>
		public static Vector2? finger;
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static Vector2? lastFinger;
		internal static int pendingLevel = -1;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public float until;
		}

		public static void Log(string line) { output.WriteLine(line); }

		/// <summary>Starts afresh: no objects, time 0, and the preferences of that file (in memory when
		/// null).</summary>
		public static void Reset(string prefsFile)
		{
			objects.Clear();
			routines.Clear();
			Physics.reset();
			finger = lastFinger = null;
			pendingLevel = -1;
			Time.timeScale = 1;
			Time.frameCount = 0;
			Time.time = Time.timeSinceLevelLoad = 0;
			Application.loadedLevel = 0;
			Application.isLoadingLevel = false;
			iPhoneKeyboard.current = null;
			PlayerPrefs.Open(prefsFile);
		}

		/// <summary>Any object of that name, active or not.</summary>
		public static GameObject FindAny(string name) { return objects.Find(o => o.name == name); }

		/// <summary>Destroys what DontDestroyOnLoad did not keep, builds the scene, then Awake and
		/// OnLevelWasLoaded.</summary>
		public static void LoadLevel(int index)
		{
			pendingLevel = -1;
			foreach (GameObject o in objects)
			{
				Transform root = o.transform;
				while (root.parent != null) root = root.parent;
				if (!root.gameObject.kept) o.destroyed = true;
			}
			objects.RemoveAll(o => o.destroyed);
			routines.RemoveAll(r => !r.owner);
			Application.loadedLevel = index;
			Time.timeSinceLevelLoad = 0;
			scenes[index].Value();
			Log("level " + index + " " + scenes[index].Key);
			foreach (MonoBehaviour b in behaviours().FindAll(b => !b.awoken))
			{
				b.awoken = true;
				call(b, "Awake", null);
			}
			each("OnLevelWasLoaded", index);
			Application.isLoadingLevel = false;
		}

		/// <summary>The application has its focus back.</summary>
		public static void Focus()
		{
			each("OnApplicationFocus", true);
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - frameTime / 2; t += frameTime) Frame();
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.time += frameTime * Time.timeScale;
			Time.timeSinceLevelLoad += frameTime * Time.timeScale;
			Input.touches = finger == null ? new Touch[0] : new[] { new Touch { position = finger.Value, phase = lastFinger == null ? TouchPhase.Began : lastFinger.Value.x == finger.Value.x && lastFinger.Value.y == finger.Value.y ? TouchPhase.Stationary : TouchPhase.Moved } };
			lastFinger = finger;
			foreach (MonoBehaviour b in behaviours().FindAll(b => !b.started))
			{
				if (!b || !b.gameObject.active) continue;
				b.started = true;
				call(b, "Start", null);
			}
			if (Time.timeScale > 0)
			{
				each("FixedUpdate");
				Physics.step(frameTime);
			}
			each("Update");
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner && Time.frameCount > r.frame && Time.time >= r.until) step(r);
			}
			routines.RemoveAll(r => !r.owner);
			each("OnGUI");
			foreach (GameObject o in objects.ToArray())
			{
				if (o.audio) o.audio.tick(frameTime);
			}
			Input.keysDown.Clear();
			if (pendingLevel >= 0) LoadLevel(pendingLevel);
		}

		/// <summary>Calls the method on every script of the active objects.</summary>
		static void each(string method, object value = null)
		{
			foreach (MonoBehaviour b in behaviours())
			{
				if (b && b.gameObject.active) call(b, method, value);
			}
		}

		static List<MonoBehaviour> behaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray())
			{
				if (o.active) found.AddRange(o.components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c));
			}
			return found;
		}

		/// <summary>Calls a script's method by name, public or not, with the value where it takes one; an
		/// IEnumerator it returns runs as a coroutine; what it throws is logged.</summary>
		internal static bool call(MonoBehaviour b, string name, object value)
		{
			MethodInfo m;
			if (!methods.TryGetValue((b.GetType(), name), out m))
			{
				methods[(b.GetType(), name)] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			if (m == null) return false;
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
				if (result is IEnumerator steps) startCoroutine(b, steps);
			}
			catch (TargetInvocationException e)
			{
				Log("error: " + b.GetType().Name + "." + name + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
			return true;
		}

		internal static void startCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			step(r);
		}

		static void step(Routine r)
		{
			try
			{
				if (r.steps.MoveNext())
				{
					r.frame = Time.frameCount;
					r.until = r.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
					return;
				}
			}
			catch (Exception e)
			{
				Log("error: " + r.owner.GetType().Name + " coroutine: " + e.GetType().Name + ": " + e.Message);
			}
			routines.Remove(r);
		}
	}
}
