// Stands in for the Unity engine's player loop: the driver that a host calls to register and load
// scenes, run frames and give input. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
		internal static float clock;
		internal static int frame;
		internal static string levelToLoad;
		public static bool QuitCalled { get; internal set; }

		public static void AddScene(string name, Action builder) { scenes[name] = builder; }

		/// <summary>
		/// A new run: empty prefs, time at scale 1, no input waiting, and the named scene built.
		/// </summary>
		public static void Start(string scene)
		{
			PlayerPrefs.values.Clear();
			Time.timeScale = 1;
			AudioListener.pause = false;
			QuitCalled = false;
			Input.Clear();
			GUI.Clear();
			GUI.focused = "";
			Load(scene);
		}

		static void Load(string scene)
		{
			foreach (GameObject gameObject in objects.ToList())
				Kill(gameObject);
			destroys.Clear();
			scenes[scene]();
		}

		/// <summary>
		/// One frame: Start, Update, the coroutines that are due and OnGUI for every active
		/// behaviour, then the delayed destroys and the level asked for.
		/// </summary>
		public static void Frame()
		{
			frame++;
			Time.deltaTime = Step * Time.timeScale;
			clock += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Live())
				if (!behaviour.started)
				{
					behaviour.started = true;
					Invoke(behaviour, "Start");
				}
			foreach (MonoBehaviour behaviour in Live().Where(b => b.started))
				Invoke(behaviour, "Update");
			foreach (MonoBehaviour behaviour in Live())
				foreach (Coroutine running in behaviour.routines.ToList())
					if (running.resumeFrame <= frame && running.resumeAt <= clock + 1e-4f)
						behaviour.Step(running);
			GUI.drawn.Clear();
			foreach (MonoBehaviour behaviour in Live())
				Invoke(behaviour, "OnGUI");
			foreach (var due in destroys.Where(d => d.at <= clock + 1e-4f).ToList())
			{
				destroys.Remove(due);
				Kill(due.obj as GameObject ?? ((Component)due.obj).gameObject);
			}
			Input.Clear();
			GUI.Clear();
			if (levelToLoad != null)
			{
				string scene = levelToLoad;
				levelToLoad = null;
				Load(scene);
			}
		}

		static List<MonoBehaviour> Live()
		{
			return objects.Where(o => o.active && !o.destroyed).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Kill(GameObject gameObject)
		{
			gameObject.SetActive(false);
			gameObject.destroyed = true;
			foreach (Component part in gameObject.components)
				part.destroyed = true;
			objects.Remove(gameObject);
		}

		static void Invoke(MonoBehaviour behaviour, string name)
		{
			MethodInfo method = Find(behaviour.GetType(), name);
			if (method != null && behaviour.gameObject.active && !behaviour.destroyed)
				Call(behaviour, method, null);
		}

		internal static MethodInfo Find(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo method))
				methods[(type, name)] = method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return method;
		}

		internal static object Call(object target, MethodInfo method, object[] args)
		{
			return Try(() => method.Invoke(target, args));
		}

		/// <summary>
		/// As in Unity, an exception in a script is logged and the frame goes on.
		/// </summary>
		internal static object Try(Func<object> call)
		{
			try { return call(); }
			catch (Exception e)
			{
				Console.Error.WriteLine((e is TargetInvocationException ? e.InnerException : e).ToString());
				return null;
			}
		}

		public static void Press(string button) { Input.pressed.Add(button); }
		public static void Touch(TouchPhase phase, float x, float y) { Input.touches.Add(new Touch { phase = phase, position = new Vector2(x, y) }); }
		public static void Click(string caption) { GUI.click = caption; GUI.focused = ""; }
		public static void Type(string text) { GUI.typed = text; }
		public static void Slide(float value) { GUI.slid = value; }
		public static List<(string kind, string text)> Drawn { get { return GUI.drawn; } }
	}
}
