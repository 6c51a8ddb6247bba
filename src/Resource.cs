using UnityEngine;
using UnityEngine.UI;

public class Resource : MonoBehaviour {
	public Text resource;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Redrawn every frame, since coins change this shared static count.
		resource.text = ResourceCollector.resource.ToString();
	}
	
}
