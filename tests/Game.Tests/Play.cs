using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game as the host joins it: the host's scenes, a fresh engine, PlayerPrefs in
/// a file of its own, the game's and the platform's static state as at start, and one stand-in
/// game server on a free port of 127.0.0.1, with its records in a file of the run's own.
/// </summary>
public abstract class Play : IDisposable
{
	static GameServer.Server server;
	static readonly List<KeyValuePair<FieldInfo, object>> statics = new List<KeyValuePair<FieldInfo, object>>();
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
	protected readonly StringWriter output = new StringWriter();
	protected readonly Shell shell;

	static Play()
	{
		string records = Path.Combine(Path.GetTempPath(), "records-" + Guid.NewGuid() + ".json");
		Environment.SetEnvironmentVariable("GAME_SERVER_RECORDS", records);
		AppDomain.CurrentDomain.ProcessExit += (s, e) => File.Delete(records);
		server = GameServer.Server.Start(0);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.BaseUrl);
		foreach (Assembly a in new[] { typeof(GameManager).Assembly, typeof(PhonePlatform.Device).Assembly })
			foreach (Type t in a.GetTypes().Where(t => !t.ContainsGenericParameters))
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) statics.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
	}

	protected Play()
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
		foreach (KeyValuePair<FieldInfo, object> s in statics) s.Key.SetValue(null, s.Value);
		PhonePlatform.Services.Calls.Clear();
		Engine.Reset();
		Scenes.RegisterAll();
		shell = new Shell(output);
	}

	/// <summary>The game and the server quit and start again on the same device and files: the
	/// server on its port, the game's static state as at start.</summary>
	protected static void Restart()
	{
		server.Dispose();
		server = GameServer.Server.Start(server.Port);
		foreach (KeyValuePair<FieldInfo, object> s in statics)
			if (s.Key.DeclaringType.Assembly == typeof(GameManager).Assembly) s.Key.SetValue(null, s.Value);
		Engine.Reset();
		Scenes.RegisterAll();
	}

	public void Dispose()
	{
		Engine.Reset();
		File.Delete(prefs);
	}

	/// <summary>Typed commands, as a player gives them to the host; a command the host refuses or a
	/// script that throws fails the test.</summary>
	protected void Do(params string[] commands)
	{
		foreach (string c in commands) shell.Execute(c);
		Assert.DoesNotContain("\n! ", output.ToString());
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>What the host's show command prints now.</summary>
	protected string Show()
	{
		StringWriter w = new StringWriter();
		new Shell(w).Execute("show");
		return w.ToString();
	}

	protected static bool Active(string name)
	{
		return Engine.AllObjects.Any(o => o.name == name && o.activeInHierarchy);
	}

	protected static List<string> Calls { get { return PhonePlatform.Services.Calls; } }
}
