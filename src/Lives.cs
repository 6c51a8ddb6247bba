using UnityEngine;
using UnityEngine.UI;


public class Lives : MonoBehaviour {
	public Text text; 

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Reads the static lives count each frame; GameController's Start resets it to 5.
		text.text = GameController.lives.ToString();
	
	}
}
