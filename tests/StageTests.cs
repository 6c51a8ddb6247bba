/*
 * Plays stages in game time and checks the rules kept in the controllers' static fields: waves,
 * win and loss, medals, records, building costs, combat, the border, coins, pause and restart, and
 * labels. Most tests enter a stage through the menus, then set statics such as lives, generalCount
 * or score and either call addScore or run frames to reach the rule. The last two tests build a
 * GameController2 by hand from bare objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs of the stages: winning and losing, building, combat, border, coins, the boss stage,
/// pause and restart, labels, and the simple stage controller.
/// </summary>
public class StageTests : Game
{
	static readonly float[] lanes = Levels.lanes;

	[Fact]
	public void StageOneSpawnsWavesAndAWinGivesACrystalTheClearAndTheBronzeMedal ()
	{
		Stage (ui => ui.Stage1Button ());
		Assert.Equal (new[] { "General", "General", "General" }, lanes.Select (y => FirstInLane (y)?.tag));
		Frames (3.1f);
		GameObject enemy = GameObject.Find ("Enemy(Clone)");
		Assert.Contains (enemy.transform.position.y, lanes);
		// Three damage is enough to kill the enemy. The kill's 10 points lift the score from 90 to
		// 100, stage 1's winning score, which sets the clear, one crystal and time scale 0, plus
		// bronze since no life was lost. The timer label captured then must not move over the next
		// 2 seconds.
		GameController.score = 90;
		enemy.GetComponent<Health> ().doDamage (3);
		Player.Frame (frame);
		string clock = Levels.Shown ("Timer");
		Frames (2);
		Assert.True (GameController.gameOver && GameController.clearinfo1 && GameController.bronzeacinfo);
		Assert.Equal ((1, 0f), (MainMenu.crystal, Time.timeScale));
		Assert.True (Levels.UI ().dialogover.enabled);
		Assert.Equal (clock, Levels.Shown ("Timer"));
	}

	/// <summary>
	/// Stage 1 (level 5) wins at 100 points and stage 2 (level 6) at 200. A lost life withholds the
	/// medal. No generals or no lives ends the stage unwon, even at the winning score.
	/// </summary>
	[Theory]
	[InlineData (5, 99, 5, 3, false, false, false)]
	[InlineData (5, 100, 4, 3, true, true, false)]
	[InlineData (6, 150, 5, 3, false, false, false)]
	[InlineData (6, 200, 5, 1, true, true, true)]
	[InlineData (6, 200, 4, 3, true, true, false)]
	[InlineData (5, 100, 5, 0, true, false, false)]
	[InlineData (6, 200, 0, 3, true, false, false)]
	public void StageWinAndLossRules (int level, int score, int lives, int generals, bool over, bool won, bool medal)
	{
		GameController gc = Stage (ui => Application.LoadLevel (level));
		GameController.lives = lives;
		GameController.generalCount = generals;
		gc.addScore (score);
		Assert.Equal (over, GameController.gameOver);
		Assert.Equal (won ? 1 : 0, MainMenu.crystal);
		Assert.Equal (won, level == 5 ? GameController.clearinfo1 : GameController.clearinfo2);
		Assert.Equal (medal, level == 5 ? GameController.bronzeacinfo : GameController.silveracinfo);
	}

	[Fact]
	public void BuildingBuysAUnitThatFollowsTheMouseUntilPlacedOnASpot ()
	{
		GameController gc = Stage (ui => ui.Stage1Button ());
		UIManager manager = Levels.UI ();
		Press (ui => ui.BuildSpearman ());
		// A spearman costs 150, so 500 drops to 350 and 149 later buys none. A defender costs 50,
		// taking 149 down to 99.
		Assert.Equal (350, ResourceCollector.resource);
		Player.MoveMouse (100, 200);
		Player.Frame (frame);
		GameObject unit = GameObject.Find ("Spearman(Clone)");
		// While the unit is being placed, its x follows the mouse's world point, the build
		// indicator is on and both build buttons are off.
		Assert.Equal (Camera.main.ScreenToWorldPoint (new Vector3 (100, 200, 0)).x, unit.transform.position.x);
		Assert.True (manager.buildindicator.enabled && !manager.builddefendbutton.interactable && !manager.buildspearmanbutton.interactable);
		// Clicking the build spot moves the unit onto it, hides the spot and restores the build
		// controls.
		Levels.Click (gc.d.transform.position, frame);
		Assert.Equal (gc.d.transform.position, unit.transform.position);
		Assert.False (gc.d.activeInHierarchy);
		Assert.True (!manager.buildindicator.enabled && manager.builddefendbutton.interactable && manager.buildspearmanbutton.interactable);

		ResourceCollector.resource = 149;
		Press (ui => ui.BuildSpearman ());
		Assert.False (manager.buildindicator.enabled);
		Press (ui => ui.BuildDefend ());
		Assert.Equal (99, ResourceCollector.resource);
		// Fifteen seconds later, the spot taken by the spearman is active again.
		Frames (15);
		Assert.True (gc.d.activeInHierarchy);
	}

	[Fact]
	public void SpearmanShootsTheFirstEnemyInItsRowAndTheKillPays ()
	{
		GameController gc = Stage (ui => ui.Stage1Button ());
		EnemyHit.bulletpower = 1;
		Press (ui => ui.BuildSpearman ());
		Levels.Click (gc.d.transform.position, frame);
		Frames (1);
		Assert.Null (GameObject.Find ("Bullet(Clone)"));
		// Resource is sampled after the spearman is placed, so only the kill's 25 is counted.
		int resource = ResourceCollector.resource;
		EnemyHit enemy = Spawn (gc.enemy, 0.5f, lanes [0]).GetComponent<EnemyHit> ();
		// With bulletpower 1, one bullet takes the enemy from 3 hp to 1, and its bar shows 1.
		Until (() => enemy.enemyhp < 3);
		Assert.Equal ((1, 1f), (enemy.enemyhp, enemy.enemyhpslider.value));
		Until (() => enemy == null);
		Assert.Equal ((10, resource + 25), (GameController.score, ResourceCollector.resource));
	}

	[Fact]
	public void MeleeBlowsComeOnceASecondAndTheHpUpgradeLengthensDefenders ()
	{
		GameController gc = Stage (ui => ui.Stage1Button ());
		Health general = FirstInLane (lanes [1]).GetComponent<Health> ();
		GameObject enemy = Spawn (gc.enemy, -0.95f, lanes [1]);
		Frames (1.5f);
		Assert.Equal ((9, 2), (general.cur, enemy.GetComponent<Health> ().cur));
		Assert.Equal (0, enemy.GetComponent<Rigidbody2D> ().velocity.x);
		Assert.True (enemy.GetComponent<Animator> ().GetBool ("IsAttacking"));
		// Blows land about once a second: two more seconds take the General from 9 to 7 and finish
		// the enemy from 2.
		Frames (2);
		Assert.True (enemy == null);
		Assert.Equal ((7, 10), (general.cur, GameController.score));

		// hppower adds to a new defender's hp and to its bar's maximum; with hppower 4, both are
		// 14.
		DefendHealth.hppower = 4;
		Press (ui => ui.BuildDefend ());
		DefendHealth defender = GameObject.Find ("Defender(Clone)").GetComponent<DefendHealth> ();
		Assert.Equal ((14, 14f), (defender.cur, defender.defendhpslider.maxValue));
	}

	[Fact]
	public void EnemyAtTheBorderCostsALifeAndTheLastLifeLosesTheStage ()
	{
		GameController gc = Stage (ui => ui.Stage1Button ());
		// x -1.25 lies past the border, left of where FirstInLane starts. Within a frame the enemy
		// is removed and lives drop from 5 to 4.
		GameObject enemy = Spawn (gc.enemy, -1.25f, lanes [1]);
		Player.Frame (frame);
		Assert.Equal (4, GameController.lives);
		Assert.True (enemy == null);
		// At one life, a border hit ends the stage as a loss, with no clear and no crystal.
		GameController.lives = 1;
		Spawn (gc.enemy, -1.25f, lanes [1]);
		Player.Frame (frame);
		Assert.True (GameController.gameOver);
		Assert.False (GameController.clearinfo1);
		Assert.Equal (0, MainMenu.crystal);
	}

	[Fact]
	public void CoinsComeEveryTenSecondsAndAClickGivesTwentyUnlessPaused ()
	{
		Stage (ui => ui.Stage1Button ());
		// The first coin appears between 9.5 and 10.1 seconds in, then rises each frame.
		Frames (9.5f);
		Assert.Null (GameObject.Find ("Coin(Clone)"));
		Frames (0.6f);
		GameObject coin = GameObject.Find ("Coin(Clone)");
		float y = coin.transform.position.y;
		Player.Frame (frame);
		Assert.True (coin.transform.position.y > y);
		int resource = ResourceCollector.resource;
		// A click while paused leaves the coin. After the pause menu closes, the same click takes
		// the coin for 20 resource.
		Press (ui => ui.PauseButton ());
		Levels.Click (coin.transform.position, frame);
		Assert.True (coin != null);
		Press (ui => ui.ClosePauseMenu ());
		Levels.Click (coin.transform.position, frame);
		Assert.True (coin == null);
		Assert.Equal (resource + 20, ResourceCollector.resource);
	}

	[Fact]
	public void BossFiresAtItsRowAndKillingItClearsTheBossStage ()
	{
		GameController.clearinfo1 = GameController.clearinfo2 = true;
		Stage (ui => ui.BossButton ());
		Assert.Equal (new[] { "General", null, "General" }, lanes.Select (y => FirstInLane (y)?.tag));
		Health general = FirstInLane (lanes [0]).GetComponent<Health> ();
		// By 4.5 seconds the boss's fire has hit the lane 0 General, leaving it at 8. Dropping it
		// to 2 lets the fire kill it, which leaves one General while the boss lives, so proceeding
		// stays locked.
		Frames (4.5f);
		Assert.Equal (8, general.cur);
		general.cur = 2;
		Until (() => general == null);
		Assert.Equal (1, GameController.generalCount);
		Assert.False (Levels.UI ().proceedtostoryend.interactable);
		GameObject boss = GameObject.Find ("EnemyGeneral(Clone)");
		// The boss, at 1 hp, is killed by a copy of the spearman's bullet prefab placed on it.
		// Within that frame the boss clear, the gold medal, one crystal, a record in whole seconds
		// and today's date in dd/MM/yyyy are all set. The dialog only shows a frame later.
		boss.GetComponent<EnemyHit> ().enemyhp = 1;
		Spawn (Levels.UI ().spearman.GetComponent<Firing> ().prefab, boss.transform.position.x, boss.transform.position.y);
		Player.Frame (frame);
		Assert.True (GameController.clearinfo3 && GameController.reallyclearboss && GameController.goldacinfo);
		Assert.Equal ((1, 0, 6), (MainMenu.crystal, GameController.enemygeneralCount, GameController.roundedtimerrecord));
		Assert.Equal (System.DateTime.Now.ToString ("dd/MM/yyyy"), GameController.recorddate);
		Player.Frame (frame);
		Assert.True (Levels.UI ().dialogbossover.enabled && Levels.UI ().proceedtostoryend.interactable);
	}

	/// <summary>
	/// A record is replaced only by a win when it is 0 or slower: 0 and 9 become 3, 2 stays, and a
	/// lost boss fight keeps 9. Gold needs all 5 lives, and the date changes only along with the
	/// record.
	/// </summary>
	[Theory]
	[InlineData (5, 2, 0, 0, true, 3)]
	[InlineData (4, 2, 0, 2, false, 2)]
	[InlineData (4, 2, 0, 9, false, 3)]
	[InlineData (5, 0, 1, 9, false, 9)]
	public void BossStageRulesKeepOnlyAFasterRecord (int lives, int generals, int bosses, int record, bool gold, int expectedRecord)
	{
		GameController gc = Stage (ui => ui.BossButton ());
		Frames (2.5f);
		GameController.lives = lives;
		GameController.generalCount = generals;
		GameController.enemygeneralCount = bosses;
		GameController.roundedtimerrecord = record;
		GameController.recorddate = "01/01/2020";
		// addScore (0) applies the end rules with no points. With no boss left the stage is won,
		// so here the win depends on the boss count alone.
		gc.addScore (0);
		Player.Frame (frame);
		bool won = bosses == 0;
		Assert.Equal ((won ? 1 : 0, won, gold, expectedRecord), (MainMenu.crystal, GameController.clearinfo3, GameController.goldacinfo, GameController.roundedtimerrecord));
		Assert.Equal (expectedRecord != record ? System.DateTime.Now.ToString ("dd/MM/yyyy") : "01/01/2020", GameController.recorddate);
		Assert.True (Levels.UI ().dialogbossover.enabled);
		Assert.Equal (won, Levels.UI ().proceedtostoryend.interactable);
	}

	[Fact]
	public void PauseFreezesTimeRestartReloadsAndBackToMenuClearsTheMatch ()
	{
		GameController gc = Stage (ui => ui.Stage1Button ());
		UIManager manager = Levels.UI ();
		Press (ui => ui.PauseButton ());
		// A second PauseButton keeps the game paused rather than toggling it, and game time stands
		// still while paused.
		Press (ui => ui.PauseButton ());
		Assert.True (manager.dialogpause.enabled && GameController.paused && Time.timeScale == 0);
		float time = Time.time;
		Frames (1);
		Assert.Equal (time, Time.time);
		Press (ui => ui.ClosePauseMenu ());
		Assert.True (!manager.dialogpause.enabled && !GameController.paused && Time.timeScale == 1);

		ResourceCollector.resource = 10;
		GameController.generalCount = 1;
		gc.GameOver ();
		Press (ui => ui.PauseButton ());
		Press (ui => ui.ClosePauseMenu ());
		Assert.Equal (0, Time.timeScale);
		Press (ui => ui.RestartButton ());
		Assert.Equal ((5, 500, 3, false, 1f), (Application.loadedLevel, ResourceCollector.resource, GameController.generalCount, GameController.gameOver, Time.timeScale));
		Assert.NotSame (gc, Controller ());

		// BackMenuButton is called without a frame. The match statics clear at once, while the
		// level change waits for the frame.
		Levels.UI ().BackMenuButton ();
		Assert.Equal ((0, 0, false), (ResourceCollector.resource, GameController.generalCount, GameController.paused));
		Player.Frame (frame);
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void LabelsShowTheMatchTheRecordAndBarsFollowTheirUnits ()
	{
		Stage (ui => ui.Stage1Button ());
		// A score of 157 shows as 15, so the label drops the last digit. The timer shows elapsed
		// game time as mm:ss.
		GameController.score = 157;
		Frames (1.5f);
		Assert.Equal (("15", "5", "00:02", "500"), (Levels.Shown ("Score"), Levels.Shown ("Lives"), Levels.Shown ("Timer"), Levels.Shown ("Resource")));
		Health general = FirstInLane (lanes [2]).GetComponent<Health> ();
		Assert.Equal (general.transform.position, Camera.main.ScreenToWorldPoint (general.unithpslider.transform.position));

		// A record of 125 seconds shows as 02:05 on level 1, next to the record date.
		GameController.roundedtimerrecord = 125;
		GameController.recorddate = "03/04/2026";
		Load (1);
		Player.Frame (frame);
		Assert.Equal (("02:05", "03/04/2026"), (Levels.Shown ("RecordTimer"), Levels.Shown ("Date")));
	}

	/// <summary>
	/// Builds a GameController2 from bare objects. It has inactive Enemy and General templates,
	/// with a 0.2 by 0.2 collider on the General that FirstInLane can hit. Spawn points sit at x -1
	/// in each lane, each wave has two enemies, and every wait is one second. One frame lets the
	/// controller start.
	/// </summary>
	static GameController2 SimpleController ()
	{
		var enemy = new GameObject ("Enemy");
		enemy.tag = "Enemy";
		enemy.SetActive (false);
		var general = new GameObject ("General");
		general.tag = "General";
		general.AddComponent<Collider2D> ().size = new Vector2 (0.2f, 0.2f);
		general.SetActive (false);
		GameController2 gc = new GameObject ("GameController2").AddComponent<GameController2> ();
		gc.enemy = enemy;
		gc.general = general;
		gc.enemyCount = 2;
		gc.spawnWait = gc.startWait = gc.waveWait = 1;
		gc.sg1 = new Vector3 (-1, lanes [0], 0);
		gc.sg2 = new Vector3 (-1, lanes [1], 0);
		gc.sg3 = new Vector3 (-1, lanes [2], 0);
		Player.Frame (frame);
		return gc;
	}

	[Fact]
	public void SimpleControllerSpawnsWavesPaysEachWaveAndWinsAt200 ()
	{
		GameController2 gc = SimpleController ();
		Assert.Equal (new[] { "General", "General", "General" }, lanes.Select (y => FirstInLane (y)?.tag));
		Frames (3.1f);
		Assert.NotNull (GameObject.Find ("Enemy(Clone)"));
		Assert.Equal (50, ResourceCollector.resource);
		gc.addScore (200);
		Assert.True (GameController2.gameOver);
		Assert.Equal ((1, 0f), (MainMenu.crystal, Time.timeScale));
	}

	[Fact]
	public void SimpleControllerEndsWithNoCrystalWhenNoGeneralIsLeft ()
	{
		GameController2 gc = SimpleController ();
		// With no General left, 200 points still end the game but pay no crystal.
		GameController2.generalCount = 0;
		gc.addScore (200);
		Assert.True (GameController2.gameOver);
		Assert.Equal (0, MainMenu.crystal);
	}
}
