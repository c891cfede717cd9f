// Stand-in for the Unity engine (no Unity here): time, application and scene loading, logging,
// input set by the host, PlayerPrefs kept in a file, Resources read from the Resources folder, WWW
// as a real HTTP GET, and the screen/system holders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static partial class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		/// <summary>Real time as the host runs it: the sum of the frames' unscaled durations.</summary>
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			realtimeSinceStartup += dt;
		}

		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0;
			frameCount = 0;
			timeScale = 1f;
		}
	}

	public static partial class Application
	{
		public static string loadedLevelName { get { return Engine.loadedScene; } }
		/// <summary>Loads the scene registered under that name (any case) at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
		public static bool isQuitting { get; internal set; }
		public static void Quit()
		{
			isQuitting = true;
			Debug.Log("Application.Quit");
		}
	}

	public static partial class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static partial class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static partial class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static partial class SystemInfo
	{
		public static int processorCount { get { return Environment.ProcessorCount; } }
	}

	public static partial class RenderSettings
	{
		public static Color fogColor;
		public static float fogStartDistance, fogEndDistance;
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Mouse0, Mouse1
	}

	/// <summary>Input as the host sets it before each frame: "Down" and "Up" hold for the one frame
	/// in which the state changed.</summary>
	public static partial class Input
	{
		internal static readonly bool[] buttons = new bool[3];
		static readonly bool[] wasDown = new bool[3];
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		public static bool GetMouseButtonDown(int b) { return buttons[b] && !wasDown[b]; }
		public static bool GetMouseButtonUp(int b) { return !buttons[b] && wasDown[b]; }
		public static bool GetKeyDown(KeyCode k) { return keys.Contains(k) && !keysBefore.Contains(k); }

		internal static void EndFrame()
		{
			Array.Copy(buttons, wasDown, buttons.Length);
			keysBefore.Clear();
			keysBefore.UnionWith(keys);
		}

		internal static void Reset()
		{
			Array.Clear(buttons, 0, buttons.Length);
			Array.Clear(wasDown, 0, wasDown.Length);
			keys.Clear();
			keysBefore.Clear();
			mousePosition = Vector3.zero;
		}
	}

	/// <summary>Kept in a JSON file whose path is the environment variable UNITY_PLAYERPREFS
	/// (default PlayerPrefs.json in the working folder), so progress survives a restart.</summary>
	public static partial class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static bool dirty;

		public static string Path
		{
			get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "PlayerPrefs.json"; }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null) Reload();
				return values;
			}
		}

		internal static void Reload()
		{
			values = new Dictionary<string, object>();
			dirty = false;
			if (!File.Exists(Path)) return;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(Path)))
				foreach (JsonProperty p in doc.RootElement.EnumerateObject())
				{
					if (p.Value.ValueKind == JsonValueKind.String) values[p.Name] = p.Value.GetString();
					else values[p.Name] = p.Value.GetInt32();
				}
		}

		public static void Flush()
		{
			if (!dirty) return;
			dirty = false;
			File.WriteAllText(Path, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
		}

		public static void Save() { dirty = true; Flush(); }

		static void Set(string key, object value) { Values[key] = value; dirty = true; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) dirty = true; }
		public static void DeleteAll() { Values.Clear(); dirty = true; }

		/// <summary>Every key and value, for the host's "prefs" command.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All { get { return Values; } }
	}

	public partial class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	/// <summary>Reads src/Resources as copied beside the program: a text file loads as a TextAsset,
	/// an absent file as null.</summary>
	public static partial class Resources
	{
		public static string Root
		{
			get { return Environment.GetEnvironmentVariable("UNITY_RESOURCES") ?? System.IO.Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			string dir = System.IO.Path.Combine(Root, System.IO.Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir, System.IO.Path.GetFileName(path) + ".*"))
			{
				if (System.IO.Path.GetFileNameWithoutExtension(file) != System.IO.Path.GetFileName(path)) continue;
				string ext = System.IO.Path.GetExtension(file).ToLowerInvariant();
				if ((ext == ".png" || ext == ".jpg") && type.IsAssignableFrom(typeof(Sprite)))
					return new Sprite { name = System.IO.Path.GetFileName(path) };
				if (ext != ".png" && ext != ".jpg" && type.IsAssignableFrom(typeof(TextAsset)))
					return new TextAsset { name = System.IO.Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			return null;
		}
	}

	/// <summary>A real HTTP GET, started when made; a coroutine that yields it resumes once it is done.</summary>
	public partial class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;
		public string url { get; private set; }
		public string text { get; private set; }
		public string error { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			task = Fetch();
		}

		async Task Fetch()
		{
			try
			{
				HttpResponseMessage r = await client.GetAsync(url).ConfigureAwait(false);
				text = await r.Content.ReadAsStringAsync().ConfigureAwait(false);
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.InnerException != null ? e.InnerException.Message : e.Message;
				text = "";
			}
		}

		/// <summary>Waits for the answer, so that the frame in which a coroutine resumes does not
		/// depend on the machine's speed.</summary>
		internal bool Wait()
		{
			task.Wait();
			return true;
		}
	}
}
