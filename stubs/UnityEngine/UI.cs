// Stand-in for the Unity engine: the uGUI parts (UnityEngine.UI) that the scripts use.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	/// <summary>
	/// Keeps its value between 0 and maxValue, as a Unity slider does.
	/// </summary>
	public class Slider : Behaviour
	{
		float current;
		float maximum = 1;

		public float value {
			get { return current; }
			set { current = System.Math.Max (0, System.Math.Min (value, maximum)); }
		}

		public float maxValue {
			get { return maximum; }
			set {
				maximum = value;
				this.value = current;
			}
		}
	}
}
