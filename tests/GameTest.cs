using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a new player: an empty save folder, default screen, no dialogue open,
// and the console captured to read what the game logs and asks of Android. The CDN and
// leaderboard stand-in runs on a free port, and the game reaches it through http_proxy.
public abstract class GameTest : IDisposable
{
	protected static int Port;
	protected static HttpListener Cdn;
	protected StringWriter Log = new StringWriter();

	static GameTest()
	{
		TcpListener Free = new TcpListener(IPAddress.Loopback, 0);
		Free.Start();
		Port = ((IPEndPoint)Free.LocalEndpoint).Port;
		Free.Stop();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Port);
		Cdn = Server.Start(Port);
	}

	protected GameTest()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "foodie-tests", Guid.NewGuid().ToString());
		Screen.width = 854;
		Screen.height = 480;
		GameData.DialogueIsOpen = false;
		GameData.OnOrder = false;
		Questions.QuestionIndex = 0;
		Questions.QuestionList = null;
		Console.SetOut(Log);
	}

	public void Dispose()
	{
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
	}

	// Saves the player's progress; Playing is the question to be played, 0 for the saved one.
	protected static void Progress(int Saved, int Playing = 0)
	{
		GameData.InitData();
		GameData.QuestionIndex = Saved;
		GameData.SavaData();
		Questions.QuestionIndex = Playing;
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
