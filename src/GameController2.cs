using UnityEngine;
using System.Collections;
using UnityEngine.UI;


/// <summary>
/// Simpler stage controller with no lives, timer or saving. A win needs 200 score with at least one
/// general left.
/// </summary>
public class GameController2 : MonoBehaviour {


	public Texture exitIcon;//Exit icon
	public Texture pauseIcon;//Pause icon
	public Texture backIcon;//Back icon
	public Texture playIcon;//Play icon
	public Texture crystalIcon;//Crystal icon
	public Texture scoreIcon;//Score icon

	public static bool paused;

	public GameObject enemy;
	public Vector3 spawnValues;
	public int enemyCount;
	//Number of enemies on each wave
	public float spawnWait;
	public float startWait;
	//Prepartion time
	public float waveWait;
	//Wait time before next wave
	
	public static bool gameOver;
	public static bool restart;


	public static int score;

	public GameObject general;
	public static int generalCount;
	public Vector3 sg1;
	public Vector3 sg2;
	public Vector3 sg3;
	public Text pausedtext;
	public Text gameovertext;

	float[] spawnpoints = {0.05f, -0.3f, -0.65f};



	// Use this for initialization
	void Start () {
		paused = false;
		gameOver = false;
		restart = false;

		score = 0;
		// Must equal the three generals created below.
		generalCount =3;
		StartCoroutine (SpawnWaves());
		updateScore ();
		Quaternion spawnRotation= Quaternion.identity;
		Instantiate (general, sg1, spawnRotation);
		Instantiate (general, sg2, spawnRotation);
		Instantiate (general, sg3, spawnRotation);
	}

	
	// Update is called once per frame
	void Update () {
	
	}

	
	IEnumerator SpawnWaves ()
	{
		yield return new WaitForSeconds (startWait);
		while (true) {//Infinite
			if (gameOver) {
				break;
			}
			for (int i =0; i<enemyCount; i++)//Counts how many enemies in each wave (based on enemyCount)
			{
				Vector3 spawnPosition = new Vector3 (spawnValues.x, spawnpoints [Random.Range (0, spawnpoints.Length)], spawnValues.z);
				Quaternion spawnRotation= Quaternion.identity;
				Instantiate (enemy, spawnPosition, spawnRotation);
				//Spawns enemy at random position
				yield return new WaitForSeconds (spawnWait);//Time delay between each unit spawn.
			}
			// Each completed wave grants 50 resources before the pause to the next wave.
			ResourceCollector.resource += 50;
			yield return new WaitForSeconds (waveWait);
		
			
		}
		
	}
	

	
	public void addScore(int newScoreValue) {
		score += newScoreValue;
		updateScore();
	}
	public void addResource(int newResourceValue){
		ResourceCollector.resource += newResourceValue;}
	
	void updateScore(){
		// Losing every general ends the stage without a crystal.
		if(score>=200 ||generalCount==0){
			if(generalCount!=0){
				MainMenu.crystal +=1;
			}
			GameOver ();
		}
	}
	
	public void GameOver(){
		gameOver = true;
		// timeScale 0 also freezes the spawn coroutine's waits, so no further waves start.
		Time.timeScale = 0f;
		restart = true;
	}
}
