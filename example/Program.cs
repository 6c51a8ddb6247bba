using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the host's part: starts the game at the main menu, plays stage 1 with the mouse until
/// GameController ends it, then goes back to the menu, which saves the progress.
/// </summary>
public static class Program
{
	const float frame = 0.05f;

	public static void Main ()
	{
		Player.persistentDataPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "LaneDefence");
		Player.levelBuilder = Levels.Build;
		Application.LoadLevel (0);
		Player.Frame (frame);
		UI ().StageSelectButton ();
		Player.Frame (frame);
		UI ().Stage1Button ();
		Player.Frame (frame);

		GameController gc = GameObject.FindWithTag ("GameController").GetComponent<GameController> ();
		Place (UI ().BuildSpearman, gc.a);
		Place (UI ().BuildSpearman, gc.b);
		Place (UI ().BuildSpearman, gc.c);
		Place (UI ().BuildDefend, gc.e);
		for (int n = 1; !GameController.gameOver; n++) {
			GameObject coin = GameObject.Find ("Coin(Clone)");
			if (coin != null) {
				Levels.Click (coin.transform.position, frame);
				Console.WriteLine ("Coin collected");
			} else {
				Player.Frame (frame);
			}
			if (n % 100 == 0) {
				Console.WriteLine ("Score {0}  Lives {1}  Time {2}  Resources {3}", Show ("Score"), Show ("Lives"), Show ("Timer"), Show ("Resource"));
			}
		}
		Player.Frame (frame);
		Console.WriteLine ("Score {0}  Lives {1}  Time {2}  Resources {3}", Show ("Score"), Show ("Lives"), Show ("Timer"), Show ("Resource"));
		Console.WriteLine (GameController.clearinfo1 ? "Stage 1 cleared: crystals {0}" : "Stage 1 lost: crystals {0}", MainMenu.crystal);

		UI ().BackMenuButton ();
		Player.Frame (frame);
		Console.WriteLine ("Progress saved to " + Path.Combine (Application.persistentDataPath, "playerInfo.dat"));
	}

	static UIManager UI ()
	{
		return GameObject.Find ("UIManager").GetComponent<UIManager> ();
	}

	/// <summary>
	/// Presses a build button, then clicks the spot where the unit goes.
	/// </summary>
	static void Place (Action build, GameObject spot)
	{
		build ();
		Player.Frame (frame);
		Levels.Click (spot.transform.position, frame);
		Console.WriteLine ("Placed a unit; resources {0}", ResourceCollector.resource);
	}

	static string Show (string label)
	{
		return GameObject.Find (label + "Text").GetComponent<Text> ().text;
	}
}
