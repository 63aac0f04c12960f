// Stand-in for the game server, run alone: GameServer <reply file> [port]
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 1) { Console.Error.WriteLine("usage: GameServer <reply file> [port]"); return 2; }
			StandInServer server = new StandInServer();
			ReplyFile.Load(server, args[0]);
			server.Start(args.Length > 1 ? int.Parse(args[1]) : 7100);
			Console.WriteLine("server: listening on 127.0.0.1:" + server.Port);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
