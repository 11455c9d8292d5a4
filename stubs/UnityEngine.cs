// Stand-in for the Unity engine: a plain frame loop for the scripts, with no renderer and no device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Base of engine objects; true when not null.</summary>
	public class Object { public static implicit operator bool(Object o) => o != null; }

	/// <summary>A scene object holding components.</summary>
	public class GameObject : Object
	{
		readonly List<Component> parts = new();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public GameObject() { transform = AddComponent<Transform>(); }

		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			activeSelf = value;
			foreach (var b in parts.OfType<MonoBehaviour>().Where(b => b.live))
				b.Send(value ? "OnEnable" : "OnDisable");
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			parts.Add(c);
			if (c is MonoBehaviour b) Engine.waiting.Add(b);
			return c;
		}

		public T GetComponent<T>() where T : Component => parts.OfType<T>().FirstOrDefault();
	}

	/// <summary>A part of a GameObject.</summary>
	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	/// <summary>Place and turn of an object.</summary>
	public class Transform : Component { public Vector3 position; public Quaternion rotation; }

	/// <summary>A script; its messages are found by name.</summary>
	public class MonoBehaviour : Component
	{
		internal bool live, started;
		readonly List<IEnumerator> routines = new();
		readonly List<(float due, string name)> invokes = new();

		public void StartCoroutine(IEnumerator routine) => routines.Add(routine);
		public void Invoke(string methodName, float time) => invokes.Add((Time.time + time, methodName));

		internal void Send(string message) =>
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

		/// <summary>
		/// Unlike Unity, which waits for what a coroutine yields, this stub advances every routine
		/// one step each frame, whatever it yields.
		/// </summary>
		internal void Step()
		{
			foreach (var r in routines.ToArray())
				if (live && !r.MoveNext()) routines.Remove(r);
			foreach (var i in invokes.ToArray())
				if (live && Time.time >= i.due) { invokes.Remove(i); Send(i.name); }
		}
	}

	/// <summary>The stand-in's frame loop.</summary>
	public static class Engine
	{
		internal static List<MonoBehaviour> waiting = new(), scene = new();

		internal static void StartWaiting()
		{
			var w = waiting.ToArray();
			waiting.Clear();
			foreach (var b in w)
			{
				scene.Add(b);
				b.live = true;
				b.Send("Awake");
				if (b.gameObject.activeSelf) b.Send("OnEnable");
			}
		}

		static void Each(Action<MonoBehaviour> act)
		{
			foreach (var b in scene.ToArray())
				if (b.live && b.gameObject.activeSelf) act(b);
		}

		public static void Tick(float seconds)
		{
			StartWaiting();
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Each(b => { if (!b.started) { b.started = true; b.Send("Start"); } b.Send("Update"); });
			Each(b => b.Step());
			Each(b => b.Send("OnGUI"));
		}
	}

	/// <summary>Scene loading.</summary>
	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName;

		/// <summary>
		/// Unlike Unity, which destroys the current scene's objects and builds the named scene,
		/// this stub only records the name, stops the scripts already running and starts those
		/// added since. Objects built in code therefore survive the load.
		/// </summary>
		public static void LoadLevel(string name)
		{
			foreach (var b in Engine.scene)
			{
				b.live = false;
				if (b.gameObject.activeSelf) b.Send("OnDisable");
			}
			Engine.scene.Clear();
			loadedLevelName = name;
			Engine.StartWaiting();
		}
	}

	/// <summary>Game time.</summary>
	public static class Time { public static float deltaTime, time, timeScale = 1; }

	/// <summary>Touches of this frame.</summary>
	public static class Input
	{
		/// <summary>
		/// In Unity the touches come from the device and cannot be assigned. Here the caller sets
		/// them for each frame.
		/// </summary>
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
	}

	/// <summary>One finger on the screen.</summary>
	public struct Touch { public TouchPhase phase; public Vector2 position, deltaPosition; }

	/// <summary>What a finger did this frame.</summary>
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	/// <summary>The screen.</summary>
	public static class Screen { public static int width = 1280, height = 720; public static bool lockCursor; }

	/// <summary>A 2D vector.</summary>
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new();
		public static Vector2 operator *(Vector2 v, float f) => new(v.x * f, v.y * f);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
	}

	/// <summary>A 3D vector.</summary>
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 left => new(-1, 0, 0);
		public static Vector3 right => new(1, 0, 0);
		public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	/// <summary>A rotation.</summary>
	public struct Quaternion { public float x, y, z, w; }

	/// <summary>A screen rectangle.</summary>
	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float w, float h) { this.x = x; this.y = y; width = w; height = h; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	/// <summary>An image.</summary>
	public class Texture : Object { public int width, height; }

	/// <summary>A blank image.</summary>
	public class Texture2D : Texture { public Texture2D(int w, int h) { width = w; height = h; } }

	/// <summary>Names a component a script needs.</summary>
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	/// <summary>What a coroutine yields for the next frame.</summary>
	public class WaitForEndOfFrame { }

	/// <summary>Drawing; draws nothing here.</summary>
	public static class GUI { public static void DrawTexture(Rect position, Texture image) { } }

	/// <summary>The device.</summary>
	public static class Handheld { public static void Vibrate() => Console.WriteLine("Vibrate"); }
}
