// Stand-in for the Unity engine's objects and the host that runs them: Unity itself is not rebuilt.
// It holds only what src/ and the start call: a scene of GameObjects, their components and the
// engine's messages (Awake, OnEnable, OnDisable, Start, Update, OnGUI), coroutines waiting on the
// end of the frame, and Player, which runs frames and presses GUI buttons as a user would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object obj)
		{
			Player.Scene.Remove(obj as GameObject);
		}

		public static GameObject Instantiate(GameObject original)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.tag = original.tag;
			copy.activeSelf = original.activeSelf;
			foreach (Component c in original.components)
			{
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				clone.started = false;
				copy.components.Add(clone);
			}
			foreach (Component c in copy.components.ToArray())
				copy.Wake(c);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		// An engine message: the method of that name on the class or on any base class, private or public.
		internal void Send(string message)
		{
			for (Type type = GetType(); type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null)
				{
					method.Invoke(this, null);
					return;
				}
			}
		}
	}

	public class Transform : Component
	{
		public Transform parent;
	}

	public class MonoBehaviour : Component
	{
		// Runs the routine at once up to its first yield; Player goes on with it at the end of the frame.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Player.waiting.Add(routine);
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public class GameObject : Object
	{
		public string tag;
		public Transform transform = new Transform();
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform.gameObject = this;
			Player.Scene.Add(this);
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			foreach (Component c in components.ToArray())
				c.Send(value ? "OnEnable" : "OnDisable");
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Wake(component);
			return component;
		}

		internal void Wake(Component component)
		{
			component.Send("Awake");
			if (activeSelf && Player.Scene.Contains(this))
				component.Send("OnEnable");
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default(T);
		}

		public static GameObject Find(string name)
		{
			return Player.Scene.Find(o => o.activeSelf && o.name == name);
		}

		public static GameObject FindWithTag(string tag)
		{
			return Player.Scene.Find(o => o.activeSelf && o.tag == tag);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
	}

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
	}

	public static class GUI
	{
		// True once for the label that Player.Press named before this frame.
		public static bool Button(Rect position, string text)
		{
			Player.Labels.Add(text);
			if (text != Player.pressed)
				return false;
			Player.pressed = null;
			return true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	// The host's part: runs frames over the active objects of the scene, as the engine's player loop does.
	public static class Player
	{
		public static readonly List<GameObject> Scene = new List<GameObject>();
		public static readonly List<string> Labels = new List<string>();
		internal static List<IEnumerator> waiting = new List<IEnumerator>();
		internal static string pressed;
		static string next;

		public static void Press(string label)
		{
			next = label;
		}

		public static void Frame()
		{
			pressed = next;
			next = null;
			Labels.Clear();
			List<Component> live = new List<Component>();
			foreach (GameObject o in Scene.ToArray())
				if (o.activeSelf)
					live.AddRange(o.components);
			foreach (Component c in live)
				if (!c.started)
				{
					c.started = true;
					c.Send("Start");
				}
			foreach (Component c in live)
				c.Send("Update");
			foreach (Component c in live)
				c.Send("OnGUI");
			pressed = null;
			List<IEnumerator> resumed = waiting;
			waiting = new List<IEnumerator>();
			foreach (IEnumerator routine in resumed)
				if (routine.MoveNext())
					waiting.Add(routine);
		}
	}
}
