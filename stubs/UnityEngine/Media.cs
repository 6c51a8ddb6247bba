// Stand-in for the Unity engine: camera, canvas, animator and sound, with no screen or sound device.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// An orthographic camera looking along +z.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public int pixelWidth = 800, pixelHeight = 600;

		public static Camera main {
			get {
				foreach (GameObject go in Player.objects) {
					Camera c = go.GetComponent<Camera> ();
					if (go.tag == "MainCamera" && go.activeInHierarchy && c != null && c.enabled) {
						return c;
					}
				}
				return null;
			}
		}

		float halfWidth { get { return orthographicSize * pixelWidth / pixelHeight; } }

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x * 2 / pixelWidth - 1) * halfWidth, c.y + (p.y * 2 / pixelHeight - 1) * orthographicSize, c.z + p.z);
		}

		public Ray ScreenPointToRay (Vector3 p)
		{
			return new Ray (ScreenToWorldPoint (new Vector3 (p.x, p.y, 0)), new Vector3 (0, 0, 1));
		}

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3 (((p.x - c.x) / halfWidth + 1) * pixelWidth / 2, ((p.y - c.y) / orthographicSize + 1) * pixelHeight / 2, p.z - c.z);
		}
	}

	public class Canvas : Behaviour
	{
	}

	public class Animator : Behaviour
	{
		[NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}

		public bool GetBool (string name)
		{
			return bools.ContainsKey (name) && bools [name];
		}
	}

	/// <summary>
	/// A blank placeholder for art.
	/// </summary>
	public class Texture : Object
	{
	}

	/// <summary>
	/// A blank placeholder for a sound.
	/// </summary>
	public class AudioClip : Object
	{
	}

	/// <summary>
	/// Records what it was asked to play.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		[NonSerialized] public List<AudioClip> played = new List<AudioClip> ();

		public void Play ()
		{
			played.Add (clip);
		}

		public void PlayOneShot (AudioClip clip)
		{
			played.Add (clip);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}
}
