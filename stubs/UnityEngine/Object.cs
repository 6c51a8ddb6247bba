// Stand-in for the Unity engine: objects, components and scripts, run headless by Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b)
		{
			return ReferenceEquals (Live (a), Live (b));
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		static Object Live (Object o)
		{
			return ReferenceEquals (o, null) || o.destroyed ? null : o;
		}

		public override bool Equals (object other)
		{
			return base.Equals (other);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		/// <summary>
		/// Copies a GameObject with its children and components; references into the original are
		/// pointed at the copy. The copy is active and gets Awake and OnEnable at once.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<Object, Object> ();
			GameObject copy = Copy ((GameObject)original, null, copies);
			copy.name = original.name + "(Clone)";
			foreach (var pair in copies) {
				if (pair.Key is Component) {
					CopyFields (pair.Key, pair.Value, copies);
				}
			}
			copy.transform.position = position;
			// The copy is made active here even when the original is inactive; Unity keeps the
			// original's active state.
			copy.activeSelf = true;
			Player.Toggle (copy, true);
			return copy;
		}

		static GameObject Copy (GameObject original, Transform parent, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject (original.name);
			copy.tag = original.tag;
			copy.activeSelf = original.activeSelf;
			copy.transform.parent = parent;
			copies [original] = copy;
			copies [original.transform] = copy.transform;
			foreach (Component c in original.components) {
				if (c != original.transform) {
					copies [c] = copy.AddComponent (c.GetType ());
				}
			}
			foreach (Transform child in original.transform.children) {
				Copy (child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		static void CopyFields (Object from, Object to, Dictionary<Object, Object> copies)
		{
			for (Type t = from.GetType (); t != typeof(Object); t = t.BaseType) {
				// Private fields are copied here too, while Unity copies only public or
				// SerializeField fields.
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsDefined (typeof(NonSerializedAttribute), false)) {
						continue;
					}
					object value = f.GetValue (from);
					Object mine = value as Object;
					if (mine != null && copies.ContainsKey (mine)) {
						value = copies [mine];
					}
					f.SetValue (to, value);
				}
			}
		}

		/// <summary>
		/// The object goes at the end of the frame, OnDisable first.
		/// </summary>
		public static void Destroy (Object obj)
		{
			// Only a GameObject can be passed here, since a component fails the cast; Unity also
			// destroys single components.
			Player.doomed.Add ((GameObject)obj);
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject;
			(go != null ? go : ((Component)obj).gameObject).kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		[NonSerialized] internal List<Component> components = new List<Component> ();
		[NonSerialized] internal bool activeSelf = true;
		[NonSerialized] internal bool kept;
		[NonSerialized] public readonly Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Player.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) {
				Player.Toggle (this, value);
			}
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type)
		{
			// Awake and OnEnable wait for the next Player.Frame here; Unity calls them inside
			// AddComponent when the object is active.
			var c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components) {
				if (c is T) {
					return (T)c;
				}
			}
			return null;
		}

		/// <summary>
		/// Find and FindWithTag see active objects only.
		/// </summary>
		public static GameObject Find (string name)
		{
			return Player.objects.Find (go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject FindWithTag (string tag)
		{
			return Player.objects.Find (go => go.tag == tag && go.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		[NonSerialized] GameObject owner;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }

		public Transform transform { get { return owner.transform; } }

		public string tag { get { return owner.tag; } }

		public override string name { get { return owner.name; } set { owner.name = value; } }

		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }

		public T GetComponent<T> () where T : Component
		{
			return owner.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform> ();

		/// <summary>
		/// Positions stay in world space; a child only shares its parent's activity, copies and
		/// destruction.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;

		/// <summary>
		/// Runs the routine up to its first yield now; Player resumes it each frame.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			var c = new Player.Routine { owner = this, routine = routine };
			if (c.Step ()) {
				Player.routines.Add (c);
			}
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Player.invokes.Add (new Player.Invoke { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
		}
	}
}
