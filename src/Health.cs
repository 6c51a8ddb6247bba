using UnityEngine;
using UnityEngine.UI;

public class Health : MonoBehaviour {

	private GameController gameController;
	public int cur;
	public Slider unithpslider;//Health points' bar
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
		}
	}

	public void doDamage(int n)
	{
		// cur is the real hp; the slider only displays it and is updated separately.
		cur -= n;
		//HP bar updates
		if (unithpslider.value > 0) {
			if (unithpslider.value - n < 0) {
				unithpslider.value = 0;
			}
			unithpslider.value -= n;
		}
		//Check if this blow has killed the character; a later blow before Destroy runs counts nothing.
		if(cur <=0 && cur + n > 0)
		{
			// Only Generals lower generalCount, and never below zero. Score is added afterwards so
			// the game-over check sees the new count.
			if(gameObject.tag == "General" && GameController.generalCount > 0)
			{
				GameController.generalCount --;
				Destroy(gameObject);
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
			if (unithpslider.value > 0) {
				if (unithpslider.value - 2 < 0) {
					unithpslider.value = 0;
				}
				unithpslider.value -= 2;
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
