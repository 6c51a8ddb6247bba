using UnityEngine;
using UnityEngine.UI;
public class Crystal : MonoBehaviour {
	public Text text; 

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Reads the static crystal count each frame, so changes show immediately.
		text.text = MainMenu.crystal.ToString () ;
	
	}
}
