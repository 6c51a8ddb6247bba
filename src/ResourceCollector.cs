using UnityEngine;

public class ResourceCollector : MonoBehaviour {
	public static int resource = 0;
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}

	/// <summary>
	/// Ignored while paused; otherwise adds 20 and removes the coin.
	/// </summary>
	void OnMouseDown(){
		if (GameController.paused != true) {
			resource = resource + 20;
			Destroy(gameObject);
				
			}
		}
}
