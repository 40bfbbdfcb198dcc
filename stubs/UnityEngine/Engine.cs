// A plain stand-in for the Unity engine: time, input, GUI, physics, levels and the frame loop that the host runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float timeScale = 1f;
		public static float deltaTime => 0.02f * timeScale; // one frame is 0.02 s
	}

	public enum KeyCode { UpArrow }

	public static class Input
	{
		internal static string[] held = { }, down = { };
		/// <summary>
		/// Unity smooths the keyboard Horizontal axis toward ±1 over several frames and throws for
		/// an axis it does not define. Here the axis jumps straight to -1, 0 or 1, and any other
		/// name gives 0.
		/// </summary>
		public static float GetAxis(string axisName) => axisName != "Horizontal" ? 0f : (GetKey("right") ? 1f : 0f) - (GetKey("left") ? 1f : 0f);
		public static bool GetKey(string name) => held.Contains(name);
		public static bool GetKey(KeyCode key) => GetKey(key.ToString().Replace("Arrow", "").ToLower());
		public static bool GetKeyDown(string name) => down.Contains(name);
	}

	public static class GUI
	{
		public static List<string> drawn = new(); // what the last OnGUI drew
		internal static Vector3? click;
		public static string TextField(Rect position, string text, int maxLength)
		{
			drawn.Add(text.Length > maxLength ? text.Substring(0, maxLength) : text);
			return text;
		}
		public static bool Button(Rect position, string text)
		{
			drawn.Add("[" + text + "]");
			return click.HasValue && position.Contains(click.Value);
		}
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			Vector3 d = Vector3.Normalize(direction);
			// Triggers are skipped here, while Unity's Raycast hits them by default.
			foreach (var box in Engine.Colliders().Where(c => !c.isTrigger))
			{
				Vector3 min = box.min, max = box.max;
				float near = 0f, far = distance;
				if (Slab(origin.x, d.x, min.x, max.x, ref near, ref far) && Slab(origin.y, d.y, min.y, max.y, ref near, ref far)
					&& Slab(origin.z, d.z, min.z, max.z, ref near, ref far) && near > 0f) // a box that holds the start is left out
					return true;
			}
			return false;
		}

		static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (d == 0f)
				return o > min && o < max;
			float a = (min - o) / d, b = (max - o) / d;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
			return near <= far;
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.next = name; } // at the end of the frame
		public static void Quit() { Engine.quit = true; }
	}

	public static class Engine // the host's side
	{
		public static Dictionary<string, Action> levels = new(); // level builders by name
		public static List<GameObject> objects = new(); // the scene
		public static bool quit;
		internal static string next;
		static List<(MonoBehaviour owner, IEnumerator routine, float wake)> routines = new();

		public static void Load(string name)
		{
			objects.Clear();
			routines.Clear();
			GUI.drawn.Clear();
			next = null;
			levels[name]();
		}

		public static void Run(int frames, Vector3? click, params string[] keys)
		{
			Input.held = keys;
			for (int i = 0; i < frames && !quit; i++)
			{
				Input.down = i == 0 ? keys : new string[0];
				GUI.click = i == 0 ? click : null;
				Frame();
			}
		}

		static void Frame()
		{
			Time.time += Time.deltaTime;
			// Awake runs at the start of the next frame after an object is made, not as in Unity,
			// where it runs when the component is added.
			var fresh = Behaviours().Where(b => !b.started).ToArray();
			foreach (var b in fresh)
			{
				b.started = true;
				Send(b, "Awake", null);
			}
			foreach (var b in fresh)
				Send(b, "Start", null);
			if (Time.timeScale > 0f)
			{
				Each("FixedUpdate");
				Step();
			}
			Each("Update");
			foreach (var r in routines.Where(r => r.wake <= Time.time).ToArray())
			{
				routines.Remove(r);
				Resume(r.owner, r.routine);
			}
			GUI.drawn.Clear();
			Each("OnGUI");
			if (next != null)
				Load(next);
		}

		static void Step()
		{
			float dt = Time.deltaTime;
			foreach (var body in objects.Select(o => o.rigidbody).Where(r => r != null).ToArray())
			{
				Transform t = body.transform;
				if (body.useGravity)
					body.velocity.y -= 9.81f * dt;
				t.position = t.position + body.velocity * dt;
				var box = body.gameObject.GetComponent<Collider>();
				if (box == null)
					continue;
				foreach (var other in Colliders())
				{
					bool overlaps = other != box && box.Overlaps(other);
					if (!other.isTrigger && overlaps && body.velocity.y <= 0f && t.position.y > other.max.y)
					{
						t.position.y = other.max.y + 0.5f * box.size.y; // landed on its top
						body.velocity.y = 0f;
					}
					else if (other.isTrigger && overlaps && body.touching.Add(other))
					{
						body.gameObject.SendMessage("OnTriggerEnter", other);
						other.gameObject.SendMessage("OnTriggerEnter", box);
					}
					else if (!overlaps)
						body.touching.Remove(other);
				}
			}
		}

		internal static Collider[] Colliders() => objects.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToArray();

		static MonoBehaviour[] Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

		static void Each(string message)
		{
			foreach (var b in Behaviours())
				if (objects.Contains(b.gameObject))
					Send(b, message, null);
		}

		internal static void Send(MonoBehaviour b, string message, object value) // whatever its access, with the value where it takes one
		{
			var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(b, method.GetParameters().Length == 1 ? new[] { value } : null);
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (objects.Contains(owner.gameObject) && routine.MoveNext())
			{
				var wait = routine.Current as WaitForSeconds;
				routines.Add((owner, routine, Time.time + (wait == null ? 0f : wait.seconds)));
			}
		}
	}
}
