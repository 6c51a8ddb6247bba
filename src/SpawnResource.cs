/*
 * Clones prefab at this object's position every 10 seconds, with the first copy appearing 10
 * seconds after Start.
 */
using UnityEngine;

public class SpawnResource : MonoBehaviour
{
		public GameObject prefab;

		void Start ()
		{
				InvokeRepeating ("Spawn", 10f, 10f);
		}

		void Spawn ()
		{
				Instantiate (prefab, transform.position, Quaternion.identity);	
		}
}
