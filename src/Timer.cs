/*
 * Each frame, writes GameController's static minutes and seconds into the label as zero-padded
 * MM:SS, so 3 and 7 show as 03:07.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
		public Text text;

		void Start ()
		{

		}

		void Update ()
		{
				text.text = System.String.Format ("{0:00}:{1:00}", GameController.displayminutes, GameController.displayseconds);
		}
}
