/*
 * Checks that the progress statics survive a round trip through playerInfo.dat in the data folder,
 * and that an unreadable file leaves them as they were.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 18: progress is saved when a GameController is disabled and loaded when one is enabled.
/// </summary>
public class SavingTests : Game
{
	[Fact]
	public void ProgressSavedOnLeavingALevelIsLoadedByTheNext ()
	{
		Load (0);
		MainMenu.crystal = 4;
		EnemyHit.bulletpower = 1;
		DefendHealth.hppower = 2;
		GameController.clearinfo2 = GameController.goldacinfo = true;
		GameController.roundedtimerrecord = 125;
		GameController.recorddate = "01/02/2026";
		Load (3);
		Assert.True (File.Exists (Path.Combine (folder, "playerInfo.dat")));
		MainMenu.crystal = EnemyHit.bulletpower = DefendHealth.hppower = GameController.roundedtimerrecord = 0;
		GameController.clearinfo2 = GameController.goldacinfo = false;
		GameController.recorddate = null;
		Load (0);
		Assert.Equal (4, MainMenu.crystal);
		Assert.Equal (1, EnemyHit.bulletpower);
		Assert.Equal (2, DefendHealth.hppower);
		Assert.True (GameController.clearinfo2 && GameController.goldacinfo);
		// A record of 125 seconds comes back as recordminutes 2, the whole minutes in 125 seconds.
		Assert.Equal (2, GameController.recordminutes);
		Assert.Equal ("01/02/2026", GameController.recorddate);
	}

	[Fact]
	public void ShortFileLeavesProgressAsItWas ()
	{
		Directory.CreateDirectory (folder);
		// A three-byte file is too short to hold the progress. Loading it must neither throw out
		// of the level load nor overwrite the crystal count.
		File.WriteAllBytes (Path.Combine (folder, "playerInfo.dat"), new byte[] { 1, 0, 0 });
		MainMenu.crystal = 3;
		Load (0);
		Assert.Equal (3, MainMenu.crystal);
	}
}
