using UnityEngine;
using UnityEngine.UI;
public class HealtBarFollow : MonoBehaviour {
	public GameObject target;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Uses viewport coordinates, running from 0 to 1 across the screen, not world or pixel
		// positions.
		gameObject.transform.position = Camera.main.WorldToViewportPoint(target.transform.position);
	}


}
