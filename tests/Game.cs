using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the stand-in's reset and the game's statics as at launch, with the
/// example's level builder and an empty data folder.
/// </summary>
public abstract class Game
{
	protected const float frame = 0.05f;
	protected readonly string folder = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());

	protected Game ()
	{
		Player.Reset ();
		Player.persistentDataPath = folder;
		Player.levelBuilder = Levels.Build;
		foreach (System.Type type in typeof(GameController).Assembly.GetTypes ()) {
			foreach (FieldInfo f in type.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (!f.IsLiteral && !f.IsInitOnly) {
					f.SetValue (null, f.FieldType.IsValueType ? System.Activator.CreateInstance (f.FieldType) : null);
				}
			}
		}
	}

	protected static void Frames (float seconds)
	{
		for (int i = 0; i < Mathf.CeilToInt (seconds / frame); i++) {
			Player.Frame (frame);
		}
	}

	/// <summary>
	/// Runs frames until the condition holds, for at most a minute of game time.
	/// </summary>
	protected static void Until (System.Func<bool> condition)
	{
		for (int i = 0; i < 1200 && !condition (); i++) {
			Player.Frame (frame);
		}
		Assert.True (condition ());
	}

	protected static void Load (int level)
	{
		Application.LoadLevel (level);
		Player.Frame (frame);
	}

	/// <summary>
	/// Calls a button's handler, then runs a frame.
	/// </summary>
	protected static void Press (System.Action<UIManager> button)
	{
		button (Levels.UI ());
		Player.Frame (frame);
	}

	/// <summary>
	/// From the main menu through stage select into a stage.
	/// </summary>
	protected static GameController Stage (System.Action<UIManager> button)
	{
		Load (0);
		Press (ui => ui.StageSelectButton ());
		Press (button);
		return Controller ();
	}

	protected static GameController Controller ()
	{
		return GameObject.FindWithTag ("GameController").GetComponent<GameController> ();
	}

	protected static GameObject Spawn (GameObject prefab, float x, float y)
	{
		return (GameObject)Object.Instantiate (prefab, new Vector3 (x, y, 0), Quaternion.identity);
	}

	/// <summary>
	/// The first collider met along a lane from the left edge, inside the border.
	/// </summary>
	protected static Collider2D FirstInLane (float y)
	{
		return Physics2D.Raycast (new Vector2 (-1.15f, y), new Vector2 (1, 0)).collider;
	}
}
