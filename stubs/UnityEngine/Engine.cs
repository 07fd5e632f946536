// Stand-in for the Unity engine (not the engine): game objects, components and the frame loop
// that the engine runs and the host part drives with Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Networking;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		public Transform transform;
		public bool activeSelf = true;
		internal bool destroyed;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (c is T t) return t;
			return null;
		}

		/// <summary>
		/// Only the flag changes here: no OnEnable or OnDisable is called, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public static void Destroy(GameObject obj) { obj.destroyed = true; }
		public static void Destroy(Sprite obj) { } // a sprite holds no engine memory in this stand-in
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class RectTransform : Transform { }

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Canvas : Behaviour { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) { Debug.Log(message); }

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Routine r = new Engine.Routine { owner = this, routine = routine };
			if (Engine.step(r)) Engine.routines.Add(r);
		}

		public void StopCoroutine(IEnumerator routine) { Engine.routines.RemoveAll(r => r.routine == routine); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.log.Add(message == null ? "Null" : message.ToString()); }
	}

	// The engine's part: every live behaviour's Start once, then Update each frame, then the coroutines.
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Routine> routines = new List<Routine>();
		public static List<string> log = new List<string>();
		internal static int frameCount;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public float resumeTime;
			public int resumeFrame;
		}

		public static IEnumerable<GameObject> Objects { get { return objects.FindAll(o => !o.destroyed && o.activeSelf); } }

		public static void Reset()
		{
			objects.Clear(); behaviours.Clear(); routines.Clear(); log.Clear();
			Time.time = 0; Time.deltaTime = 0; frameCount = 0;
			Input.Reset();
			Application.quitRequested = false;
			if (NetworkManager.singleton != null) NetworkManager.singleton.shutdown();
			NetworkManager.singleton = null;
			NetworkServer.active = NetworkClient.active = false;
		}

		public static void Frame(float deltaTime)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.beginFrame();
			if (NetworkManager.singleton != null) NetworkManager.singleton.receive();
			foreach (MonoBehaviour mb in live()) if (!mb.started) { mb.started = true; call(mb, "Start"); }
			foreach (MonoBehaviour mb in live()) call(mb, "Update");
			foreach (Routine r in routines.ToArray())
			{
				// Only a destroyed owner ends its coroutines here; in Unity, deactivating the
				// owner's game object stops them as well.
				if (r.owner.gameObject.destroyed) routines.Remove(r);
				else if (frameCount >= r.resumeFrame && Time.time >= r.resumeTime && !step(r)) routines.Remove(r);
			}
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.gameObject.destroyed);
			if (NetworkManager.singleton != null) NetworkManager.singleton.send();
			Input.endFrame();
		}

		/// <summary>
		/// Only the object's own activeSelf is checked, not enabled or the parents: a disabled
		/// behaviour, or one under an inactive parent, still gets Start and Update here, which
		/// Unity does not do.
		/// </summary>
		static List<MonoBehaviour> live() { return behaviours.FindAll(b => !b.gameObject.destroyed && b.gameObject.activeSelf); }

		static void call(MonoBehaviour mb, string method)
		{
			MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try { m.Invoke(mb, null); }
			catch (TargetInvocationException e) { logException(e.InnerException); }
		}

		static void logException(Exception e) { log.Add(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim()); }

		// Runs the coroutine to its next yield; false when it has ended.
		internal static bool step(Routine r)
		{
			try { if (!r.routine.MoveNext()) return false; }
			catch (Exception e) { logException(e); return false; }
			r.resumeFrame = frameCount + 1;
			r.resumeTime = r.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			return true;
		}
	}
}
