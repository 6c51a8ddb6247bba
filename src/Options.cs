/*
 * Holds three texture slots and two static slider values, while Start, Update and OnGUI stay
 * empty.
 */
using UnityEngine;

public class Options : MonoBehaviour
{
		public Texture soundIcon;
		public Texture backIcon;
		public Texture resourceImage;
		public static float sliderValue = 0.0f;
		public static float maxSliderValue;

		void Start ()
		{

		}

		void Update ()
		{
		}

		void OnGUI ()
		{

		}
}
