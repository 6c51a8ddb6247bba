using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Job 18: progress is saved when a GameController is disabled and loaded when one is enabled.
/// </summary>
public class SavingTests
{
	string folder = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());

	public SavingTests ()
	{
		Player.Reset ();
		Player.persistentDataPath = folder;
	}

	GameObject Controller ()
	{
		var go = new GameObject ("GameController");
		go.AddComponent<GameController> ().startWait = 1000;
		Player.Frame (0.05f);
		return go;
	}

	[Fact]
	public void ProgressSavedOnDisableIsLoadedByTheNextController ()
	{
		GameObject first = Controller ();
		MainMenu.crystal = 4;
		EnemyHit.bulletpower = 1;
		GameController.clearinfo2 = true;
		GameController.roundedtimerrecord = 125;
		GameController.recorddate = "01/02/2026";
		UnityEngine.Object.Destroy (first);
		Player.Frame (0.05f);
		Assert.True (File.Exists (Path.Combine (folder, "playerInfo.dat")));
		MainMenu.crystal = EnemyHit.bulletpower = GameController.roundedtimerrecord = 0;
		GameController.clearinfo2 = false;
		GameController.recorddate = null;
		Controller ();
		Assert.Equal (4, MainMenu.crystal);
		Assert.Equal (1, EnemyHit.bulletpower);
		Assert.True (GameController.clearinfo2);
		Assert.Equal (2, GameController.recordminutes);
		Assert.Equal ("01/02/2026", GameController.recorddate);
	}

	[Fact]
	public void ShortFileLeavesProgressAsItWas ()
	{
		Directory.CreateDirectory (folder);
		File.WriteAllBytes (Path.Combine (folder, "playerInfo.dat"), new byte[] { 1, 0, 0 });
		MainMenu.crystal = 3;
		Controller ();
		Assert.Equal (3, MainMenu.crystal);
	}
}
