// Stand-in for the Unity engine (UnityEngine): only the members that this project calls. The engine
// itself is not rebuilt; the host (example/ or a test) plays its part by sending the messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		// The GameObject is marked destroyed and gets no more messages.
		public static void Destroy(GameObject obj)
		{
			obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(GameObject target)
		{
			target.keptOnLoad = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class GameObject
	{
		public bool destroyed;
		public bool keptOnLoad;
		List<Component> components = new List<Component>();

		// Adds the component without sending it any message; the host sends Awake, OnEnable and Start.
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// Calls the named method, private ones too, on each component; a value, when given, is its one argument.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (destroyed)
			{
				return;
			}
			object[] args = value == null ? new object[0] : new object[] { value };
			bool received = false;
			foreach (Component component in components)
			{
				foreach (MethodInfo method in component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (method.Name == methodName && method.GetParameters().Length == args.Length)
					{
						method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
						received = true;
						break;
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();

		public static string GetString(string key)
		{
			string value;
			return values.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}
	}

	public static class Time
	{
		// Set by the host each frame.
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height)
		{
		}
	}
}
