using UnityEngine;
using UnityEngine.UI;

public class DefendHealth : MonoBehaviour {

	private GameController gameController;
	public int cur;
	public Slider defendhpslider;
	//Health points' bar
	public static int hppower;
	//We use this value to help with updating hp bar when increasing the amount of hp.
	public int scoreValue;
	public int resourceValue;


	// Use this for initialization
	void Start () {
		GameObject gameControllerObject = GameObject.FindWithTag ("GameController");
		//Difine an object that possess tag 'GameController'
		
		if (gameControllerObject != null) {
			gameController = gameControllerObject.GetComponent <GameController>();
			}
		//Check if file is found
		
		if (gameController == null) { 
			Debug.Log ("Cannot find 'GameController' script");
	//In case it wasn't.
		}
		// hppower is a static upgrade bonus added to the prefab's base cur. The maximum is set
		// afterwards, so the bar starts full at the boosted value.
		cur += hppower;
		defendhpslider.maxValue = cur;
		defendhpslider.value = defendhpslider.maxValue;
	}

	public void doDamage(int n)
	{
		// cur is the real hp; the slider only displays it.
		cur -= n;
		//HP bar updates
		if (defendhpslider.value > 0) {
			if (defendhpslider.value - n < 0) {
				defendhpslider.value = 0;
			}
			defendhpslider.value -= n;
		}
		//Check if this blow has killed the character; a later blow before Destroy runs counts nothing.
		if(cur <=0 && cur + n > 0)
		{
			// generalCount only drops while above zero, so it never goes negative.
			if(gameObject.tag == "General" && GameController.generalCount > 0)
			{
				GameController.generalCount --;
				Destroy(gameObject);
				// Score is added after the count drops, so updateScore sees the loss when it
				// checks for game over.
				gameController.addScore (scoreValue);
				gameController.addResource (resourceValue);}
			else 
			{
				Destroy(gameObject);
				gameController.addScore(scoreValue);
				gameController.addResource(resourceValue);
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.tag =="BossBullet"){
			// A boss bullet trigger always costs a fixed 2 points.
			cur -= 2;
			//HP bar updates
			if (defendhpslider.value > 0) {
				if (defendhpslider.value - 2 < 0) {
					defendhpslider.value = 0;
				}
				defendhpslider.value -= 2;
			}
			Destroy (other.gameObject);
			if(cur <=0 && cur + 2 > 0)
			{
				// A general lowers generalCount here too, before the score checks for game over.
				if(gameObject.tag == "General" && GameController.generalCount > 0)
				{GameController.generalCount --;}
				Destroy(gameObject);
				gameController.addScore (scoreValue);
				gameController.addResource (resourceValue);
			}
		}
	}
}
