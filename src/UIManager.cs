/*
 * Drives the UI in each scene that holds it. Start hides dialogs and canvases according to
 * Application.loadedLevel, and Update runs unit placement and unlocks buttons from
 * GameController's static flags. Every public method is a button handler that plays buttonsound,
 * and many then load a scene by build index. Stage handlers first reset the static resource,
 * general counts and Time.timeScale, because static fields keep their values across scene loads.
 * Build handlers charge resources and pass the new unit to Update through cur, which follows the
 * mouse until it is dropped on a BuildPlace collider.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
		/// <summary>
		/// Holds the unit being placed. It is set by a successful BuildDefend or BuildSpearman and
		/// stays set until Update drops the unit on a BuildPlace; both build buttons stay disabled
		/// in the meantime.
		/// </summary>
		private GameObject cur;
		public GameObject defend;
		public GameObject spearman;
		public Canvas dialogpause;
		public Canvas dialogover;
		public Canvas dialogbossover;
		public Canvas dialogexit;
		public Canvas mainmenubuttons;
		public Canvas dialogreset;
		public Canvas optionsbuttons;
		public Canvas dialogviewepilogue;
		public Canvas buildindicator;
		public AudioClip buttonsoundstage;
		public AudioClip buttonsound;
		public Button builddefendbutton;
		public Button buildspearmanbutton;
		public Button boss;
		public Button goldac;
		public Button silverac;
		public Button bronzeac;
		public Canvas goldcanvas;
		public Canvas silvercanvas;
		public Canvas bronzecanvas;
		public UnitInside unitInside;

		private GameController gameController;

		public Button proceedtostoryend;
		public Button buttonviewepilogue;

		void Start ()
		{
				// GameController is looked up by tag. If it is missing, a log line is written and
				// Start carries on, since the flags read below are static on GameController.
				GameObject gameControllerObject = GameObject.FindWithTag ("GameController");
				if (gameControllerObject != null) {
						gameController = gameControllerObject.GetComponent<GameController> ();
				}
				if (gameController == null) {
						Debug.Log ("Cannot find 'GameController' script");
				}

				// In scene 0 the achievement canvases start hidden; only GoldButton, SilverButton
				// or BronzeButton opens them.
				if (Application.loadedLevel == 0 && goldcanvas.enabled) {
						goldcanvas.enabled = false;
				}
				if (Application.loadedLevel == 0 && silvercanvas.enabled) {
						silvercanvas.enabled = false;
				}
				if (Application.loadedLevel == 0 && bronzecanvas.enabled) {
						bronzecanvas.enabled = false;
				}

				// Scenes 5, 6 and 8 are the ones Stage1Button, Stage2Button and BossButton load.
				// The placement indicator starts hidden there, and Update shows it only while cur
				// is set.
				if (Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 8) {
						if (buildindicator.enabled) {
								buildindicator.enabled = false;
						}
				}
				// The pause dialog is hidden only when the static paused flag is false, so a scene
				// entered with paused still true keeps the dialog in its scene state.
				if (Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 8 || Application.loadedLevel == 0) {
						if (GameController.paused == false) {
								dialogpause.enabled = false;
						}
				}

				// Both game-over dialogs start hidden unless gameOver is still set. Once gameOver
				// becomes true, Update re-enables the matching one every frame.
				if (Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 8 || Application.loadedLevel == 0) {
						if (GameController.gameOver == false) {
								if (Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 8 || Application.loadedLevel == 0) {
										dialogover.enabled = false;
								}
								dialogbossover.enabled = false;
						}
				}

				if (Application.loadedLevel == 0 && dialogexit.enabled) {
						dialogexit.enabled = false;
				}

				// In scene 1 the reset confirmation starts hidden.
				if (Application.loadedLevel == 1 && dialogreset.enabled) {
						dialogreset.enabled = false;
				}

				// The epilogue button starts locked until clearinfo3 is set; Update unlocks it on
				// the first frame the flag is true.
				if (Application.loadedLevel == 1 && GameController.clearinfo3 == false) {
						buttonviewepilogue.interactable = false;
				}
		}

		void Update ()
		{
				// In placement mode the pending unit follows the cursor in x and y, and assigning
				// a Vector2 sets its z to 0.
				if (cur != null) {
						buildindicator.enabled = true;
						Vector3 worldPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
						cur.transform.position = new Vector2 (worldPos.x, worldPos.y);
						// Disabling both build buttons stops a second purchase from replacing cur
						// while a unit is still unplaced.
						builddefendbutton.interactable = false;
						buildspearmanbutton.interactable = false;

						// GetMouseButton is true on every frame the left button is held, so
						// dragging across a build spot also places the unit. The ray uses 3D
						// physics, so a BuildPlace needs a 3D collider to be hit.
						if (Input.GetMouseButton (0)) {
								Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
								RaycastHit hit;
								if (Physics.Raycast (ray, out hit)) {
										// Only a collider named exactly BuildPlace accepts the
										// unit. The unit snaps there and the spot is deactivated,
										// so no later unit can use it. A click anywhere else
										// leaves placement running, and the cost already paid in
										// BuildDefend or BuildSpearman is kept.
										if (hit.collider.name == "BuildPlace") {
												cur.transform.position = hit.transform.position;
												hit.collider.gameObject.SetActive (false);
												cur = null;
												builddefendbutton.interactable = true;
												buildspearmanbutton.interactable = true;
												buildindicator.enabled = false;
										}
								}
						}				
				}

				// Scene 8 shows the boss game-over dialog and every other scene the normal one.
				// proceedtostoryend becomes clickable only when reallyclearboss is also set.
				if (GameController.gameOver) {
						if (Application.loadedLevel != 8) {
								dialogover.enabled = true;
						} else if (Application.loadedLevel == 8) {
								dialogbossover.enabled = true;
								if (GameController.reallyclearboss) {
										proceedtostoryend.interactable = true;	
								}
						}
				}

				// In scene 3 the boss button unlocks only when both clearinfo1 and clearinfo2 are
				// set. Update only turns these buttons on, never off.
				if (Application.loadedLevel == 3) {
						if (GameController.clearinfo1 && GameController.clearinfo2) {
								boss.interactable = true;
						}			
				}

				if (Application.loadedLevel == 1) {
						if (GameController.clearinfo3) {
								buttonviewepilogue.interactable = true;
						}
				}

				// In scene 0 each achievement button unlocks independently from its own static
				// flag.
				if (Application.loadedLevel == 0) {
						if (GameController.bronzeacinfo) {
								bronzeac.interactable = true;
						}
						if (GameController.silveracinfo) {
								silverac.interactable = true;
						}
						if (GameController.goldacinfo) {
								goldac.interactable = true;
						}
				}
		}

		/// <summary>
		/// Both link handlers open an external page in the system browser through
		/// Application.OpenURL.
		/// </summary>
		public void PELVAVANButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.OpenURL ("http://studio.example");
		}

		public void FBButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.OpenURL ("https://www.facebook.com/pages/Example-Studio/0000000000");
		}

		public void PlayButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (9);
		}

		public void HelpButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (18);
		}

		public void BackHelpButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (18);
		}

		public void BackHelpUnitsButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (19);
		}

		public void BackHelpUnitsDetailsButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (20);
		}

		public void BackHelpEnemiesButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (22);
		}

		public void UnitsButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (19);
		}

		public void UnitsDetailsButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (20);
		}

		public void UnitsDetailsUpgradeButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (21);
		}

		public void EnemiesButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (22);
		}

		public void EnemiesDetailsButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (23);
		}

		public void GameplayButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (2);
		}

		public void ViewEpilogueButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (15);
		}

		/// <summary>
		/// The Story handlers step forward and back through scenes 9 to 14, and scene 3 follows the
		/// last one. The StoryEnd handlers do the same through 15 to 17 and finish at scene 0. The
		/// skip buttons jump straight to those end scenes.
		/// </summary>
		public void Story1Button ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (10);
		}

		public void Story2Button ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (11);
		}

		public void Story2PrevButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (9);
		}

		public void Story3Button ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (12);
		}

		public void Story3PrevButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (10);
		}

		public void Story4Button ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (13);
		}

		public void Story4PrevButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (11);
		}

		public void Story5Button ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (14);
		}

		public void Story5PrevButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (12);
		}

		public void Story6Button ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (3);
		}

		public void Story6PrevButton ()
		{
				Application.LoadLevel (13);
				audio.PlayOneShot (buttonsound);
		}

		public void StorySkipButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (3);
		}

		public void StoryEnd ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (15);
		}

		public void StoryEnd1Button ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (16);
		}

		public void StoryEnd2Button ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (17);
		}

		public void StoryEnd2PrevButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (15);
		}

		public void StoryEnd3Button ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (0);
		}

		public void StoryEnd3PrevButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (16);
		}

		public void StoryEndSkipButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (0);
		}

		public void StageSelectButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (3);
		}

		public void UpgradesButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (7);
		}

		/// <summary>
		/// Each stage start resets shared static state, because static fields keep their values
		/// across LoadLevel. timeScale goes back to 1 in case a pause left it at 0. resource is set
		/// to 0 and then raised by 500, so every attempt starts with exactly 500. The run begins
		/// with three allied generals.
		/// </summary>
		public void Stage1Button ()
		{
				audio.PlayOneShot (buttonsound);
				Time.timeScale = 1;
				ResourceCollector.resource = 0;
				ResourceCollector.resource += 500;
				GameController.generalCount = 3;
				Application.LoadLevel (5);
		}

		public void Stage2Button ()
		{
				audio.PlayOneShot (buttonsound);
				Time.timeScale = 1;
				ResourceCollector.resource = 0;
				ResourceCollector.resource += 500;
				GameController.generalCount = 3;
				Application.LoadLevel (6);
		}

		/// <summary>
		/// The boss stage starts with 2 allied generals and 1 enemy general instead of 3 and 0;
		/// RestartButton repeats this split whenever the current scene is 8.
		/// </summary>
		public void BossButton ()
		{
				audio.PlayOneShot (buttonsound);
				Time.timeScale = 1;
				ResourceCollector.resource = 0;
				ResourceCollector.resource += 500;
				GameController.generalCount = 2;
				GameController.enemygeneralCount = 1;
				Application.LoadLevel (8);
		}

		public void OptionButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (1);
		}

		/// <summary>
		/// The dialog always opens. The paired check keeps paused and timeScale in step, so a
		/// second press changes nothing, and ClosePauseMenu resumes only when both show a pause.
		/// </summary>
		public void PauseButton ()
		{
				audio.PlayOneShot (buttonsound);
				dialogpause.enabled = true;
				if (GameController.paused == false && Time.timeScale == 1) {
						GameController.paused = true;
						Time.timeScale = 0;
				}
		}

		public void ClosePauseMenu ()
		{
				audio.PlayOneShot (buttonsound);
				dialogpause.enabled = false;
				if (GameController.paused == true && Time.timeScale == 0) {
						GameController.paused = false;
						Time.timeScale = 1;
				}
		}

		/// <summary>
		/// Reloads the current scene with the same starting values a stage button sets. paused and
		/// gameOver are cleared first, so the reloaded scene's Start hides the pause and game-over
		/// dialogs.
		/// </summary>
		public void RestartButton ()
		{
				audio.PlayOneShot (buttonsound);
				dialogover.enabled = false;
				GameController.paused = false;
				GameController.gameOver = false;
				if (Application.loadedLevel != 8) {
						GameController.generalCount = 3;
						GameController.enemygeneralCount = 0;
				} else if (Application.loadedLevel == 8) {
						GameController.generalCount = 2;
						GameController.enemygeneralCount = 1;
				}
				ResourceCollector.resource = 0;
				ResourceCollector.resource += 500;
				Time.timeScale = 1;
				Application.LoadLevel (Application.loadedLevel);	
		}

		public void CreditButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (4);
		}

		/// <summary>
		/// Clears the per-run statics before loading scene 0, so a leftover gameOver or paused
		/// value cannot reopen a dialog there.
		/// </summary>
		public void BackMenuButton ()
		{
				audio.PlayOneShot (buttonsound);
				GameController.generalCount = 0;
				GameController.enemygeneralCount = 0;
				GameController.paused = false;
				GameController.gameOver = false;
				ResourceCollector.resource = 0;
				Application.LoadLevel (0);
				if (Application.loadedLevel == 0) {
						mainmenubuttons.enabled = true;
				}
		}

		public void BackOptionButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (1);
		}

		public void BackStageSelectButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.LoadLevel (3);
		}

		/// <summary>
		/// AudioListener.pause pauses the audio system as a whole, so this toggles a game-wide mute
		/// without touching AudioListener.volume, which UpdateVolume sets.
		/// </summary>
		public void MuteButton ()
		{
				audio.PlayOneShot (buttonsound);
				if (AudioListener.pause) {
						AudioListener.pause = false;
				} else {
						AudioListener.pause = true;
				}
		}

		/// <summary>
		/// The exit confirmation takes the place of the main menu buttons. CloseExitDialogButton
		/// swaps them back, and ExitButton quits, which Application.Quit ignores in the editor.
		/// </summary>
		public void ExitDialogButton ()
		{
				audio.PlayOneShot (buttonsound);
				mainmenubuttons.enabled = false;
				dialogexit.enabled = true;
		}

		public void ExitButton ()
		{
				audio.PlayOneShot (buttonsound);
				Application.Quit ();
		}

		public void CloseExitDialogButton ()
		{
				audio.PlayOneShot (buttonsound);
				dialogexit.enabled = false;
				mainmenubuttons.enabled = true;

		}

		/// <summary>
		/// The reset confirmation makes the same swap with the options buttons.
		/// </summary>
		public void ResetDialogButton ()
		{
				audio.PlayOneShot (buttonsound);
				optionsbuttons.enabled = false;
				dialogreset.enabled = true;
		}

		/// <summary>
		/// Zeroes both upgrades and crystals, clears the level, epilogue and achievement flags, and
		/// sets the timer record to 0 and its date to "-". Reloading scene 1 re-runs Start, so
		/// buttons that depend on these flags come back locked.
		/// </summary>
		public void ResetProgressButton ()
		{
				audio.PlayOneShot (buttonsound);

				// reset gameplay progress
				EnemyHit.bulletpower = 0;
				DefendHealth.hppower = 0;
				// reset achievement progress and crystal
				GameController.clearinfo1 = false;
				GameController.clearinfo2 = false;
				GameController.clearinfo3 = false;
				GameController.bronzeacinfo = false;
				GameController.silveracinfo = false;
				GameController.goldacinfo = false;

				buttonviewepilogue.interactable = false;
				MainMenu.crystal = 0;
				GameController.roundedtimerrecord = 0;
				GameController.recorddate = "-";

				dialogreset.enabled = false;
				optionsbuttons.enabled = true;
				Application.LoadLevel (1);
		}

		public void CloseResetDialogButton ()
		{
				audio.PlayOneShot (buttonsound);
				dialogreset.enabled = false;
				optionsbuttons.enabled = true;
		}

		/// <summary>
		/// An achievement popup hides the button canvas of the current scene: mainmenubuttons in
		/// scene 0, optionsbuttons in scene 1. The matching Close handler restores it, and in any
		/// other scene only the popup canvas changes.
		/// </summary>
		public void GoldButton ()
		{
				audio.PlayOneShot (buttonsound);
				if (Application.loadedLevel == 0) {
						mainmenubuttons.enabled = false;
				} else if (Application.loadedLevel == 1) {
						optionsbuttons.enabled = false;
				}
				goldcanvas.enabled = true;
		}

		public void CloseGoldButton ()
		{
				audio.PlayOneShot (buttonsound);
				goldcanvas.enabled = false;
				if (Application.loadedLevel == 0) {
						mainmenubuttons.enabled = true;
				} else if (Application.loadedLevel == 1) {
						optionsbuttons.enabled = true;
				}
		}

		public void SilverButton ()
		{
				audio.PlayOneShot (buttonsound);
				if (Application.loadedLevel == 0) {
						mainmenubuttons.enabled = false;
				} else if (Application.loadedLevel == 1) {
						optionsbuttons.enabled = false;
				}
				silvercanvas.enabled = true;
		}

		public void CloseSilverButton ()
		{
				audio.PlayOneShot (buttonsound);
				silvercanvas.enabled = false;
				if (Application.loadedLevel == 0) {
						mainmenubuttons.enabled = true;
				} else if (Application.loadedLevel == 1) {
						optionsbuttons.enabled = true;
				}
		}

		public void BronzeButton ()
		{
				audio.PlayOneShot (buttonsound);
				if (Application.loadedLevel == 0) {
						mainmenubuttons.enabled = false;
				} else if (Application.loadedLevel == 1) {
						optionsbuttons.enabled = false;
				}
				bronzecanvas.enabled = true;
		}

		public void CloseBronzeButton ()
		{
				audio.PlayOneShot (buttonsound);
				bronzecanvas.enabled = false;
				if (Application.loadedLevel == 0) {
						mainmenubuttons.enabled = true;
				} else if (Application.loadedLevel == 1) {
						optionsbuttons.enabled = true;
				}
		}

		/// <summary>
		/// Costs 50 resource, charged as soon as the unit is created rather than when it is placed.
		/// With less than 50 nothing spawns and cur is unchanged. The unit appears at this
		/// manager's position, and Update then drags it to the cursor.
		/// </summary>
		public void BuildDefend ()
		{
				audio.PlayOneShot (buttonsound);
				if (ResourceCollector.resource >= 50) {
						cur = (GameObject)Instantiate (defend, transform.position, Quaternion.identity);
						ResourceCollector.resource -= 50; 
				}
		}

		/// <summary>
		/// Works like BuildDefend at a cost of 150; with 170 resource the spearman is created and
		/// 20 remains.
		/// </summary>
		public void BuildSpearman ()
		{
				audio.PlayOneShot (buttonsound);
				if (ResourceCollector.resource >= 150) {
						cur = (GameObject)Instantiate (spearman, transform.position, Quaternion.identity);
						ResourceCollector.resource -= 150; 
				}
		}

		/// <summary>
		/// Each purchase costs 2 crystals and adds 2 hppower. The hppower / 2 &lt;= 2 test allows
		/// purchases from 0, 2 and 4 but not from 6, so hppower tops out at 6 after three
		/// purchases.
		/// </summary>
		public void UpgradeDefend ()
		{
				audio.PlayOneShot (buttonsound);
				if (MainMenu.crystal >= 2 && DefendHealth.hppower / 2 <= 2) {
						DefendHealth.hppower += 2;
						MainMenu.crystal -= 2;
				}
		}

		/// <summary>
		/// Costs 3 crystals. The bulletpower &lt;= 0 test allows a single purchase, raising it from
		/// 0 to 1.
		/// </summary>
		public void UpgradeAttack ()
		{
				audio.PlayOneShot (buttonsound);
				if (MainMenu.crystal >= 3 && EnemyHit.bulletpower <= 0) {
						EnemyHit.bulletpower += 1;
						MainMenu.crystal -= 3;
				} 	
		}
}
