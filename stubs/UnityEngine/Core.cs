// Stand-in for the Unity engine, not the engine: objects, components, the hierarchy, frames,
// coroutines, input and scene loads, as far as the game's scripts and the host need them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy(Object obj, float t = 0)
		{
			Host.destroys.Add((obj, Host.now + t));
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Host.world.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		/// <summary>
		/// Only a GameObject can be copied here, because other originals fail the cast, and the
		/// copy is always made active. Unity copies any Object and keeps the original's active
		/// state.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var map = new Dictionary<object, object>();
			GameObject copy = Copy((GameObject)(Object)original, map);
			foreach (var c in map.Values.OfType<MonoBehaviour>())
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is object v && map.TryGetValue(v, out object n))
							f.SetValue(c, n);
			copy.name = original.name + "(Clone)";
			copy.SetActive(true);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)(Object)copy;
		}

		static GameObject Copy(GameObject g, Dictionary<object, object> map)
		{
			var copy = new GameObject(g.name) { tag = g.tag, layer = g.layer };
			copy.SetActive(g.activeSelf);
			copy.transform.localPosition = g.transform.localPosition;
			copy.transform.localRotation = g.transform.localRotation;
			copy.transform.localScale = g.transform.localScale;
			map[g] = copy;
			map[g.transform] = copy.transform;
			foreach (var c in g.components.Skip(1))
			{
				// Components are shallow copies, so arrays and lists stay shared with the
				// original; Unity deep-copies serialized fields.
				var cc = (Component)c.MemberwiseClone();
				cc.gameObject = copy;
				if (cc is MonoBehaviour m)
					m.state = 0;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (var child in g.transform.children.ToList())
				Copy(child.gameObject, map).transform.SetParent(copy.transform, false);
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.world.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		// host: as the serializer does, null public arrays and lists are given empty ones.
		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Add(typeof(T));
		}

		Component Add(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(r.required.IsInstanceOfType))
					Add(r.required);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			foreach (var f in type.GetFields())
				if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
					f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			foreach (var child in transform.children)
				if (found == null && child.gameObject.activeSelf)
					found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag gives an empty result here, unlike Unity, which throws.
			return Host.world.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Transform : Component
	{
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			// Parent scale is ignored here, unlike Unity, whose world position includes each
			// parent's scale.
			get { return up == null ? localPosition : up.position + up.rotation * localPosition; }
			set { localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position); }
		}

		public Quaternion rotation
		{
			get { return up == null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
		}

		public Vector3 eulerAngles { set { rotation = Quaternion.Euler(value); } }
		public Transform parent { get { return up; } set { SetParent(value); } }

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			up?.children.Remove(this);
			up = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool invoke, stopped;
		internal int frame;
		internal double wake;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal int state;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			Host.Step(c);
			return c;
		}

		public void StopAllCoroutines()
		{
			foreach (var c in Host.routines.Where(c => c.owner == this && !c.invoke).ToList())
			{
				c.stopped = true;
				Host.routines.Remove(c);
			}
		}

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, -1);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			StartCoroutine(Invoking(methodName, time, repeatRate)).invoke = true;
		}

		IEnumerator Invoking(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				Host.Call(this, methodName);
				if (repeatRate < 0)
					yield break;
				yield return new WaitForSeconds(repeatRate);
			}
		}
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts 0.02 s here, unlike Unity, where deltaTime varies from frame to frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return (float)Host.now; } }
	}

	public enum KeyCode { UpArrow, DownArrow, RightArrow, LeftArrow }

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		// host: presses or releases a key.
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && held.Add(key))
				down.Add(key);
			if (!pressed)
				held.Remove(key);
		}
	}

	public static class Debug
	{
		public static void LogError(object message) { Console.Error.WriteLine(message); }
		/// <summary>
		/// Draws nothing, unlike Unity, which draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	// host: runs the frames and loads the scenes.
	public static class Host
	{
		internal static List<GameObject> world = new List<GameObject>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<(Object obj, double at)> destroys = new List<(Object, double)>();
		internal static double now;
		internal static int frame, scene, pendingScene = -1;
		public static Action<int> OnLoad;

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
				Frame();
		}

		public static void Frame()
		{
			frame++;
			now += Time.deltaTime;
			// Awake waits for the next Frame here, whereas Unity calls it when the component is
			// added. The single physics step also runs after Update and coroutines, whereas Unity
			// runs physics and trigger messages before Update.
			Each(0, 1, "Awake");
			Each(1, 2, "Start");
			Each(2, 2, "Update");
			foreach (var c in routines.ToList())
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
					routines.Remove(c);
				else if (!c.stopped && frame > c.frame && now + 1e-4 >= c.wake)
					Step(c);
			}
			Physics.Step();
			foreach (var d in destroys.Where(d => d.at <= now + 1e-4).ToList())
			{
				destroys.Remove(d);
				Kill(d.obj);
			}
			Input.down.Clear();
			if (pendingScene >= 0)
				Load(pendingScene);
		}

		// host: ends every object, then OnLoad builds the scene.
		public static void Load(int index)
		{
			foreach (var g in world.ToList())
				Kill(g);
			routines.Clear();
			destroys.Clear();
			Physics.contacts.Clear();
			pendingScene = -1;
			scene = index;
			OnLoad?.Invoke(index);
		}

		static void Each(int from, int to, string method)
		{
			foreach (var m in world.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				if (m.state == from && (from == 0 || m.enabled) && !m.destroyed && m.gameObject.activeInHierarchy)
				{
					m.state = to;
					Call(m, method);
				}
		}

		internal static void Call(object target, string method, params object[] args)
		{
			try
			{
				target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}

		internal static void Step(Coroutine c)
		{
			bool more = false;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
			}
			routines.Remove(c);
			if (!more || c.stopped)
				return;
			c.frame = frame;
			c.wake = now + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
			routines.Add(c);
		}

		static void Kill(Object o)
		{
			if (o.destroyed)
				return;
			o.destroyed = true;
			if (o is Component c)
				c.gameObject.components.Remove(c);
			if (o is GameObject g)
			{
				foreach (var child in g.transform.children.ToList())
					Kill(child.gameObject);
				g.transform.parent?.children.Remove(g.transform);
				g.components.ForEach(k => k.destroyed = true);
				world.Remove(g);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { Host.pendingScene = sceneBuildIndex; }
		public static Scene GetActiveScene() { return new Scene { buildIndex = Host.scene }; }
	}
}
