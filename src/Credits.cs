using UnityEngine;

/// <summary>
/// Credits screen component holding the back button icon.
/// </summary>
public class Credits : MonoBehaviour {
	
	public Texture backIcon;
	
	// Use this for initialization
	void Start () {
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI(){
		
	}
	
}
