/*
 * Reads typed commands one line at a time and turns them into engine calls that simulate input,
 * advance fixed 1/30 s frames or print the game's state. Execute splits off the command word,
 * echoes the line and hands the word and its argument to Run. Commands that simulate input spread
 * the press and the release over separate frames. Any exception from a command is printed after
 * "!" and does not stop later lines. Quit becomes true on quit or exit, or when
 * Application.isQuitting is set after a command succeeds.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The typed commands, one a line: load, run, click, down, up, tap, key, type, show, prefs, quit.
/// </summary>
public class Shell
{
	public const float Frame = 1f / 30f;
	readonly TextWriter output;
	public bool Quit { get; private set; }

	public Shell(TextWriter output)
	{
		this.output = output;
	}

	public void Execute(string line)
	{
		// A split count of 2 keeps the rest of the line as one argument, spaces included, so "type
		// Name hello world" gives the argument "Name hello world".
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		output.WriteLine("> " + line.Trim());
		try
		{
			Run(words[0].ToLowerInvariant(), arg);
			// This check is skipped when Run throws.
			if (Application.isQuitting) Quit = true;
		}
		catch (Exception e)
		{
			output.WriteLine("! " + e.Message);
		}
	}

	void Run(string command, string arg)
	{
		switch (command)
		{
			case "load":
				Engine.LoadScene(arg);
				break;
			case "run":
				// The invariant culture makes "1.5" parse the same whatever the machine's locale.
				Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture), Frame);
				output.WriteLine("time " + Time.time.ToString("F2") + " (" + Time.frameCount + " frames), scene " + Engine.SceneName);
				break;
			case "click":
				Pointer(Engine.Click, arg);
				break;
			case "down":
				Pointer(Engine.PointerDown, arg);
				break;
			case "up":
				Pointer(Engine.PointerUp, arg);
				break;
			case "swipe":
				// Any argument other than "left", an empty one included, swipes right.
				Swipe(arg == "left" ? -300 : 300);
				break;
			case "tap":
				// The press and the release fall in different frames, so a script that checks for
				// a button press sees exactly one.
				Engine.SetMouseButton(0, true);
				Engine.Step(Frame);
				Engine.SetMouseButton(0, false);
				Engine.Step(Frame);
				break;
			case "key":
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), arg, true);
				Engine.SetKey(key, true);
				Engine.Step(Frame);
				Engine.SetKey(key, false);
				Engine.Step(Frame);
				break;
			case "type":
				string[] parts = arg.Split(new[] { ' ' }, 2);
				InputField field = Find(parts[0]).GetComponent<InputField>();
				// The text is set directly, so no keystrokes are simulated; a missing text clears
				// the field.
				field.text = parts.Length > 1 ? parts[1] : "";
				break;
			case "show":
				Show();
				break;
			case "prefs":
				// The ordinal sort keeps the listing in the same order on every run.
				foreach (var p in PlayerPrefs.All.OrderBy(p => p.Key, StringComparer.Ordinal))
					output.WriteLine(p.Key + " = " + p.Value);
				break;
			case "quit":
			case "exit":
				Quit = true;
				break;
			case "help":
				output.WriteLine("load <scene> | run <seconds> | click <object name or path> | down <object> | up <object> | tap | swipe left|right | key <KeyCode> | type <object> <text> | show | prefs | quit");
				break;
			default:
				output.WriteLine("! unknown command " + command + " (help lists them)");
				break;
		}
	}

	/// <summary>
	/// The newest active object with that name, or at that path of names from a root or from any object.
	/// </summary>
	public static GameObject Find(string nameOrPath)
	{
		GameObject found = null;
		// Each match overwrites found, so the last match in Engine.AllObjects order wins. A path
		// such as "Panel/OK" also matches "Canvas/Panel/OK" by its suffix, and a leading '/' is
		// ignored.
		foreach (GameObject go in Engine.AllObjects)
		{
			if (!go.activeInHierarchy) continue;
			if (go.name == nameOrPath || (nameOrPath.Contains("/") && PathOf(go).EndsWith("/" + nameOrPath.TrimStart('/')) ) || PathOf(go) == nameOrPath)
				found = go;
		}
		if (found == null) throw new ArgumentException("no active object " + nameOrPath);
		return found;
	}

	public static string PathOf(GameObject go)
	{
		// Names are joined with '/' from the root down, for example "Canvas/Panel/OK".
		return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
	}

	/// <summary>
	/// One frame in which the event system sends that pointer event to the object, so the frame's
	/// end carries out the destroys it causes.
	/// </summary>
	static void Pointer(Action<GameObject> send, string nameOrPath)
	{
		GameObject go = Find(nameOrPath);
		Engine.Step(Frame, () => send(go));
	}

	/// <summary>
	/// A drag across the middle of the screen by dx pixels.
	/// </summary>
	static void Swipe(float dx)
	{
		// With dx 300 on a screen 1000 wide, the press is at x 350 and the release at x 650.
		Vector3 middle = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		Engine.SetMousePosition(middle - new Vector3(dx / 2, 0, 0));
		Engine.SetMouseButton(0, true);
		Engine.Step(Frame);
		Engine.SetMousePosition(middle + new Vector3(dx / 2, 0, 0));
		Engine.SetMouseButton(0, false);
		Engine.Step(Frame);
	}

	void Show()
	{
		output.WriteLine("scene " + Engine.SceneName + ", time " + Time.time.ToString("F2") + ", timeScale " + Time.timeScale);
		UGUIManager ui = UGUIManager.Instance;
		if (ui != null)
		{
			string open = string.Join(", ", Engine.AllObjects.Where(o => o.activeInHierarchy && o.GetComponent<BaseDialog>() != null).Select(o => o.name));
			output.WriteLine("dialogs: " + (open.Length > 0 ? open : "none"));
		}
		foreach (GameObject go in Engine.AllObjects)
		{
			Text t = go.GetComponent<Text>();
			if (t != null && t.isActiveAndEnabled && t.text.Length > 0)
				output.WriteLine("text " + PathOf(go) + ": " + t.text.Replace("\n", "\\n"));
		}
		// Distinct drops repeated names, so objects sharing a name appear only once.
		string buttons = string.Join(", ", Engine.AllObjects.Where(o => o.activeInHierarchy && o.GetComponent<UnityEngine.EventSystems.IPointerClickHandler>() != null).Select(o => o.name).Distinct());
		output.WriteLine("buttons: " + buttons);
		PlayerState player = PlayerState.instances;
		if (player != null && player.gameObject.activeInHierarchy)
		{
			output.WriteLine("player " + player.name + " at " + player.transform.position + ", mode " + player.mode + ", state " + player.state);
		}
	}
}
