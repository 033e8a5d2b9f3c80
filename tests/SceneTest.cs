// Test base: the stand-in server runs in-process; each test builds the start's scene on fresh player data.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	/// <summary>
	/// One temporary folder per test process, with a random suffix so separate runs never share
	/// server files or player data.
	/// </summary>
	static readonly string Root = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// The server is started once, by the static initializer, and is then shared by every test in
	/// the process.
	/// </summary>
	static readonly IDisposable Server = StartServer();

	static IDisposable StartServer()
	{
		GameServer.GameServerHost host = GameServer.GameServerHost.Start(null, Path.Combine(Root, "server"));
		// The host's URL is published in GAME_SERVER_URL before any test constructor builds a
		// scene.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", host.Url);
		return host;
	}

	protected SceneTest(string signedInId = "player-1")
	{
		// Touching the static field forces the server to start before the scene is built below.
		GC.KeepAlive(Server);
		// A fresh data folder per test instance keeps saves from carrying over between tests.
		Application.persistentDataPath = Path.Combine(Root, Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_SIGNED_IN_ID", signedInId);
		// Tests such as the shop purchases change these shared flags, so each one is reset before
		// the scene is built.
		Environment.SetEnvironmentVariable("GAME_RECEIPTS_PAID", null);
		Environment.SetEnvironmentVariable("GAME_AD", "0");
		UnityEngine.Purchasing.BillingStandIn.Paid = false;
		EasyMobile.AdManager.Reset();
		CSystemConstant.USING_AD = true;
		Scene.Build();
	}

	protected static object Run(string command)
	{
		return Commands.Execute(command);
	}

	protected static void Wait(float seconds)
	{
		Commands.Wait(seconds);
	}

	protected static T Get<T>(string name)
	{
		return Scene.Find(name).GetComponent<T>();
	}

	protected static bool Shown(string name)
	{
		return Scene.Find(name).activeInHierarchy;
	}

	protected static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// The finally block restores the console even if the action throws.
		try { action(); } finally { Console.SetOut(console); }
		return output.ToString();
	}

	protected static string Text(string name)
	{
		return Get<UnityEngine.UI.Text>(name).text;
	}
}
