/*
 * Keeps a public occupied flag, cleared in Start and set or cleared by SetOccupied and
 * SetUnoccupied.
 */
using UnityEngine;

public class UnitInside : MonoBehaviour
{
		public bool occupied;

		void Start ()
		{
				occupied = false;
		}

		void Update ()
		{

		}

		public void SetOccupied ()
		{
				occupied = true;
		}

		public void SetUnoccupied ()
		{
				occupied = false;
		}
}
