// Stand-in for the Unity engine, not the engine: the host's part (frame loop, input, screen, prefabs)
// and the engine state that it drives. The example and the tests call it as the engine would.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class EngineHost
	{
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static int frame;
		internal static float time;
		internal static bool down, up;
		internal static float scroll;
		internal static Vector3 mouse;

		public static void MouseAt(float x, float y) { mouse = new Vector3(x, y, 0); }
		public static void Press() { down = true; }
		public static void Release() { up = true; }
		public static void Scroll(float delta) { scroll = delta; }
		public static void ScreenSize(int width, int height) { Screen.width = width; Screen.height = height; }
		public static string PersistentDataPath { set { Application.persistent = value; } }

		// A prefab is no part of the scene: mark it before its scripts are added.
		public static GameObject Prefab(GameObject g)
		{
			g.prefab = true;
			return g;
		}

		// Ends every object, coroutine and input of an earlier run.
		public static void Reset()
		{
			foreach (var g in GameObject.all.ToList()) Object.Destroy(g);
			coroutines.Clear();
			time = 0;
			Time.timeScale = 1;
			down = up = false;
			scroll = 0;
			Application.openedURL = null;
		}

		// One frame of the given seconds: Start, mouse events, Update, coroutines, LateUpdate.
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			frame++;
			foreach (var b in Live().Where(b => !b.started))
			{
				b.started = true;
				b.Call("Start");
			}
			if (down && Camera.main)
			{
				var p = Camera.main.ScreenToWorldPoint(mouse);
				foreach (var c in Object.FindObjectsOfType<BoxCollider2D>().Where(c => c.enabled && c.Overlaps(p, Vector2.zero)))
					foreach (var b in c.gameObject.components.OfType<MonoBehaviour>().Where(b => b.Alive).ToList())
						b.Call("OnMouseDown");
			}
			Each("Update");
			foreach (var c in coroutines.ToList())
			{
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
				else if (c.frame < frame && time >= c.until) Advance(c);
			}
			Each("LateUpdate");
			down = up = false;
			scroll = 0;
		}

		static List<MonoBehaviour> Live() { return Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.Alive).ToList(); }

		static void Each(string message)
		{
			foreach (var b in Live())
				if (b.Alive) b.Call(message);
		}

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			coroutines.Remove(c);
			try
			{
				if (!c.routine.MoveNext()) return;
			}
			catch (System.Exception e)
			{
				Debug.LogError(e);
				return;
			}
			var wait = c.routine.Current as WaitForSeconds;
			c.frame = frame;
			c.until = wait == null ? 0 : time + wait.seconds;
			coroutines.Add(c);
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return EngineHost.mouse; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && EngineHost.down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && EngineHost.up; }
		public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? EngineHost.scroll : 0; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 800;
		public static int height { get; internal set; } = 600;
	}
}
