/*
 * Builds each level's scene in code. Program makes Build the level builder, so it runs inside
 * Player.Frame just before that frame wakes and starts scripts, and every field set here is in
 * place before any Awake or Start. Build always adds a camera and a UIManager, then the menu
 * pieces of levels 0, 1 and 7; for levels 5, 6 and 8, Stage fills in a playable stage. UI, Shown
 * and Click later find these objects again by their names.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Reflection;

/// <summary>
/// The host's part: lays out in code what each level's scene holds, so that its scripts run on
/// the stand-in engine. Prefabs are kept inactive; art and sound are blank placeholders.
/// </summary>
public static class Levels
{
	/// <summary>
	/// The y of each lane, top to bottom. Stage puts the generals' spawn points, the enemy
	/// general's point and each row of build spots on these values.
	/// </summary>
	public static readonly float[] lanes = { 0.05f, -0.3f, -0.65f };

	public static void Build (int level)
	{
		Camera camera = Add<Camera> ("Main Camera", "MainCamera");
		// It is tagged MainCamera because Camera.main, and so Click, only finds a camera with that
		// tag. With the stub's 800 by 600 pixels, a size of 1 shows y from -1 to 1 and x from
		// about -1.33 to 1.33.
		camera.orthographicSize = 1;
		camera.transform.position = new Vector3 (0, 0, -10);

		UIManager ui = Add<UIManager> ("UIManager");
		ui.gameObject.AddComponent<AudioSource> ();
		ui.buttonsound = new AudioClip { name = "button" };
		ui.buttonsoundstage = new AudioClip { name = "button stage" };
		// Each dialog and button is an object of its own, named after its field.
		foreach (FieldInfo f in typeof(UIManager).GetFields ()) {
			if (f.FieldType == typeof(Canvas) || f.FieldType == typeof(Button)) {
				f.SetValue (ui, new GameObject (f.Name).AddComponent (f.FieldType));
			}
		}
		// Buttons that the scripts turn on once earned start off.
		ui.boss.interactable = ui.goldac.interactable = ui.silverac.interactable = false;
		ui.bronzeac.interactable = ui.proceedtostoryend.interactable = false;

		// The menus' controller loads progress and saves it when the level goes; it starts no wave.
		if (level == 0 || level == 1 || level == 7) {
			// Program finds this object by its GameController tag.
			Add<GameController> ("GameController", "GameController").startWait = float.MaxValue;
		}
		if (level == 0) {
			GameObject bgm = new GameObject ("BGM");
			bgm.AddComponent<AudioSource> ().clip = new AudioClip { name = "menu music" };
			bgm.AddComponent<MusicContinue> ();
		}
		if (level == 0 || level == 7) {
			Add<Crystal> ("Crystal").text = Label ("CrystalText");
		}
		if (level == 1) {
			UpdateVolume volume = Add<UpdateVolume> ("Volume");
			volume.volume = Label ("VolumeText");
			volume.slider = volume.gameObject.AddComponent<Slider> ();
			Add<RecordTimer> ("RecordTimer").text = Label ("RecordTimerText");
			Add<Date> ("Date").text = Label ("DateText");
		}
		if (level == 7) {
			Add<HpLevel> ("HpLevel").text = Label ("HpLevelText");
			Add<AtkLevel> ("AtkLevel").text = Label ("AtkLevelText");
		}
		if (level == 5 || level == 6 || level == 8) {
			Stage (level, ui);
		}
	}

	static void Stage (int level, UIManager ui)
	{
		ui.defend = Defender ();
		ui.spearman = Spearman ();

		GameController gc = Add<GameController> ("GameController", "GameController");
		gc.enemy = Enemy ();
		gc.general = General ();
		if (level == 8) {
			gc.enemygeneral = Boss ();
		}
		gc.spawnValues = new Vector3 (1.5f, 0, 0);
		gc.enemyCount = 5;
		gc.spawnWait = 1.5f;
		gc.startWait = 3;
		gc.waveWait = 4;
		// The three general spawn points sit at x -1, one on each lane, and seg sits at x 0.9 on
		// the top lane, near the left and right edges of the view.
		gc.sg1 = new Vector3 (-1, lanes [0], 0);
		gc.sg2 = new Vector3 (-1, lanes [1], 0);
		gc.sg3 = new Vector3 (-1, lanes [2], 0);
		gc.seg = new Vector3 (0.9f, lanes [0], 0);
		// Spots a to o: five columns of the three lanes.
		for (int i = 0; i < 15; i++) {
			var spot = new GameObject ("BuildPlace");
			// Spot i goes in column i / 3 and lane i % 3. For i = 7, the column is 2, so x = -0.7
			// + 0.4 = -0.3, and the lane is the middle one at y -0.3. The columns run from x -0.7
			// to 0.1.
			spot.transform.position = new Vector3 (-0.7f + 0.2f * (i / 3), lanes [i % 3], 0);
			// This is a 3D Collider, so only Physics.Raycast can hit the spots, and they stay out
			// of the 2D pairs. Its width of 0.18 is less than the 0.2 column step, so neighbouring
			// spots do not overlap.
			spot.AddComponent<Collider> ().size = new Vector3 (0.18f, 0.3f, 1);
			// Spot i goes into the field named by letter i. So a, b and c are the first column's
			// top, middle and bottom spots, and e is the second column's middle spot, as Program
			// uses them.
			typeof(GameController).GetField (((char)('a' + i)).ToString ()).SetValue (gc, spot);
		}

		Border border = Add<Border> ("Border");
		border.transform.position = new Vector3 (-1.25f, -0.3f, 0);
		// This box spans y -1.3 to 0.7. It has no body of its own, so it only meets objects that
		// carry a Rigidbody2D, such as enemies.
		Collider2D line = border.gameObject.AddComponent<Collider2D> ();
		line.size = new Vector2 (0.1f, 2);
		line.isTrigger = true;

		GameObject coin = Prefab ("Coin", "Untagged", 0.15f, true);
		coin.AddComponent<ResourceCoinMovement> ();
		coin.AddComponent<ResourceCollector> ();
		SpawnResource coins = Add<SpawnResource> ("SpawnResource");
		coins.transform.position = new Vector3 (1.2f, -0.95f, 0);
		coins.prefab = coin;

		Add<Score> ("Score").text = Label ("ScoreText");
		Add<Lives> ("Lives").text = Label ("LivesText");
		Add<Timer> ("Timer").text = Label ("TimerText");
		Add<Resource> ("Resource").resource = Label ("ResourceText");
		Add<MusicManager> ("MusicManager").newbgm = new AudioClip { name = "stage music" };
	}

	static GameObject Enemy ()
	{
		GameObject enemy = Prefab ("Enemy", "Enemy", 0.2f, false);
		// Units built by Prefab get an Animator and no body. The enemy needs this Rigidbody2D to
		// move by its velocity and to meet the Border.
		enemy.AddComponent<Rigidbody2D> ();
		enemy.AddComponent<EnemyAi> ();
		Slider bar = Bar (enemy, 3);
		Health health = enemy.AddComponent<Health> ();
		health.cur = 3;
		health.unithpslider = bar;
		health.scoreValue = 10;
		health.resourceValue = 25;
		EnemyHit hit = enemy.AddComponent<EnemyHit> ();
		hit.enemyhp = 3;
		hit.enemyhpslider = bar;
		hit.scoreValue = 10;
		hit.resourceValue = 25;
		return enemy;
	}

	static GameObject General ()
	{
		GameObject general = Prefab ("General", "General", 0.2f, false);
		general.AddComponent<MeleeUnitAi> ();
		Health health = general.AddComponent<Health> ();
		health.cur = 10;
		health.unithpslider = Bar (general, 10);
		return general;
	}

	static GameObject Defender ()
	{
		GameObject defender = Prefab ("Defender", "UnitDef", 0.2f, false);
		defender.AddComponent<MeleeUnitAi> ();
		DefendHealth health = defender.AddComponent<DefendHealth> ();
		health.cur = 10;
		health.defendhpslider = Bar (defender, 10);
		return defender;
	}

	static GameObject Spearman ()
	{
		GameObject spearman = Prefab ("Spearman", "Unit", 0.2f, false);
		Health health = spearman.AddComponent<Health> ();
		health.cur = 5;
		health.unithpslider = Bar (spearman, 5);
		Firing firing = spearman.AddComponent<Firing> ();
		firing.prefab = Prefab ("Bullet", "Bullet", 0.05f, true);
		firing.prefab.AddComponent<Bullet> ().damagepower = 1;
		firing.bulletSpawn = spearman.transform;
		firing.interval = 1;
		return spearman;
	}

	static GameObject Boss ()
	{
		GameObject boss = Prefab ("EnemyGeneral", "Boss", 0.3f, false);
		EnemyHit hit = boss.AddComponent<EnemyHit> ();
		hit.enemyhp = 10;
		hit.enemyhpslider = Bar (boss, 10);
		hit.scoreValue = 100;
		FiringBoss firing = boss.AddComponent<FiringBoss> ();
		firing.prefab = Prefab ("BossBullet", "BossBullet", 0.05f, true);
		firing.prefab.AddComponent<BossBullet> ().damagepower = 2;
		firing.bossbulletSpawn = boss.transform;
		firing.interval = 2;
		return boss;
	}

	/// <summary>
	/// An inactive prefab with a square box: a trigger moves on a body of its own, a unit is animated.
	/// </summary>
	static GameObject Prefab (string name, string tag, float size, bool trigger)
	{
		var go = new GameObject (name);
		go.tag = tag;
		// While inactive, the prefab runs no scripts and is left out of collider and Find lookups.
		// Instantiate makes the active copies.
		go.SetActive (false);
		Collider2D box = go.AddComponent<Collider2D> ();
		box.size = new Vector2 (size, size);
		box.isTrigger = trigger;
		if (trigger) {
			go.AddComponent<Rigidbody2D> ();
		} else {
			go.AddComponent<Animator> ();
		}
		return go;
	}

	/// <summary>
	/// A full hp bar that follows its unit.
	/// </summary>
	static Slider Bar (GameObject unit, int hp)
	{
		var bar = new GameObject (unit.name + " HP");
		// Because the bar is parented to its unit, Instantiate copies it along with the unit,
		// points its target and the unit's hp slider field at the copies, and destroys it with the
		// unit.
		bar.transform.parent = unit.transform;
		bar.AddComponent<HealtBarFollow> ().target = unit;
		Slider slider = bar.AddComponent<Slider> ();
		slider.maxValue = hp;
		slider.value = hp;
		return slider;
	}

	static T Add<T> (string name, string tag = "Untagged") where T : Component
	{
		var go = new GameObject (name);
		go.tag = tag;
		return go.AddComponent<T> ();
	}

	static Text Label (string name)
	{
		return Add<Text> (name);
	}

	public static UIManager UI ()
	{
		return GameObject.Find ("UIManager").GetComponent<UIManager> ();
	}

	/// <summary>
	/// The text that a label script shows.
	/// </summary>
	public static string Shown (string label)
	{
		return GameObject.Find (label + "Text").GetComponent<Text> ().text;
	}

	/// <summary>
	/// Clicks where a world point shows on the screen.
	/// </summary>
	public static void Click (Vector3 world, float seconds)
	{
		// World point (-0.7, 0.05), which is spot a, maps to screen point (190, 315): x = (-0.7 /
		// 1.333 + 1) * 400 and y = (0.05 + 1) * 300.
		Vector3 v = Camera.main.WorldToScreenPoint (world);
		Player.Click (v.x, v.y, seconds);
	}
}
