using UnityEngine;
using UnityEngine.UI;

public class AtkLevel : MonoBehaviour {
	public Text text; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Polled every frame, so the label follows upgrades made anywhere.
		text.text = EnemyHit.bulletpower.ToString ();
	
	}
}
