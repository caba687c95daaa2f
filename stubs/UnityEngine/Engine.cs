// Stand-in for the Unity player: the host's side (the build settings' scenes, the loaded scene's
// objects, a frame of the player loop, messages sent to scripts by name) and Application, Time,
// Debug and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// The build settings: the host adds one builder a scene.
		public static List<Action> scenes = new List<Action>();
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static bool building;
		static bool inFrame;
		static int pendingLevel = -1;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double time;
			public float rate;
		}

		// One frame: FixedUpdate, the physics step, Update, then the due Invokes; a scene asked
		// for during the frame loads at its end.
		public static void Frame()
		{
			inFrame = true;
			Time.frameCount++;
			Time.now += Time.deltaTime;
			Broadcast("FixedUpdate");
			Physics.Step();
			Broadcast("Update");
			foreach (Invocation invocation in invokes.ToArray())
			{
				if (invocation.target.gameObject.destroyed || invocation.time > Time.now + 1e-4 || !invokes.Contains(invocation))
					continue;
				if (invocation.rate > 0f)
					invocation.time += invocation.rate;
				else
					invokes.Remove(invocation);
				Call(invocation.target, invocation.method, null);
			}
			inFrame = false;
			if (pendingLevel >= 0)
				Load();
		}

		internal static void LoadLevel(int _level)
		{
			pendingLevel = _level;
			if (!inFrame)
				Load();
		}

		// Unloads the current scene (OnDisable to its scripts) and builds the next one; its
		// scripts wake once the whole scene is built.
		static void Load()
		{
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject gameObject in objects.ToArray())
			{
				if (gameObject.activeInHierarchy)
					gameObject.SetActive(false);
				gameObject.destroyed = true;
			}
			objects.Clear();
			invokes.Clear();
			Application.loadedLevel = level;
			building = true;
			scenes[level]();
			building = false;
			foreach (GameObject gameObject in objects.ToArray())
				gameObject.components.ForEach(Wake);
		}

		// Only on an active object.
		internal static void Wake(Component _component)
		{
			if (!_component.gameObject.activeInHierarchy)
				return;
			if (!_component.awoken)
			{
				_component.awoken = true;
				Call(_component, "Awake", null);
			}
			if (_component is Behaviour && ((Behaviour)_component).enabled)
				Call(_component, "OnEnable", null);
		}

		// Sends a message to every enabled script of every active object, Start first where due.
		static void Broadcast(string _message)
		{
			foreach (GameObject gameObject in objects.ToArray())
			{
				foreach (Component component in gameObject.components.ToArray())
				{
					if (!gameObject.activeInHierarchy || !(component is Behaviour) || !((Behaviour)component).enabled)
						continue;
					if (!component.started)
					{
						component.started = true;
						Call(component, "Start", null);
					}
					Call(component, _message, null);
				}
			}
		}

		// Calls the method of that name on any access level; an exception is logged and the
		// loop goes on, as in Unity.
		internal static void Call(Component _component, string _method, object _argument)
		{
			MethodInfo method = Method(_component.GetType(), _method, _argument == null ? 0 : 1) ?? Method(_component.GetType(), _method, 0);
			if (method == null)
				return;
			try
			{
				method.Invoke(_component, method.GetParameters().Length == 0 ? null : new object[] { _argument });
			}
			catch (Exception e)
			{
				Debug.Log(e is TargetInvocationException ? e.InnerException : e);
			}
		}

		static MethodInfo Method(Type _type, string _name, int _parameters)
		{
			string key = _type.FullName + "." + _name + "/" + _parameters;
			if (!methods.TryGetValue(key, out MethodInfo found))
			{
				for (Type type = _type; found == null && type != typeof(object); type = type.BaseType)
				{
					foreach (MethodInfo method in type.GetMethods(Members | BindingFlags.DeclaredOnly))
					{
						if (method.Name == _name && method.GetParameters().Length == _parameters)
							found = method;
					}
				}
				methods[key] = found;
			}
			return found;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(int _index)
		{
			Engine.LoadLevel(_index);
		}
	}

	public static class Time
	{
		internal static double now;
		public static float timeScale = 1f;

		// 50 frames a game second.
		public static float deltaTime
		{
			get { return 0.02f * timeScale; }
		}

		public static float time
		{
			get { return (float)now; }
		}

		public static int frameCount { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object _message)
		{
			Console.WriteLine(_message);
		}

		public static void LogError(object _message)
		{
			Console.WriteLine("Error: " + _message);
		}
	}

	// Kept in a file in the working folder, so that a second start resumes the saved game.
	public static class PlayerPrefs
	{
		const string file = "playerprefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(file))
					{
						foreach (string line in File.ReadAllLines(file))
						{
							string[] pair = line.Split('\t');
							values[pair[0]] = pair[1];
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string _key)
		{
			int.TryParse(GetString(_key), out int value);
			return value;
		}

		public static void SetInt(string _key, int _value)
		{
			SetString(_key, _value.ToString());
		}

		public static string GetString(string _key)
		{
			return Values.TryGetValue(_key, out string value) ? value : "";
		}

		public static void SetString(string _key, string _value)
		{
			Values[_key] = _value;
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values)
				lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(file, lines);
		}
	}
}
