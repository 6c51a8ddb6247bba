using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour {
	public Text text;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Integer division shows a tenth of the score, so 157 shows 15.
		text.text = (GameController.score / 10).ToString();
	}
	
}
