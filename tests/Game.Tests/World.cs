using System;
using System.IO;
using System.Linq;
using Server;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh device for each test: empty storage, the game's statics back to a first launch, the
/// scene built, and the server stand-in on a loopback port that GAME_SERVER points at.
/// </summary>
public abstract class World
{
	protected static readonly WebServer Server = StartServer();
	protected readonly string storage = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	static WebServer StartServer()
	{
		var server = new WebServer();
		server.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
		return server;
	}

	protected World()
	{
		Environment.SetEnvironmentVariable("GAME_SERVER", Server.Url);
		Host.Reset(storage);
		Host.Seed(3);
		Host.Language(SystemLanguage.English);
		Host.Pointer(Vector3.zero, false);
		LineManager.Score = LineManager.PreviousScore = 0;
		LineManager.BridgeFlg = LineManager.FirstFlg = false;
		Bururun.SecondFlg = Bururun.HighScoreFlg = Bururun.DailyBestFlg = false;
		GooglePlayGamesManager.googlePlaySignIn = false;
		GooglePlayGames.PlayGamesPlatform.Instance.Cancels = false;
		Host.Level = Scene.Build;
		Host.LoadLevel();
	}

	protected static Scene S { get { return Scene.Current; } }

	/// <summary>
	/// The app starts again on the same device: what was saved is read back and the level is built.
	/// </summary>
	protected void Relaunch()
	{
		Host.Reset(storage);
		Host.LoadLevel();
	}

	/// <summary>
	/// What the engine and plug-ins print while the action runs.
	/// </summary>
	protected static string Printed(Action action)
	{
		var text = new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(text);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(old);
		}
		return text.ToString();
	}

	/// <summary>
	/// The forms the server got on that path since the given count of requests.
	/// </summary>
	protected static System.Collections.Generic.Dictionary<string, string>[] Sent(string path, int since = 0)
	{
		return Server.Requests.Skip(since).Where(r => r.Key.EndsWith(path)).Select(r => r.Value).ToArray();
	}

	protected static T Field<T>(object target, string name)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
			if (f != null) return (T)f.GetValue(target);
		}
		throw new MissingFieldException(name);
	}
}
