/*
 * Destroys whatever enters this trigger, and an Enemy that reaches it first costs one of the
 * controller's shared lives.
 */
using UnityEngine;

public class Border : MonoBehaviour {
	private GameController gameController;
	
	// Use this for initialization
	void Start () {
		GameObject gameControllerObject = GameObject.FindWithTag ("GameController");
		if (gameControllerObject != null) {
			gameController = gameControllerObject.GetComponent <GameController>();
		}
		if (gameController == null) { 
			Debug.Log ("Cannot find 'GameController' script");
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.tag =="Enemy"){
			GameController.lives --;
			// Adding zero leaves the score unchanged but reruns updateScore, so the lost life can
			// end the game.
			gameController.addScore(0);
			}
		Destroy (other.gameObject);
		}
}
