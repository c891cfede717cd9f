// Console entry of the stand-in for the game's HTTP server (see Server.cs): serves on the port
// given as the first argument (default 8765), prints the base URL, and stops when standard input
// closes or on Ctrl-C.
using System;
using System.Threading;

namespace GameServer
{
	static class Program
	{
		static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
			using (Server server = Server.Start(port))
			{
				Console.WriteLine(server.BaseUrl);
				var done = new ManualResetEventSlim();
				Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
				new Thread(() => { while (Console.In.ReadLine() != null) { } done.Set(); }) { IsBackground = true }.Start();
				done.Wait();
			}
		}
	}
}
