// Stands in for the Unity engine's objects: Object, GameObject, Component, Transform and
// MonoBehaviour, with messages, coroutines and Instantiate/Destroy. Not Unity's code; written from
// what the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object other) { return this == other as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// The copy keeps the source's name here, unlike Unity, which appends "(Clone)". Components
		/// are copied with MemberwiseClone, so an array or list field is shared with the source,
		/// unlike Unity, which gives the copy its own serialized arrays and lists.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject(source.name);
			copy.components.Clear();
			copy.active = source.active;
			foreach (Component part in source.components)
			{
				Component twin = (Component)part.MemberwiseClone();
				twin.gameObject = copy;
				if (twin is MonoBehaviour behaviour) { behaviour.started = false; behaviour.routines = new List<Coroutine>(); }
				copy.components.Add(twin);
			}
			return original is GameObject ? copy : copy.components[source.components.IndexOf((Component)original)];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform place = (copy as GameObject ?? ((Component)copy).gameObject).transform;
			place.position = position;
			place.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Here the whole GameObject is removed at the end of the frame whose clock reaches the
		/// time, even when a component is passed. Unity removes only that component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0)
		{
			Engine.destroys.Add((obj, Engine.clock + t));
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }

		public void SetActive(bool value)
		{
			if (!value)
				foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
					behaviour.StopAll();
			active = value;
		}

		/// <summary>
		/// No Awake or OnEnable is ever called here, unlike Unity, which calls them inside
		/// AddComponent. A script's first call is Start in the next frame.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T part = new T();
			part.gameObject = this;
			components.Add(part);
			return part;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName) { Send(methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Send(methodName, value, true, SendMessageOptions.RequireReceiver); }

		/// <summary>
		/// Calls the method of that name on each MonoBehaviour of this object, whatever its access, with
		/// the value where it takes one parameter. A method that returns IEnumerator starts as a
		/// coroutine. An inactive object gets nothing.
		/// </summary>
		internal void Send(string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			if (destroyed || !active)
				return;
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo method = Engine.Find(behaviour.GetType(), methodName);
				if (method == null)
					continue;
				received = true;
				object result = Engine.Call(behaviour, method, method.GetParameters().Length == 1 ? new[] { hasValue ? value : null } : null);
				if (result is IEnumerator routine)
					behaviour.StartCoroutine(routine);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				System.Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		// There are no parents, so a message upwards reaches this object alone.
		public void SendMessageUpwards(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessageUpwards(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { gameObject.Send(methodName, null, false, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { gameObject.Send(methodName, value, true, options); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal float resumeAt;
		internal int resumeFrame;
		internal bool done;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		internal List<Coroutine> routines = new List<Coroutine>();

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Engine.Call(this, Engine.Find(GetType(), methodName), null));
		}

		/// <summary>
		/// Runs the first step at once; the next comes after a WaitForSeconds in scaled time, else
		/// in the next frame.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine running = new Coroutine { routine = routine };
			routines.Add(running);
			Step(running);
			return running;
		}

		internal void Step(Coroutine running)
		{
			if (running.done)
				return;
			if (!(Engine.Try(() => running.routine.MoveNext()) is bool more && more) || running.done)
			{
				running.done = true;
				routines.Remove(running);
				return;
			}
			WaitForSeconds wait = running.routine.Current as WaitForSeconds;
			running.resumeAt = Engine.clock + (wait == null ? 0 : wait.seconds);
			running.resumeFrame = Engine.frame + 1;
		}

		internal void StopAll()
		{
			foreach (Coroutine running in routines)
				running.done = true;
			routines.Clear();
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
