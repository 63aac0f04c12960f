// The start: Host <settings file>. With "replies=<file>" in the settings it starts the stand-in game
// server in the same process first.
using System;
using System.Collections.Concurrent;
using System.Threading;
using GameServer;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 1) { Console.Error.WriteLine("usage: Host <settings file>"); return 2; }
			GameHost host = new GameHost { RealTime = true };
			var settings = GameHost.ReadSettings(args[0]);
			string replies;
			if (settings.TryGetValue("replies", out replies))
			{
				StandInServer server = new StandInServer();
				// The replies file is found relative to the settings file's folder, not the
				// working directory.
				ReplyFile.Load(server, System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(args[0])), replies));
				server.Start(settings.ContainsKey("server_port") ? int.Parse(settings["server_port"]) : 0);
				// The server's port is written back before host.Start reads server_port, so the
				// game connects to this server.
				settings["server_port"] = server.Port.ToString();
				Console.WriteLine("server: listening on 127.0.0.1:" + server.Port);
			}
			BlockingCollection<string> lines = new BlockingCollection<string>();
			// Console input is read on a background thread so the frame loop never waits on it.
			// CompleteAdding at the end of input lets the loop below stop.
			Thread reader = new Thread(() => {
				string l;
				while ((l = Console.ReadLine()) != null) lines.Add(l);
				lines.CompleteAdding();
			}) { IsBackground = true };
			host.Start(settings);
			reader.Start();
			while (!EngineLoop.QuitRequested)
			{
				// Each pass runs frames until idle or 5 seconds, then takes at most one typed line
				// without waiting.
				host.StepUntilIdle(5f);
				string line;
				if (lines.TryTake(out line, 0))
				{
					Console.WriteLine("> " + line);
					if (!host.Command(line)) break;
				}
				else if (lines.IsCompleted) break;
			}
			return 0;
		}
	}
}
