// Stand-in for the Unity engine: the player loop that a host drives in place of Unity's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs frames in Unity's order, loads levels through the host's level builder and plays the
	/// mouse. Not a Unity class: it is the part that the Unity player plays.
	/// </summary>
	public static class Player
	{
		public static Action<int> levelBuilder;
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<GameObject> doomed = new List<GameObject> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static List<Invoke> invokes = new List<Invoke> ();
		internal static int levelToLoad = -1;
		internal static string dataPath = Path.Combine (Path.GetTempPath (), "UnityStandIn");
		internal static bool mouseHeld;
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public float resumeAt;

			public bool Step ()
			{
				if (!routine.MoveNext ()) {
					return false;
				}
				var wait = routine.Current as WaitForSeconds;
				resumeAt = Time.time + (wait != null ? wait.seconds : 0);
				return true;
			}
		}

		internal class Invoke
		{
			public MonoBehaviour owner;
			public string method;
			public float next;
			public float rate;
		}

		public static string persistentDataPath { set { dataPath = value; } }

		public static void MoveMouse (float x, float y)
		{
			Input.mousePosition = new Vector3 (x, y, 0);
		}

		/// <summary>
		/// One frame with button 0 held at a screen point; the scripts of the object whose
		/// Collider2D lies under it get OnMouseDown.
		/// </summary>
		public static void Click (float x, float y, float seconds)
		{
			MoveMouse (x, y);
			mouseHeld = true;
			Frame (seconds);
			mouseHeld = false;
		}

		public static void Frame (float seconds)
		{
			if (quit) {
				return;
			}
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			if (levelToLoad >= 0) {
				int level = levelToLoad;
				levelToLoad = -1;
				foreach (GameObject go in objects.ToArray ()) {
					if (!Root (go).kept) {
						Kill (go);
					}
				}
				Application.loadedLevel = level;
				if (levelBuilder != null) {
					levelBuilder (level);
				}
			}
			foreach (MonoBehaviour m in Scripts ()) {
				if (!m.awoken && m.gameObject.activeInHierarchy) {
					Wake (m);
				}
			}
			for (bool more = true; more;) {
				more = false;
				foreach (MonoBehaviour m in Scripts ()) {
					if (m.awoken && m.enabled && !m.started && m.gameObject.activeInHierarchy) {
						m.started = more = true;
						Send (m, "Start");
					}
				}
			}
			if (mouseHeld) {
				Vector3 point = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				// The last overlapping collider in creation order gets the message here; Unity
				// picks the collider that a ray from the camera hits first.
				Collider2D under = Colliders ().FindLast (c => Overlap (c, point, Vector2.zero));
				if (under != null) {
					SendAll (under.gameObject, "OnMouseDown", null);
				}
			}
			foreach (MonoBehaviour m in Scripts ()) {
				if (m.started && m.enabled && m.gameObject.activeInHierarchy) {
					Send (m, "Update");
				}
			}
			foreach (Routine r in routines.ToArray ()) {
				if (!r.owner.gameObject.activeInHierarchy || Time.time >= r.resumeAt && !r.Step ()) {
					routines.Remove (r);
				}
			}
			foreach (Invoke i in invokes.ToArray ()) {
				if (i.owner.gameObject == null) {
					invokes.Remove (i);
				} else if (i.owner.gameObject.activeInHierarchy && Time.time >= i.next) {
					i.next += i.rate;
					Send (i.owner, i.method);
				}
			}
			// Physics runs here once a frame, after Update and coroutines, using the frame's
			// deltaTime; Unity steps physics on its fixed timestep before Update.
			if (Time.timeScale != 0) {
				Physics ();
			}
			foreach (GameObject go in doomed.ToArray ()) {
				Kill (go);
			}
			doomed.Clear ();
		}

		/// <summary>
		/// Moves each body, then sends trigger and collision messages for overlapping boxes.
		/// </summary>
		static void Physics ()
		{
			foreach (GameObject go in objects.ToArray ()) {
				Rigidbody2D body = go.GetComponent<Rigidbody2D> ();
				if (body != null && go.activeInHierarchy) {
					go.transform.position += body.velocity * Time.deltaTime;
				}
			}
			List<Collider2D> all = Colliders ();
			var now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider2D a = all [i], b = all [j];
					if (a.rigidbody2D == null && b.rigidbody2D == null || !Overlap (a, b.transform.position, b.size)) {
						continue;
					}
					now.Add ((a, b));
					bool first = !touching.Contains ((a, b));
					// Trigger pairs get only OnTriggerEnter2D here, once per new overlap, and
					// collision pairs never get OnCollisionExit2D. Unity also sends
					// OnTriggerStay2D, OnTriggerExit2D and OnCollisionExit2D.
					if (a.isTrigger || b.isTrigger) {
						if (first) {
							SendAll (a.gameObject, "OnTriggerEnter2D", b);
							SendAll (b.gameObject, "OnTriggerEnter2D", a);
						}
					} else {
						string message = first ? "OnCollisionEnter2D" : "OnCollisionStay2D";
						SendAll (a.gameObject, message, new Collision2D { gameObject = b.gameObject });
						SendAll (b.gameObject, message, new Collision2D { gameObject = a.gameObject });
					}
				}
			}
			touching = now;
		}

		static bool Overlap (Collider2D c, Vector2 centre, Vector2 size)
		{
			Vector3 p = c.transform.position;
			return Math.Abs (p.x - centre.x) * 2 <= c.size.x + size.x && Math.Abs (p.y - centre.y) * 2 <= c.size.y + size.y;
		}

		internal static List<Collider2D> Colliders ()
		{
			var all = new List<Collider2D> ();
			foreach (GameObject go in objects) {
				Collider2D c = go.GetComponent<Collider2D> ();
				if (c != null && go.activeInHierarchy) {
					all.Add (c);
				}
			}
			return all;
		}

		static List<MonoBehaviour> Scripts ()
		{
			var all = new List<MonoBehaviour> ();
			foreach (GameObject go in objects.ToArray ()) {
				foreach (Component c in go.components) {
					if (c is MonoBehaviour) {
						all.Add ((MonoBehaviour)c);
					}
				}
			}
			return all;
		}

		static GameObject Root (GameObject go)
		{
			return go.transform.parent == null ? go : Root (go.transform.parent.gameObject);
		}

		static void Wake (MonoBehaviour m)
		{
			m.awoken = true;
			Send (m, "Awake");
			if (m.enabled) {
				Send (m, "OnEnable");
			}
		}

		/// <summary>
		/// Sends OnEnable (Awake first, the first time) or OnDisable to an object and its active
		/// children.
		/// </summary>
		internal static void Toggle (GameObject go, bool on)
		{
			foreach (Component c in go.components.ToArray ()) {
				var m = c as MonoBehaviour;
				if (m == null || !m.enabled && m.awoken) {
					continue;
				}
				if (!on) {
					if (m.awoken) {
						Send (m, "OnDisable");
					}
				} else if (!m.awoken) {
					Wake (m);
				} else {
					Send (m, "OnEnable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray ()) {
				if (child.gameObject.activeSelf) {
					Toggle (child.gameObject, on);
				}
			}
		}

		static void Kill (GameObject go)
		{
			if (go.destroyed) {
				return;
			}
			if (go.activeInHierarchy) {
				Toggle (go, false);
			}
			go.transform.parent = null;
			Bury (go);
		}

		static void Bury (GameObject go)
		{
			go.destroyed = true;
			go.components.ForEach (c => c.destroyed = true);
			objects.Remove (go);
			foreach (Transform child in go.transform.children) {
				Bury (child.gameObject);
			}
		}

		static void SendAll (GameObject go, string message, object argument)
		{
			foreach (Component c in go.components.ToArray ()) {
				if (c is MonoBehaviour) {
					Send ((MonoBehaviour)c, message, argument);
				}
			}
		}

		/// <summary>
		/// Calls a message by name, private ones too, where the script has it.
		/// </summary>
		static void Send (MonoBehaviour m, string message, object argument = null)
		{
			var key = (m.GetType (), message);
			MethodInfo method;
			if (!methods.TryGetValue (key, out method)) {
				method = methods [key] = m.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			if (method != null) {
				object[] arguments = method.GetParameters ().Length == 1 ? new[] { argument } : null;
				// An exception thrown by a script stops the whole frame here; Unity logs it and
				// carries on with the other scripts.
				method.Invoke (m, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			}
		}

		/// <summary>
		/// Disables every object, so that each script gets OnDisable, and ends the run.
		/// </summary>
		internal static void Quit ()
		{
			foreach (GameObject go in objects.ToArray ()) {
				go.SetActive (false);
			}
			quit = true;
		}

		/// <summary>
		/// Drops every object and starts time, input and level loading afresh, as between tests.
		/// </summary>
		public static void Reset ()
		{
			foreach (GameObject go in objects.ToArray ()) {
				Bury (go);
			}
			doomed.Clear ();
			routines.Clear ();
			invokes.Clear ();
			touching.Clear ();
			levelToLoad = -1;
			quit = mouseHeld = false;
			Application.loadedLevel = 0;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.mousePosition = Vector3.zero;
			AudioListener.volume = 1;
			AudioListener.pause = false;
			Random.generator = new System.Random (0);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }

		public static float timeScale = 1;
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButton (int button)
		{
			return button == 0 && Player.mouseHeld;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// The level loads at the start of the next frame.
		/// </summary>
		public static void LoadLevel (int index)
		{
			Player.levelToLoad = index;
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("OpenURL: " + url);
		}

		public static void Quit ()
		{
			Player.Quit ();
		}

		public static string persistentDataPath {
			get { return Directory.CreateDirectory (Player.dataPath).FullName; }
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}
}
