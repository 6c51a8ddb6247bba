/*
 * Tracks an enemy's hit points. Each player Bullet that enters the trigger deals one plus the
 * shared upgrade level bulletpower, lowers the slider to match and is destroyed. At zero or below,
 * the enemy is removed and its score and resources go to the controller. A Boss also lowers
 * enemygeneralCount before addScore runs the boss stage's win check.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHit : MonoBehaviour {
	public int enemyhp;
	public Slider enemyhpslider;
	public int scoreValue;
	public int resourceValue;
	private GameController gameController;
	public static int bulletpower;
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
		if(other.tag =="Bullet"){
			// With bulletpower 2 a hit removes 3, so 7 hit points drop to 4.
			enemyhp= enemyhp - (1 + bulletpower);
			if(enemyhpslider.value >0)
			{
				if(enemyhpslider.value- (1 + bulletpower) <0)
				{enemyhpslider.value = 0;}
				enemyhpslider.value -= 1 + bulletpower;
			}
			
			Destroy (other.gameObject);
			if(enemyhp <=0)
			{
				if(gameObject.tag == "Boss")
				{
					GameController.enemygeneralCount --;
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
		}
}
