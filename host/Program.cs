// The start: does Unity's part. It creates the first scene's object with Initialize, runs the frame
// loop, stands in for the scenes, and reads a player's commands from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Main plugs Scenes.Load into the engine before creating Initialize, runs frames, then handles one
/// command per line of standard input until quit, end of input or an application quit. Run applies
/// a command and lets frames pass so its tweens and callbacks finish before the next line is read.
/// Any exception a command throws is printed, and the loop goes on.
/// </summary>
public static class Program
{
	/// <summary>
	/// Seconds of frames run after a command, so its effects have settled before the next one.
	/// </summary>
	const float SettleTime = 0.5f;

	public static void Main(string[] args)
	{
		Engine.SceneLoader = Scenes.Load;
		new GameObject("Initialize").AddComponent<Initialize>();
		Engine.Run(SettleTime);
		string line;
		while (!Application.isQuitting && (line = Console.ReadLine()) != null)
		{
			// At most three pieces, so "set Name hello world" keeps "hello world" whole as the
			// value.
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			if (words[0] == "quit") break;
			try
			{
				Run(words);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
		Engine.Broadcast("OnApplicationQuit", null);
	}

	static void Run(string[] words)
	{
		string argument = words.Length > 1 ? string.Join(" ", words.Skip(1)) : "";
		switch (words[0])
		{
			case "tap":
				UICamera.Tap(Find(argument));
				Engine.Run(SettleTime);
				// The tap's transition finishes (the UI camera takes input again) before the next command.
				for (float t = 0f; t < 5f && UICamera.current != null && !UICamera.current.enabled; t += Engine.FrameTime) Engine.Step();
				break;
			case "set":
				GameObject target = Find(words[1]);
				string value = words.Length > 2 ? words[2] : "";
				// An input field gets the text as typed. Otherwise the object must have a progress
				// bar, and the value is parsed with a dot, as in 0.5.
				if (target.GetComponent<UIInput>() != null) target.GetComponent<UIInput>().value = value;
				else target.GetComponent<UIProgressBar>().value = float.Parse(value, CultureInfo.InvariantCulture);
				Engine.Run(SettleTime);
				break;
			case "wait":
				Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
				break;
			case "screen":
				Screen();
				break;
			case "pause":
			case "resume":
				Engine.Broadcast("OnApplicationPause", words[0] == "pause");
				Engine.Run(SettleTime);
				break;
			default:
				Console.WriteLine("commands: tap NAME, set NAME VALUE, wait SECONDS, screen, pause, resume, quit");
				break;
		}
	}

	static GameObject Find(string name)
	{
		// The first object passing any of the three tests wins, in the order FindObjectsOfType
		// returns, so an exact path is not preferred over another object with that bare name.
		// "Menu/Play" matches "UI Root/Menu/Play" by its ending.
		GameObject found = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
			.FirstOrDefault(g => Path(g) == name || g.name == name || Path(g).EndsWith("/" + name));
		if (found == null) throw new Exception("nothing active is named " + name);
		return found;
	}

	static string Path(GameObject go)
	{
		return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
	}

	static void Screen()
	{
		object state = UIController.Instance.StateMachine == null ? null : UIController.Instance.StateMachine.currentState;
		Console.WriteLine("screen: " + (state == null ? "none" : state.GetType().Name));
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
			if (label.enabled && label.alpha > 0f && !string.IsNullOrEmpty(label.text)) Console.WriteLine(Path(label.gameObject) + ": " + label.text);
	}
}
