// The host: the program that does the engine's part. It starts the stand-in game server, registers
// the scenes (built in code from the project's components), loads the boot scene, and then reads
// one typed command a line (see Shell) until "quit" or the end of the input.
using System;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		GameServer.Server server = null;
		if (url == null)
		{
			try { server = GameServer.Server.Start(8765); }
			catch (Exception e) { Console.WriteLine("Game server not started (" + e.Message + "); the game runs offline."); }
		}
		Scenes.RegisterAll();
		Shell shell = new Shell(Console.Out);
		shell.Execute("load " + Scenes.Boot);
		Console.WriteLine("Type help for the commands.");
		string line;
		while (!shell.Quit && (line = Console.ReadLine()) != null)
		{
			shell.Execute(line);
		}
		PlayerPrefs.Save();
		if (server != null) server.Dispose();
		return 0;
	}
}
