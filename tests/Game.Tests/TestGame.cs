using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameServer;
using Host;
using UnityEngine;

/// <summary>
/// A test's game: the stand-in server in-process on a loopback port, answering from host/replies.txt (the
/// login and the main scene's city) and what the test adds, and the host logged in to the main scene.
/// </summary>
public class TestGame : IDisposable
{
	public readonly StandInServer Server = new StandInServer { Log = TextWriter.Null };
	public readonly GameHost Host = new GameHost { Out = new StringWriter() };

	public static string HostDir
	{
		get {
			string dir = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "Game.sln"))) dir = Path.GetDirectoryName(dir);
			return Path.Combine(dir, "host");
		}
	}

	/// <summary>Logs in; extra reply files (relative to host/) and lines ("on KEY" / reply lines) come after the start's.</summary>
	public TestGame(params string[] replies) : this(null, replies) { }

	/// <summary>As above, with replies that the test sets (On) before the login.</summary>
	public TestGame(Action<TestGame> before, params string[] replies)
	{
		// A window's static flag outlives a window that a test left open (the game clears it in DismissPanel).
		MessageWin.ShowMailDeatialPanel = false;
		ReplyFile.Load(Server, Path.Combine(HostDir, "replies.txt"));
		foreach (string r in replies) ReplyFile.Load(Server, Path.Combine(HostDir, r));
		before?.Invoke(this);
		Server.Start(0);
		Host.Start(new Dictionary<string, string> {
			{ "server_port", Server.Port.ToString() }, { "account", "player@example.com" }, { "password", "secret1" } });
		Host.StepUntil(() => Host.Scene == "MainScene", 10);
		Idle();
	}

	/// <summary>Sets the replies to one request, as a reply file's "on KEY" block would.</summary>
	public void On(string key, params string[] lines)
	{
		Server.On(key, lines.Select(l => ReplyFile.Packet(ReplyFile.Tokens(l))).ToArray());
	}

	/// <summary>Waits until the loading mark is gone and the server has been quiet for a while (its replies are in).</summary>
	public void Idle()
	{
		DateTime start = DateTime.Now;
		Host.StepUntil(() => (DateTime.Now - (Server.LastActivity > start ? Server.LastActivity : start)).TotalSeconds > 0.2
			&& !Server.Busy && !TcpMsger.Busy && !LoadingManager.instance.IsLoading, 5);
	}

	/// <summary>A typed line, as the user types it, then wait for the game to settle.</summary>
	public void Do(string line)
	{
		Host.Command(line);
		Idle();
	}

	public static string Label(string path)
	{
		GameObject go = GameObject.Find(path);
		return go == null ? null : go.GetComponentInChildren<UILabel>().text;
	}

	/// <summary>The game commands (nGameCmd2) the server got, in order.</summary>
	public List<string> Sent()
	{
		lock (Server.Replies) return Server.Requests.Select(StandInServer.KeyOf).ToList();
	}

	public void Dispose()
	{
		Server.Stop();
		TcpMsger.Close();
	}
}
