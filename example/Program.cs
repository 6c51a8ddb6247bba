using System;
using System.IO;
using UnityEngine;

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
		Levels.UI ().StageSelectButton ();
		Player.Frame (frame);
		Levels.UI ().Stage1Button ();
		Player.Frame (frame);

		GameController gc = GameObject.FindWithTag ("GameController").GetComponent<GameController> ();
		Place (Levels.UI ().BuildSpearman, gc.a);
		Place (Levels.UI ().BuildSpearman, gc.b);
		Place (Levels.UI ().BuildSpearman, gc.c);
		Place (Levels.UI ().BuildDefend, gc.e);
		for (int n = 1; !GameController.gameOver; n++) {
			GameObject coin = GameObject.Find ("Coin(Clone)");
			if (coin != null) {
				Levels.Click (coin.transform.position, frame);
				Console.WriteLine ("Coin collected");
			} else {
				Player.Frame (frame);
			}
			if (n % 100 == 0) {
				ShowLabels ();
			}
		}
		Player.Frame (frame);
		ShowLabels ();
		Console.WriteLine (GameController.clearinfo1 ? "Stage 1 cleared: crystals {0}" : "Stage 1 lost: crystals {0}", MainMenu.crystal);

		Levels.UI ().BackMenuButton ();
		Player.Frame (frame);
		Console.WriteLine ("Progress saved to " + Path.Combine (Application.persistentDataPath, "playerInfo.dat"));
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

	static void ShowLabels ()
	{
		Console.WriteLine ("Score {0}  Lives {1}  Time {2}  Resources {3}", Levels.Shown ("Score"), Levels.Shown ("Lives"), Levels.Shown ("Timer"), Levels.Shown ("Resource"));
	}
}
