using UnityEngine;

public class ResourceCoinMovement : MonoBehaviour {
	public float speed = 0.1f;
	// Use this for initialization
	void Start () {
		
		// Set once at start; a positive speed makes the coin drift upward.
		rigidbody2D.velocity = new Vector2 (0, speed);

		
	}
	
}
