using UnityEngine;
using UnityEngine.UI;
public class HealtBarFollow : MonoBehaviour {
	public GameObject target;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The bar sits on a screen-space canvas, so it takes the unit's pixel position on screen.
		gameObject.transform.position = Camera.main.WorldToScreenPoint(target.transform.position);
	}


}
