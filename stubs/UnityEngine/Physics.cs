// Stand-in for the Unity engine: 2D bodies and box colliders, and the 2D and 3D raycasts.
using System;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	/// <summary>
	/// A box of the given size centred on its object.
	/// </summary>
	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2 (1, 1);
		public bool isTrigger;
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		/// <summary>
		/// The nearest collider of an active object that the ray meets, triggers too.
		/// </summary>
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction)
		{
			var ray = new Ray (origin, direction);
			var hit = new RaycastHit2D ();
			float best = float.MaxValue;
			foreach (Collider2D c in Player.Colliders ()) {
				float d = ray.Enter (new Vector3 (c.transform.position.x, c.transform.position.y, 0), new Vector3 (c.size.x, c.size.y, 0));
				if (d >= 0 && d < best) {
					best = d;
					hit.collider = c;
				}
			}
			return hit;
		}
	}

	/// <summary>
	/// A 3D box of the given size centred on its object.
	/// </summary>
	public class Collider : Behaviour
	{
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public struct RaycastHit
	{
		public Collider collider;

		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit ();
			float best = float.MaxValue;
			foreach (GameObject go in Player.objects) {
				Collider c = go.GetComponent<Collider> ();
				float d = c != null && go.activeInHierarchy ? ray.Enter (go.transform.position, c.size) : -1;
				if (d >= 0 && d < best) {
					best = d;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}
}
