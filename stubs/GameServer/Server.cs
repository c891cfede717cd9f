// Stand-in for the game's HTTP server: answers the paths that GameConfig names (switches, level
// star targets, province switch, daily sign-in, phone-number form, ad download tasks) with JSON of
// the shape the scripts read. Sign-in days, phone numbers and ad task states are kept per user or
// device in a JSON file (path: environment variable GAME_SERVER_RECORDS, default GameServer.json),
// so they survive a restart. It is not the real server: no accounts, no prizes, the ad list is one
// fixed entry, and the sign-in calendar is this machine's local date.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
	public class Server : IDisposable
	{
		// Star targets of levels 1-40, the same as UGUIManager's built-in table.
		static readonly int[] StarTargets = {
			0, 1, 2, 3, 4, 5, 6, 7, 8, 9,
			10, 12, 14, 16, 18, 20, 23, 26, 29, 35,
			41, 47, 53, 59, 65, 68, 71, 74, 77, 80,
			84, 88, 92, 96, 101, 105, 108, 111, 114, 117 };
		// Seven-day sign-in rewards: day, type (1 coins, 2 revive scrolls, 3 role Player2), amount.
		static readonly int[][] Rewards = {
			new[] { 1, 1, 200 }, new[] { 2, 2, 1 }, new[] { 3, 1, 500 }, new[] { 4, 2, 2 },
			new[] { 5, 1, 1000 }, new[] { 6, 1, 1500 }, new[] { 7, 3, 1 } };
		static readonly string[] AdSids = { "1001", "1002" };

		class SignInRecord
		{
			public DateTime Last = DateTime.MinValue;
			public int Streak;
		}

		class Records
		{
			public Dictionary<string, SignInRecord> SignIns = new Dictionary<string, SignInRecord>();
			public HashSet<string> Mobiles = new HashSet<string>();
			// Device -> awardable of each ad task ("0" not started, "2" claimable).
			public Dictionary<string, string[]> AdTasks = new Dictionary<string, string[]>();
		}

		static readonly JsonSerializerOptions FileOptions = new JsonSerializerOptions { IncludeFields = true };
		HttpListener listener;
		string recordsPath;
		Records records = new Records();

		public int Port { get; private set; }
		public string BaseUrl { get; private set; }

		public static Server Start(int port)
		{
			if (port == 0)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			var server = new Server();
			server.Port = port;
			server.BaseUrl = "http://127.0.0.1:" + port + "/";
			server.recordsPath = Environment.GetEnvironmentVariable("GAME_SERVER_RECORDS") ?? "GameServer.json";
			if (File.Exists(server.recordsPath))
			{
				server.records = JsonSerializer.Deserialize<Records>(File.ReadAllText(server.recordsPath), FileOptions);
			}
			server.listener = new HttpListener();
			server.listener.Prefixes.Add(server.BaseUrl);
			server.listener.Start();
			new Thread(server.Loop) { IsBackground = true }.Start();
			return server;
		}

		public void Dispose()
		{
			listener.Close();
		}

		void Loop()
		{
			while (true)
			{
				HttpListenerContext ctx;
				try
				{
					ctx = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				object answer = Answer(ctx.Request.Url.AbsolutePath, ctx.Request.QueryString);
				File.WriteAllText(recordsPath, JsonSerializer.Serialize(records, FileOptions));
				ctx.Response.StatusCode = answer == null ? 404 : 200;
				ctx.Response.ContentType = answer == null ? "text/plain" : "application/json; charset=utf-8";
				byte[] body = Encoding.UTF8.GetBytes(answer == null ? "not found" : JsonSerializer.Serialize(answer));
				Console.WriteLine(ctx.Request.HttpMethod + " " + ctx.Request.RawUrl + " " + ctx.Response.StatusCode);
				try
				{
					ctx.Response.OutputStream.Write(body, 0, body.Length);
					ctx.Response.Close();
				}
				catch (Exception e) when (e is HttpListenerException || e is System.IO.IOException)
				{
					Console.WriteLine("reply not sent: " + e.Message);
				}
			}
		}

		object Answer(string path, NameValueCollection q)
		{
			switch (path)
			{
				case "/config/switch":
					return new Dictionary<string, object> {
						{ "err", "0" }, { "1fenlibao", "0" }, { "3gelibao", "1" }, { "lingqu", "1" }, { "guanqialibao", "6" },
						{ "kaijulibao", "2" }, { "kaijulibaocishu", "3" }, { "dianhuahaoma", "0" } };
				case "/config/levelstar":
					var points = new List<object>();
					for (int i = 0; i < StarTargets.Length; i++)
					{
						points.Add(new Dictionary<string, object> { { "level", i + 1 }, { "stars", StarTargets[i] } });
					}
					return new Dictionary<string, object> { { "err", "0" }, { "points", points } };
				case "/config/province":
					return new Dictionary<string, object> { { "err", "0" }, { "RegionSwitch", "1" } };
				case "/signin/state":
					return SignInState(q["userid"] ?? "");
				case "/signin/reward":
					var rewards = new List<object>();
					foreach (int[] r in Rewards)
					{
						rewards.Add(new Dictionary<string, object> { { "day", r[0] }, { "type", r[1] }, { "amount", r[2] } });
					}
					return rewards;
				case "/signin/sign":
					return new Dictionary<string, object> { { "success", SignIn(q["userid"] ?? "") ? "1" : "0" } };
				case "/activity/phone":
					string mobile = q["mobile"] ?? "";
					bool valid = mobile.Length == 11 && mobile[0] == '1';
					foreach (char c in mobile)
					{
						valid = valid && c >= '0' && c <= '9';
					}
					if (valid)
					{
						records.Mobiles.Add(mobile);
					}
					return new Dictionary<string, object> { { "err", valid ? "0" : "1" } };
				case "/ads/tasks":
					return AdList(q["device"] ?? "", q["appid"] ?? "");
				case "/ads/download":
					int task = Array.IndexOf(AdSids, q["sid"]);
					if (task >= 0)
					{
						Tasks(q["device"] ?? "")[task] = "2";
					}
					return new Dictionary<string, object> { { "err", task >= 0 ? "0" : "1" } };
				default:
					return null;
			}
		}

		SignInRecord Record(string user)
		{
			SignInRecord r;
			if (!records.SignIns.TryGetValue(user, out r))
			{
				r = new SignInRecord();
				records.SignIns[user] = r;
			}
			return r;
		}

		// "dates" is the index (0-6) of today's slot in the consecutive-day run, "enable" "1" while
		// the user has not signed in today.
		object SignInState(string user)
		{
			SignInRecord r = Record(user);
			DateTime today = DateTime.Today;
			bool signedToday = r.Last == today;
			int day = signedToday ? (r.Streak - 1) % 7 : r.Last == today.AddDays(-1) ? r.Streak % 7 : 0;
			return new Dictionary<string, object> { { "dates", day.ToString() }, { "enable", signedToday ? "0" : "1" } };
		}

		bool SignIn(string user)
		{
			SignInRecord r = Record(user);
			DateTime today = DateTime.Today;
			if (r.Last == today)
			{
				return false;
			}
			r.Streak = r.Last == today.AddDays(-1) ? r.Streak + 1 : 1;
			r.Last = today;
			return true;
		}

		string[] Tasks(string device)
		{
			string[] states;
			if (!records.AdTasks.TryGetValue(device, out states))
			{
				states = new string[AdSids.Length];
				for (int i = 0; i < states.Length; i++)
				{
					states[i] = "0";
				}
				records.AdTasks[device] = states;
			}
			return states;
		}

		object AdList(string device, string appid)
		{
			string[] states = Tasks(device);
			var tasks = new List<object>();
			for (int i = 0; i < AdSids.Length; i++)
			{
				tasks.Add(new Dictionary<string, object> { { "sid", AdSids[i] }, { "awardable", states[i] } });
			}
			var show = new Dictionary<string, object> { { "title", "Download and play" }, { "award", "Player2" } };
			string link = BaseUrl + "ads/download?appid=" + Uri.EscapeDataString(appid) + "&device=" + Uri.EscapeDataString(device) + "&sid=" + AdSids[0];
			var ad = new Dictionary<string, object> { { "appid", appid }, { "link", link }, { "show", show }, { "tasks", tasks } };
			return new List<object> { ad };
		}
	}
}
