using UnityEngine;
using UnityEngine.UI;
public class HpLevel : MonoBehaviour {
	public Text text; 

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The shown level is hppower halved with integer division; e.g. hppower 7 displays 3.
		text.text = (DefendHealth.hppower/2).ToString ();
	
	}
}
