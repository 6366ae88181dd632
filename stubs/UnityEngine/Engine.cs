// Plain stand-in for the Unity engine, not Unity: the frame loop that the host drives, and the engine's
// static services, with only the members that the game's scripts and the start call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Unity's player loop, driven by the host; not a Unity name.
	/// </summary>
	public static class Engine
	{
		private class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double time;
		}

		internal static List<AsyncOperation> loads = new List<AsyncOperation>();
		private static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static List<MonoBehaviour> waking = new List<MonoBehaviour>();
		private static List<Invocation> invocations = new List<Invocation>();
		private static KeyCode pressed;
		private static double time;

		/// <summary>
		/// Drops the last scene's behaviours, invokes and loads, as loading another scene does.
		/// </summary>
		public static void NewScene()
		{
			behaviours.Clear();
			waking.Clear();
			invocations.Clear();
			loads.Clear();
			pressed = KeyCode.None;
			time = 0;
			Application.loadedLevelName = null;
		}

		/// <summary>
		/// Presses the key: Input.GetKeyDown sees it during the next step.
		/// </summary>
		public static void PressKey(KeyCode key)
		{
			pressed = key;
		}

		/// <summary>
		/// Runs that much game time in steps of Time.deltaTime, one step at least.
		/// </summary>
		public static void Run(float seconds)
		{
			int steps = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
			for(int i = 0; i < steps; i++)
			{
				Step();
			}
		}

		private static void Step()
		{
			MonoBehaviour[] woken = waking.ToArray();
			waking.Clear();
			foreach(MonoBehaviour behaviour in woken)
			{
				behaviour.Call("Awake");
			}
			foreach(MonoBehaviour behaviour in woken)
			{
				behaviour.Call("Start");
			}
			Input.down = pressed;
			pressed = KeyCode.None;
			time += Time.deltaTime;
			foreach(MonoBehaviour behaviour in behaviours.ToArray())
			{
				if(behaviour.gameObject.activeInHierarchy)
				{
					behaviour.Call("FixedUpdate");
					behaviour.Call("Update");
				}
			}
			foreach(Invocation invocation in invocations.OrderBy(i => i.time).ToArray())
			{
				if(invocation.time <= time + 0.0001 && invocations.Remove(invocation))
				{
					invocation.target.Call(invocation.method);
				}
			}
			foreach(AsyncOperation load in loads.ToArray())
			{
				load.Step();
			}
			Input.down = KeyCode.None;
		}

		internal static void Add(MonoBehaviour behaviour)
		{
			behaviours.Add(behaviour);
			waking.Add(behaviour);
		}

		internal static void Invoke(MonoBehaviour target, string method, float delay)
		{
			invocations.Add(new Invocation { target = target, method = method, time = time + delay });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			invocations.RemoveAll(i => i.target == target && i.method == method);
		}
	}

	public static class Time
	{
		/// <summary>
		/// The length of each of the engine's steps.
		/// </summary>
		public static float deltaTime = 0.02f;
		public static float timeScale = 1;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static KeyCode down;

		public static bool GetKeyDown(KeyCode key)
		{
			return key != KeyCode.None && key == down;
		}
	}

	/// <summary>
	/// String and int values by key, written by Save to PlayerPrefs.txt (key=value lines) in the working folder
	/// and read back from it at the first use.
	/// </summary>
	public static class PlayerPrefs
	{
		private const string file = "PlayerPrefs.txt";
		private static Dictionary<string, string> values;

		private static Dictionary<string, string> Values
		{
			get
			{
				if(values == null)
				{
					values = new Dictionary<string, string>();
					foreach(string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
					{
						int at = line.IndexOf('=');
						if(at > 0)
						{
							values[line.Substring(0, at)] = line.Substring(at + 1);
						}
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static string GetString(string key)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static int GetInt(string key)
		{
			int value;
			return int.TryParse(GetString(key), out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static void Save()
		{
			File.WriteAllLines(file, Values.Select(pair => pair.Key + "=" + pair.Value));
		}

		public static void DeleteAll()
		{
			values = new Dictionary<string, string>();
		}
	}

	/// <summary>
	/// No other scene exists here: loading one prints it and records its name.
	/// </summary>
	public static class Application
	{
		public static string loadedLevelName;

		public static void LoadLevel(string name)
		{
			Console.WriteLine("Loading level " + name);
			loadedLevelName = name;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation load = new AsyncOperation(name);
			Engine.loads.Add(load);
			return load;
		}
	}

	/// <summary>
	/// A load whose progress rises from 0 to 1 over 20 steps; the level loads when it reaches 1.
	/// </summary>
	public class AsyncOperation
	{
		private string level;
		private int steps;

		internal AsyncOperation(string level)
		{
			this.level = level;
		}

		public float progress { get { return Math.Min(1f, steps / 20f); } }

		internal void Step()
		{
			steps++;
			if(steps == 20)
			{
				Engine.loads.Remove(this);
				Application.LoadLevel(level);
			}
		}
	}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds) { }
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}
}
