/*
 * When updateVolume is called, it copies the slider's value into the label text and the global
 * AudioListener volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateVolume : MonoBehaviour
{
		public Text volume;
		public Slider slider;

		void Start ()
		{

		}

		void Update ()
		{

		}

		public void updateVolume ()
		{
				volume.text = slider.value.ToString ();
				AudioListener.volume = slider.value;
		}
}
