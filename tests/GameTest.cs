using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a new player: an empty save folder, default screen, no dialogue open,
// and the console captured to read what the game logs and asks of Android.
public abstract class GameTest : IDisposable
{
	protected StringWriter Log = new StringWriter();

	protected GameTest()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "foodie-tests", Guid.NewGuid().ToString());
		Screen.width = 854;
		Screen.height = 480;
		GameData.DialogueIsOpen = false;
		GameData.OnOrder = false;
		Console.SetOut(Log);
	}

	public void Dispose()
	{
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
	}

	protected static void Load(string Scene)
	{
		Application.LoadLevel(Scene);
		Player.Frame();
	}

	protected static void Click(string Path)
	{
		Player.Click(GameObject.Find(Path));
		Player.Frame();
	}
}
