using UnityEngine;
using UnityEngine.UI;
public class Date : MonoBehaviour {
	public Text text; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Shows the date of the best boss-stage time, formatted dd/MM/yyyy.
		text.text = GameController.recorddate;
	
	}
}
