/*
 * Drives the menu levels through UIManager handlers and checks the level left loaded, the
 * canvases, button states, audio and static progress. Handlers go through Press, so a frame
 * follows each call, and queued level loads and per-frame button refreshes only show after that
 * frame. Progress lives in static fields, so tests set those fields directly instead of playing
 * stages.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The jobs of the menus: screens, exit, links, sound, medals, reset, epilogue, stage select,
/// upgrades and music.
/// </summary>
public class MenuTests : Game
{
	/// <summary>
	/// Each entry is a UIManager handler name and the level it must leave loaded. Entries run in
	/// order, each from whatever level the previous press left loaded. Comparing the rebuilt string
	/// to the entry makes a failure name its button.
	/// </summary>
	[Fact]
	public void EveryNavigationButtonLoadsItsLevel ()
	{
		string[] buttons = {
			"PlayButton 9", "HelpButton 18", "BackHelpButton 18", "BackHelpUnitsButton 19",
			"BackHelpUnitsDetailsButton 20", "BackHelpEnemiesButton 22", "UnitsButton 19", "UnitsDetailsButton 20",
			"UnitsDetailsUpgradeButton 21", "EnemiesButton 22", "EnemiesDetailsButton 23", "GameplayButton 2",
			"Story1Button 10", "Story2Button 11", "Story2PrevButton 9", "Story3Button 12", "Story3PrevButton 10",
			"Story4Button 13", "Story4PrevButton 11", "Story5Button 14", "Story5PrevButton 12", "Story6Button 3",
			"Story6PrevButton 13", "StorySkipButton 3", "StoryEnd 15", "StoryEnd1Button 16", "StoryEnd2Button 17",
			"StoryEnd2PrevButton 15", "StoryEnd3Button 0", "StoryEnd3PrevButton 16", "StoryEndSkipButton 0",
			"StageSelectButton 3", "UpgradesButton 7", "OptionButton 1", "CreditButton 4", "BackOptionButton 1",
			"BackStageSelectButton 3"
		};
		Load (0);
		foreach (string button in buttons) {
			string[] parts = button.Split (' ');
			Press (ui => typeof(UIManager).GetMethod (parts [0]).Invoke (ui, null));
			Assert.Equal (parts [0] + " " + Application.loadedLevel, button);
		}
	}

	/// <summary>
	/// The crystal count is 7 only while ExitButton runs. Finding 7 again after zeroing it,
	/// resetting the player and reloading level 0 shows that quitting saved progress and the main
	/// menu read it back.
	/// </summary>
	[Fact]
	public void ExitDialogOpensAndClosesAndExitSavesOnQuit ()
	{
		Load (0);
		UIManager ui = Levels.UI ();
		Assert.False (ui.dialogexit.enabled);
		Press (u => u.ExitDialogButton ());
		Assert.True (ui.dialogexit.enabled && !ui.mainmenubuttons.enabled);
		Press (u => u.CloseExitDialogButton ());
		Assert.True (!ui.dialogexit.enabled && ui.mainmenubuttons.enabled);
		MainMenu.crystal = 7;
		Press (u => u.ExitButton ());
		Assert.True (Player.quit);
		MainMenu.crystal = 0;
		Player.Reset ();
		Load (0);
		Assert.Equal (7, MainMenu.crystal);
	}

	[Fact]
	public void LinkButtonsOpenTheirAddresses ()
	{
		// The player writes OpenURL calls to the console, so output is captured here and the
		// console is restored before the asserts.
		var output = new StringWriter ();
		TextWriter console = System.Console.Out;
		System.Console.SetOut (output);
		Load (0);
		Press (ui => ui.PELVAVANButton ());
		Press (ui => ui.FBButton ());
		System.Console.SetOut (console);
		Assert.Contains ("OpenURL: http://studio.example", output.ToString ());
		Assert.Contains ("OpenURL: https://www.facebook.com/pages/Example-Studio/0000000000", output.ToString ());
	}

	[Fact]
	public void MuteVolumeAndButtonSounds ()
	{
		Load (1);
		Press (ui => ui.MuteButton ());
		Assert.True (AudioListener.pause);
		Press (ui => ui.MuteButton ());
		Assert.False (AudioListener.pause);
		UpdateVolume volume = GameObject.Find ("Volume").GetComponent<UpdateVolume> ();
		// The slider clamps to 0..maxValue, so 0.25 reaches AudioListener.volume and the label
		// unchanged.
		volume.slider.value = 0.25f;
		volume.updateVolume ();
		Assert.Equal (0.25f, AudioListener.volume);
		Assert.Equal ("0.25", volume.volume.text);

		Stage (ui => ui.Stage1Button ());
		UIManager manager = Levels.UI ();
		// Every public instance method declared on UIManager must play buttonsound exactly once
		// and nothing else. A new public method there that plays no sound, or plays another clip,
		// fails this loop.
		foreach (MethodInfo button in typeof(UIManager).GetMethods (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			manager.audio.played.Clear ();
			button.Invoke (manager, null);
			Assert.Equal (new[] { manager.buttonsound }, manager.audio.played);
		}
	}

	[Fact]
	public void MedalButtonTurnsOnOnceEarnedAndItsPopupOpensAndCloses ()
	{
		Load (0);
		UIManager ui = Levels.UI ();
		Assert.False (ui.goldcanvas.enabled || ui.bronzeac.interactable);
		// Medal buttons follow the static flags after a frame. The popups open when their handlers
		// are called directly, earned or not, and each popup hides its screen's button group while
		// open.
		GameController.bronzeacinfo = true;
		Player.Frame (frame);
		Assert.True (ui.bronzeac.interactable);
		Assert.False (ui.silverac.interactable || ui.goldac.interactable);
		Press (u => u.GoldButton ());
		Assert.True (ui.goldcanvas.enabled && !ui.mainmenubuttons.enabled);
		Press (u => u.CloseGoldButton ());
		Assert.True (!ui.goldcanvas.enabled && ui.mainmenubuttons.enabled);

		Load (1);
		ui = Levels.UI ();
		Press (u => u.SilverButton ());
		Assert.True (ui.silvercanvas.enabled && !ui.optionsbuttons.enabled);
		Press (u => u.CloseSilverButton ());
		Assert.True (!ui.silvercanvas.enabled && ui.optionsbuttons.enabled);
	}

	[Fact]
	public void ResetClearsProgressAndKeepsItCleared ()
	{
		EnemyHit.bulletpower = 1;
		DefendHealth.hppower = 4;
		GameController.clearinfo1 = GameController.clearinfo2 = GameController.clearinfo3 = true;
		GameController.bronzeacinfo = GameController.silveracinfo = GameController.goldacinfo = true;
		MainMenu.crystal = 5;
		GameController.roundedtimerrecord = 90;
		GameController.recorddate = "01/02/2026";
		// Leaving level 0 for level 1 saves this progress. The zeros checked after the reset's own
		// reload of level 1 therefore show that the saved values were not read back.
		Load (0);
		Load (1);
		UIManager ui = Levels.UI ();
		Press (u => u.ResetDialogButton ());
		Assert.True (ui.dialogreset.enabled && !ui.optionsbuttons.enabled);
		Press (u => u.CloseResetDialogButton ());
		Assert.True (!ui.dialogreset.enabled && ui.optionsbuttons.enabled);
		Press (u => u.ResetDialogButton ());
		Press (u => u.ResetProgressButton ());
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (0, EnemyHit.bulletpower + DefendHealth.hppower + MainMenu.crystal + GameController.roundedtimerrecord);
		Assert.False (GameController.clearinfo1 || GameController.clearinfo2 || GameController.clearinfo3);
		Assert.False (GameController.bronzeacinfo || GameController.silveracinfo || GameController.goldacinfo);
		Assert.Equal ("-", GameController.recorddate);
		Assert.False (Levels.UI ().buttonviewepilogue.interactable);
		Assert.Equal ("00:00", Levels.Shown ("RecordTimer"));
	}

	[Fact]
	public void EpilogueStaysLockedUntilTheBossStageIsCleared ()
	{
		Load (1);
		Assert.False (Levels.UI ().buttonviewepilogue.interactable);
		GameController.clearinfo3 = true;
		Player.Frame (frame);
		Assert.True (Levels.UI ().buttonviewepilogue.interactable);
		Press (ui => ui.ViewEpilogueButton ());
		Assert.Equal (15, Application.loadedLevel);
	}

	[Fact]
	public void StageButtonsStartTheirStageAndBossUnlocksAfterBothStages ()
	{
		Load (0);
		Press (ui => ui.StageSelectButton ());
		GameController.clearinfo1 = true;
		Player.Frame (frame);
		// The boss button needs both stage flags: it turns on only once clearinfo2 joins
		// clearinfo1.
		Assert.False (Levels.UI ().boss.interactable);
		GameController.clearinfo2 = true;
		Player.Frame (frame);
		Assert.True (Levels.UI ().boss.interactable);

		var stages = new (System.Action<UIManager> button, int level, int generals, int bosses) [] {
			(ui => ui.Stage1Button (), 5, 3, 0), (ui => ui.Stage2Button (), 6, 3, 0), (ui => ui.BossButton (), 8, 2, 1)
		};
		foreach (var stage in stages) {
			// Time scale and resource are spoiled first, so the assert proves that the button
			// itself sets them and both counts before any frame runs. The level only changes on
			// the next frame, and BackStageSelectButton returns to stage select for the next row.
			Time.timeScale = 0;
			ResourceCollector.resource = 7;
			stage.button (Levels.UI ());
			Assert.Equal ((1f, 500, stage.generals, stage.bosses), (Time.timeScale, ResourceCollector.resource, GameController.generalCount, GameController.enemygeneralCount));
			Player.Frame (frame);
			Assert.Equal (stage.level, Application.loadedLevel);
			Press (ui => ui.BackStageSelectButton ());
		}
	}

	[Fact]
	public void UpgradesSpendCrystalsAndShowTheirLevels ()
	{
		Load (7);
		MainMenu.crystal = 5;
		// Across the three upgrade tests, defend costs 2 crystals for 2 hppower and attack costs 3
		// crystals for 1 bulletpower. Here 5 crystals buy one of each, and HpLevel shows 1 for an
		// hppower of 2.
		Press (ui => ui.UpgradeDefend ());
		Press (ui => ui.UpgradeAttack ());
		Assert.Equal ((2, 1, 0), (DefendHealth.hppower, EnemyHit.bulletpower, MainMenu.crystal));
		Assert.Equal (("1", "1", "0"), (Levels.Shown ("HpLevel"), Levels.Shown ("AtkLevel"), Levels.Shown ("Crystal")));
	}

	[Fact]
	public void UpgradesStopAtTheirCaps ()
	{
		Load (7);
		MainMenu.crystal = 20;
		// Defend caps at hppower 6 and attack at bulletpower 1. Three defends and one attack spend
		// 9 of the 20 crystals, leaving 11, and the later presses buy nothing.
		for (int i = 0; i < 4; i++) {
			Press (ui => ui.UpgradeDefend ());
			Press (ui => ui.UpgradeAttack ());
		}
		Assert.Equal ((6, 1, 11), (DefendHealth.hppower, EnemyHit.bulletpower, MainMenu.crystal));
	}

	[Fact]
	public void TooFewCrystalsBuyNothing ()
	{
		Load (7);
		MainMenu.crystal = 1;
		// One crystal is short of defend's cost of 2, and two are short of attack's cost of 3, so
		// nothing changes.
		Press (ui => ui.UpgradeDefend ());
		MainMenu.crystal = 2;
		Press (ui => ui.UpgradeAttack ());
		Assert.Equal ((0, 0, 2), (DefendHealth.hppower, EnemyHit.bulletpower, MainMenu.crystal));
	}

	[Fact]
	public void FirstMusicObjectLivesOnAndEachStagePlaysItsClip ()
	{
		Load (0);
		GameObject bgm = GameObject.Find ("BGM");
		Load (1);
		Load (0);
		// After returning to level 0, this frame runs and Find still returns the first BGM object.
		// Deactivating it then finds none, so no second active copy remains. Stage 1's
		// MusicManager then sets its clip on that object and plays it.
		Player.Frame (frame);
		Assert.Same (bgm, GameObject.Find ("BGM"));
		bgm.SetActive (false);
		Assert.Null (GameObject.Find ("BGM"));
		bgm.SetActive (true);
		Press (ui => ui.Stage1Button ());
		AudioClip clip = GameObject.Find ("MusicManager").GetComponent<MusicManager> ().newbgm;
		Assert.Same (clip, bgm.audio.clip);
		Assert.Equal (clip, bgm.audio.played.Last ());
	}
}
