// Stand-in for the Unity engine (not Unity): frames in Unity's order, coroutines, invokes, box
// collisions, levels and PlayerPrefs. Engine is what the player drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Later { public MonoBehaviour owner; public IEnumerator steps; public string method; public double at; public float repeat; public bool endOfFrame; }

		public const float fixedDeltaTime = 0.02f;
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Later> routines = new List<Later>(), invokes = new List<Later>();
		internal static List<string> levels = new List<string>();
		static List<Action> builders = new List<Action>();
		internal static int load = -1;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// Starts anew: no scene or levels, time at 0, PlayerPrefs read from the file (none when null).
		public static void Reset(string prefsFile)
		{
			Unload();
			load = -1;
			levels.Clear();
			builders.Clear();
			quit = false;
			Time.now = 0;
			Time.timeScale = AudioListener.volume = 1f;
			Screen.sleepTimeout = 0;
			PlayerPrefs.Load(prefsFile);
		}

		// A level of the build, in build order, and the code that builds its objects.
		public static void AddLevel(string name, Action build)
		{
			levels.Add(name);
			builders.Add(build);
		}

		// One frame of 0.02 s scaled time; input runs where the UI takes taps, before the scripts' Update.
		public static void Frame(Action input = null)
		{
			StartPending();
			Time.smoothDeltaTime = fixedDeltaTime * Time.timeScale;
			Time.now += Time.smoothDeltaTime;
			if (Time.timeScale > 0f)
			{
				Each("FixedUpdate");
				Physics();
			}
			StartPending();
			if (input != null)
				input();
			Each("Update");
			Resume(false);
			foreach (Later t in invokes.ToArray())
				if (t.at <= Time.now && t.owner.gameObject.activeInHierarchy)
				{
					if (t.repeat < 0f)
						invokes.Remove(t);
					t.at = Time.now + t.repeat;
					if (Method(t.owner, t.method) == null)
						Debug.Log("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
					Call(t.owner, t.method);
				}
			Each("LateUpdate");
			Resume(true);
			if (load < 0)
				return;
			Unload();
			Application.loadedLevel = load;
			load = -1;
			builders[Application.loadedLevel]();
			StartPending();
		}

		// The old scene's objects, coroutines and invokes go.
		static void Unload()
		{
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			touching.Clear();
		}

		// To every script of the active objects, as Unity sends OnApplicationFocus.
		public static void Broadcast(string methodName, object value)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					go.SendMessage(methodName, value);
		}

		static IEnumerable<MonoBehaviour> Scripts()
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && go.activeInHierarchy)
						yield return (MonoBehaviour)c;
		}

		// Start before a script's first update, also for one enabled by another's Start.
		static void StartPending()
		{
			for (bool again = true; again; )
			{
				again = false;
				foreach (MonoBehaviour mb in Scripts())
					if (!mb.started && mb.awoken)
					{
						mb.started = again = true;
						Call(mb, "Start");
					}
			}
		}

		static void Each(string methodName)
		{
			foreach (MonoBehaviour mb in Scripts())
				if (mb.started)
					Call(mb, methodName);
		}

		internal static void Wake(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !((MonoBehaviour)c).awoken)
				{
					((MonoBehaviour)c).awoken = true;
					Call((MonoBehaviour)c, "Awake");
				}
			foreach (Transform child in go.transform)
				Wake(child.gameObject);
		}

		internal static MethodInfo Method(MonoBehaviour mb, string methodName)
		{
			return mb.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		// A script's exception is logged and the frame goes on, as in Unity.
		internal static void Call(MonoBehaviour mb, string methodName, object value = null)
		{
			MethodInfo m = Method(mb, methodName);
			try
			{
				if (m != null)
					m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}

		internal static void Advance(Later r)
		{
			try
			{
				if (!r.steps.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Debug.Log(e.GetType().Name + ": " + e.Message);
				return;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.at = Time.now + (wait == null ? 0f : wait.seconds);
			r.endOfFrame = r.steps.Current is WaitForEndOfFrame;
			routines.Add(r);
		}

		// A coroutine goes on in scaled time, or at the frame's end; it stops with its object.
		static void Resume(bool endOfFrame)
		{
			foreach (Later r in routines.ToArray())
				if (!r.owner.gameObject.activeInHierarchy || r.endOfFrame == endOfFrame && r.at <= Time.now + 1e-6)
				{
					routines.Remove(r);
					if (r.owner.gameObject.activeInHierarchy)
						Advance(r);
				}
		}

		// Each pair of enabled boxes, one with a Rigidbody, that begins to overlap in this step.
		static void Physics()
		{
			List<Collider> boxes = new List<Collider>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is Collider && ((Collider)c).enabled && go.activeInHierarchy)
						boxes.Add((Collider)c);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					Collider a = boxes[i], b = boxes[j];
					Vector3 d = a.transform.position - b.transform.position, s = ((BoxCollider)a).size + ((BoxCollider)b).size;
					if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null || Math.Abs(d.x) * 2 >= s.x
						|| Math.Abs(d.y) * 2 >= s.y || Math.Abs(d.z) * 2 >= s.z || !now.Add((a, b)) || touching.Contains((a, b)))
						continue;
					if (a.isTrigger || b.isTrigger)
					{
						a.gameObject.SendMessage("OnTriggerEnter", b);
						b.gameObject.SendMessage("OnTriggerEnter", a);
					}
					else
					{
						a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b });
						b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a });
					}
				}
			touching = now;
		}
	}

	public static class Time
	{
		internal static double now;
		public static float timeScale = 1f, smoothDeltaTime;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform;
		public static int loadedLevel;
		public static string loadedLevelName { get { return Engine.levels[loadedLevel]; } }

		// The level loads at the frame's end.
		public static void LoadLevel(int index) { Engine.load = index; }
		public static void LoadLevel(string name) { Engine.load = Engine.levels.IndexOf(name); }
		public static void Quit() { Engine.quit = true; }

		// No browser here: the address is printed.
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	// Kept in a plain file, a key a line, as the phone keeps them between runs.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string file;

		public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : 0f; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }

		internal static void Load(string path)
		{
			file = path;
			prefs.Clear();
			if (file != null && File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					string[] f = line.Split('\t');
					prefs[f[0]] = f[1] == "int" ? (object)int.Parse(f[2]) : float.Parse(f[2], CultureInfo.InvariantCulture);
				}
		}

		public static void Save()
		{
			if (file == null)
				return;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> p in prefs)
				lines.Add(p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(file, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }
}
