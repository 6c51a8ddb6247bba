/*
 * Runs a level. Start resets the shared static state, places generals and starts wave spawning.
 * Kills reported through addScore rerun a per-scene win/lose check that ends play by freezing
 * time. Progress (upgrade levels, clears, achievements, crystals, best boss time) lives in static
 * fields, loaded from playerInfo.dat on enable and written back on disable through the PlayerData
 * binary record.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;
//Score to win: 100

[System.Serializable] 
class PlayerData{
	public int atkupgradelvl;
	public int hpupgradelvl;
	public bool bossallow1;
	public bool bossallow2;
	public bool bossallow3;
	public bool havegoldac;
	public bool havesilverac;
	public bool havebronzeac;
	public int crystalcount;
	public int recordtimer;
	public string recorddate;

	/// <summary>
	/// Fields are written in a fixed order that Read must consume with the same types, so both
	/// methods change together.
	/// </summary>
	public void Write(BinaryWriter writer){
		writer.Write (atkupgradelvl);
		writer.Write (hpupgradelvl);
		writer.Write (bossallow1);
		writer.Write (bossallow2);
		writer.Write (bossallow3);
		writer.Write (havegoldac);
		writer.Write (havesilverac);
		writer.Write (havebronzeac);
		writer.Write (crystalcount);
		writer.Write (recordtimer);
		// A null date is stored as a false flag with no string, because BinaryWriter rejects a
		// null string, and Read uses the flag to restore null.
		writer.Write (recorddate != null);
		if (recorddate != null) {
			writer.Write (recorddate);
		}
	}

	/// <summary>
	/// A file shorter than this layout throws EndOfStreamException, an IOException that Load
	/// catches.
	/// </summary>
	public void Read(BinaryReader reader){
		atkupgradelvl = reader.ReadInt32 ();
		hpupgradelvl = reader.ReadInt32 ();
		bossallow1 = reader.ReadBoolean ();
		bossallow2 = reader.ReadBoolean ();
		bossallow3 = reader.ReadBoolean ();
		havegoldac = reader.ReadBoolean ();
		havesilverac = reader.ReadBoolean ();
		havebronzeac = reader.ReadBoolean ();
		crystalcount = reader.ReadInt32 ();
		recordtimer = reader.ReadInt32 ();
		recorddate = reader.ReadBoolean () ? reader.ReadString () : null;
	}
}

public class GameController : MonoBehaviour {

	public Texture exitIcon;//Exit icon
	public Texture pauseIcon;//Pause icon
	public Texture backIcon;//Back icon
	public Texture playIcon;//Play icon
	public Texture crystalIcon;//Crystal icon
	public Texture scoreIcon;//Score icon

	public static bool paused = false;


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
	public GameObject enemygeneral;
	/// <summary>
	/// Generals alive are 3, or 2 on scene 8, and reaching zero loses. enemygeneralCount is 1 only
	/// on scene 8.
	/// </summary>
	public static int generalCount;
	public static int enemygeneralCount;
	public Vector3 sg1;
	public Vector3 sg2;
	public Vector3 sg3;
	public Vector3 seg;
	public Text pausedtext;
	public Text gameovertext;
	/// <summary>
	/// Reset to 5 per level. Border takes one for each enemy that gets through, and finishing with
	/// all 5 earns the level's achievement.
	/// </summary>
	public static int lives;

	public static bool clearinfo1;
	public static bool clearinfo2;
	public static bool clearinfo3;




	/// <summary>
	/// The boss stage spawns only on the outer two of these rows.
	/// </summary>
	float[] spawnpoints = {0.05f, -0.3f, -0.65f};
	float[] spawnpointsbossstage = {0.05f,-0.65f};
	/// <summary>
	/// After each wave, SpawnWaves reactivates each of a through o that is inactive.
	/// </summary>
	public GameObject a;
	public GameObject b;
	public GameObject c;
	public GameObject d;
	public GameObject e;
	public GameObject f;
	public GameObject g;
	public GameObject h;
	public GameObject i;
	public GameObject j;
	public GameObject k;
	public GameObject l;
	public GameObject m;
	public GameObject n;
	public GameObject o;

	public static bool bronzeacinfo;
	public static bool silveracinfo;
	public static bool goldacinfo;

	/// <summary>
	/// Counts only while not gameOver, using scaled deltaTime. roundedtimer rounds up, so 61.2
	/// becomes 62, shown as 1 minute 2 seconds.
	/// </summary>
	public static float timer;
	public static int roundedtimer;
	/// <summary>
	/// Best boss-stage time in whole seconds, with 0 meaning no record.
	/// </summary>
	public static int roundedtimerrecord;
	public static int displayminutes;
	public static int recordminutes;
	public static int displayseconds;
	public static int recordseconds;
	public static string recorddate;

	public static bool reallyclearboss;

	/// <summary>
	/// OnEnable runs before Start, so Start splits the loaded record into minutes and seconds.
	/// </summary>
	void OnEnable(){
		Load ();

	}
	/// <summary>
	/// Disabling or destroying this object, as on a scene change, writes the progress, including
	/// this level's wins.
	/// </summary>
	void OnDisable(){
		Save ();
		}

	// Use this for initialization
	void Start () {
		reallyclearboss = false;
		recordminutes = roundedtimerrecord / 60;
		recordseconds = roundedtimerrecord % 60;

		timer = 0;
		paused = false;
		gameOver = false;
		restart = false;
		score = 0;
		lives=5;
		// Scene 8, the boss stage, starts with two generals and one enemy boss. Other scenes start
		// with three generals and no boss.
		if(Application.loadedLevel != 8){
			generalCount =3;
			enemygeneralCount = 0;}
		else if (Application.loadedLevel == 8){
			generalCount =2;
			enemygeneralCount = 1;
				}
		StartCoroutine (SpawnWaves());

		updateScore ();
		Quaternion spawnRotation= Quaternion.identity;
		// Generals appear only on scenes 5, 6 and 8, and scene 8 skips sg2 to match its count of
		// 2.
		if (Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 8){
			Instantiate (general, sg1, spawnRotation);
			if (Application.loadedLevel != 8)
				{Instantiate (general, sg2, spawnRotation); }
			Instantiate (general, sg3, spawnRotation);}
		if(Application.loadedLevel == 8){
			Instantiate (enemygeneral, seg, spawnRotation);}}

	// Update is called once per frame
	void Update () {
		
		if (!gameOver) {
			timer += Time.deltaTime;
			roundedtimer = Mathf.CeilToInt(timer);
			displayminutes = roundedtimer/60;
			displayseconds = roundedtimer % 60;
		}
	
	}
	void OnGUI(){

		if (restart) {
				}
		if (paused && Time.timeScale == 0) {

		} 
		else if (!paused && Time.timeScale == 1) {
				}

						}
	/// <summary>
	/// WaitForSeconds uses scaled time, so GameOver's timeScale of 0 stalls this loop, and gameOver
	/// is checked only at the start of each wave.
	/// </summary>
	IEnumerator SpawnWaves ()
				{
		yield return new WaitForSeconds (startWait);
		while (true) {//Infinite
			if (gameOver) {
				break;
			}
						for (int i =0; i<enemyCount; i++)//Counts how many enemies in each wave (based on enemyCount)
						 {
				Quaternion spawnRotation= Quaternion.identity;
				if(Application.loadedLevel == 5 || Application.loadedLevel == 6)
				{
								// An int Random.Range excludes its upper bound, so the row index
								// is 0, 1 or 2.
								Vector3 spawnPosition = new Vector3 (spawnValues.x, spawnpoints [Random.Range (0, spawnpoints.Length)], spawnValues.z);
								Instantiate (enemy, spawnPosition, spawnRotation);}
				else if(Application.loadedLevel == 8){
					Vector3 spawnPosition = new Vector3 (spawnValues.x, spawnpointsbossstage [Random.Range (0, spawnpointsbossstage.Length)], spawnValues.z);
					Instantiate (enemy, spawnPosition, spawnRotation);}
							//Spawns enemy at random position
				yield return new WaitForSeconds (spawnWait);//Time delay between each unit spawn.
						}
			yield return new WaitForSeconds (waveWait);
				
			//Active check for each game object in our scene.
			if(a.activeInHierarchy==false){
				a.SetActive(true);}
			if(b.activeInHierarchy==false){
				b.SetActive(true);}
			if(c.activeInHierarchy==false){
				c.SetActive(true);}
			if(d.activeInHierarchy==false){
				d.SetActive(true);}
			if(e.activeInHierarchy==false){
				e.SetActive(true);}
			if(f.activeInHierarchy==false){
				f.SetActive(true);}
			if(g.activeInHierarchy==false){
				g.SetActive(true);}
			if(h.activeInHierarchy==false){
				h.SetActive(true);}
			if(i.activeInHierarchy==false){
				i.SetActive(true);}
			if(j.activeInHierarchy==false){
				j.SetActive(true);}
			if(k.activeInHierarchy==false){
				k.SetActive(true);}
			if(l.activeInHierarchy==false){
				l.SetActive(true);}
			if(m.activeInHierarchy==false){
				m.SetActive(true);}
			if(n.activeInHierarchy==false){
				n.SetActive(true);}
			if(o.activeInHierarchy==false){
				o.SetActive(true);}


		}



	}
	
	public void addScore(int newScoreValue) {
		score += newScoreValue;
		updateScore();
		}
	public void addResource(int newResourceValue){
		ResourceCollector.resource += newResourceValue;}
	
	/// <summary>
	/// A scene ends on its win condition, on losing every general, or on lives below 1. It counts
	/// as a win only if generals and lives remain, which grants a crystal, marks the clear and,
	/// with all 5 lives, the achievement. Scenes other than 5, 6 and 8 never end here.
	/// </summary>
	void updateScore(){
		if(Application.loadedLevel == 5)
		{if(score>=100 ||generalCount==0 ||lives<1){
				if(generalCount!=0 && lives>0){
					if(lives == 5){bronzeacinfo = true;}
					MainMenu.crystal += 1;
					clearinfo1 = true;
				}
				GameOver ();
			}
		}
		else if(Application.loadedLevel == 6)
		{if(score>=200 ||generalCount==0 ||lives<1){
				if(generalCount!=0 && lives>0){
					if(lives == 5){silveracinfo = true;}
					MainMenu.crystal +=1;
					clearinfo2 = true;
				}
				GameOver ();
			}}		
		else if(Application.loadedLevel == 8)
		{if(enemygeneralCount<1 ||generalCount==0 ||lives<1){
				if(generalCount!=0 && lives>0){
					if(lives == 5){goldacinfo = true;}
					reallyclearboss = true;
					MainMenu.crystal += 1;
					clearinfo3 = true;
					// Zero means no record yet, so any finishing time replaces it; otherwise only
					// a faster time does.
					// The date, local day/month/year text, changes only with the record.
					if(roundedtimerrecord ==0 || roundedtimerrecord >roundedtimer )
						{roundedtimerrecord = roundedtimer;
						recorddate = System.DateTime.Now.ToString ("dd/MM/yyyy");}
					// The record is re-split even when unchanged, so 125 seconds gives 2 minutes
					// and 5 seconds.
					recordminutes = roundedtimerrecord / 60;
					recordseconds = roundedtimerrecord % 60;
				}
				GameOver ();
			}
		}
		}

/// <summary>
/// A timeScale of 0 stops physics, scaled waits and the timer.
/// </summary>
public void GameOver(){
			gameOver = true;
			Time.timeScale = 0f;
			restart = true;
		}

	/// <summary>
	/// File.Create overwrites any existing file on every save.
	/// </summary>
	public void Save(){
		FileStream file = File.Create (Application.persistentDataPath + "/playerInfo.dat");
		BinaryWriter writer = new BinaryWriter (file);
		PlayerData data = new PlayerData ();
		data.atkupgradelvl = EnemyHit.bulletpower;
		data.hpupgradelvl = DefendHealth.hppower;
		data.bossallow1 = clearinfo1;
		data.bossallow2 = clearinfo2;
		data.bossallow3 = clearinfo3;
		data.havebronzeac = bronzeacinfo;
		data.havesilverac = silveracinfo;
		data.havegoldac = goldacinfo;
		data.crystalcount = MainMenu.crystal;
		data.recordtimer = roundedtimerrecord;
		data.recorddate = recorddate;
		data.Write (writer);
		writer.Close();
		}
	/// <summary>
	/// With no file, or a read that throws one of the caught exceptions, every static keeps its
	/// value, because fields are copied only after the whole record has been read.
	/// </summary>
	public void Load(){
		if (File.Exists(Application.persistentDataPath + "/playerInfo.dat")) {
			FileStream file = File.Open (Application.persistentDataPath + "/playerInfo.dat", FileMode.Open);
			BinaryReader reader = new BinaryReader (file);
			PlayerData data = new PlayerData ();
			try {
				data.Read (reader);
			}
			catch (IOException) {
				reader.Close ();
				return;
			}
			catch (System.FormatException) {
				reader.Close ();
				return;
			}
			reader.Close ();
			EnemyHit.bulletpower = data.atkupgradelvl;
			DefendHealth.hppower = data.hpupgradelvl;
			clearinfo1 = data.bossallow1;
			clearinfo2 = data.bossallow2;
			clearinfo3 = data.bossallow3;
			bronzeacinfo = data.havebronzeac;
			silveracinfo = data.havesilverac;
			goldacinfo = data.havegoldac;
			roundedtimerrecord = data.recordtimer;
			recorddate = data.recorddate;
		MainMenu.crystal = data.crystalcount;
		}
	}
	}
