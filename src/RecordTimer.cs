using UnityEngine;
using UnityEngine.UI;

public class RecordTimer : MonoBehaviour {
	public Text text;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Pads each part to two digits, so 3 minutes 7 seconds shows 03:07.
		text.text = string.Format("{0:00}:{1:00}", GameController.recordminutes, GameController.recordseconds);
	}

	public void resettimer(){
		text.text = string.Format("{0:00}:{1:00}", GameController.recordminutes, GameController.recordseconds);
		}
}
