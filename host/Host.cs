// The start: does Unity's part for the game's scripts. It builds the first scene, registers the
// scenes by name with their root objects, runs frames and reads typed commands, one a line:
//   send <object> <message> [argument]   a click (what NGUI's UIButtonMessage does), then a frame
//   wait <seconds>                       runs that many seconds of frames
//   key escape                           the back key, for one frame
//   screen                               prints the screen
//   quit                                 ends
// After each command it prints the screen: every active label (its path and text) and the sprite
// name of every active sprite. Debug.Log lines go to standard error.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
	public static void Main()
	{
		Start();
		Run(Console.In, Console.Out);
	}

	/// <summary>Registers the scenes and loads the first one, as the player does at its start.</summary>
	public static void Start()
	{
		Player.Reset();
		Player.RegisterScene("Start", BuildFirstScene);
		foreach (string scene in new[] { "UserLogin", "Scence", "Game", "MiniGame" })
		{
			string name = scene;
			Player.RegisterScene(name, () => new GameObject(name));
		}
		Player.LoadFirstScene();
		Player.Frame();
	}

	/// <summary>The first scene: the managers' object, kept across scenes.</summary>
	static void BuildFirstScene()
	{
		var control = new GameObject("ControlManager");
		control.AddComponent<EventManager>();
		UnityEngine.Object.DontDestroyOnLoad(control);
	}

	public static void Run(TextReader input, TextWriter output)
	{
		PrintScreen(output);
		string line;
		while ((line = input.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			output.WriteLine("> " + line.Trim());
			switch (words[0])
			{
				case "quit":
					return;
				case "wait":
					Player.RunSeconds(words.Length > 1 ? float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) : 1);
					break;
				case "key":
					if (words.Length > 1 && words[1] == "escape") { Input.Press(KeyCode.Escape); Player.Frame(); }
					else output.WriteLine("unknown key");
					break;
				case "send":
					if (words.Length < 3) { output.WriteLine("usage: send <object> <message> [argument]"); break; }
					GameObject target = GameObject.Find(words[1]);
					if (target == null) { output.WriteLine("no active object " + words[1]); break; }
					target.SendMessage(words[2], words.Length > 3 ? words[3] : null, SendMessageOptions.DontRequireReceiver);
					Player.Frame();
					break;
				case "screen":
					break;
				default:
					output.WriteLine("unknown command " + words[0]);
					continue;
			}
			PrintScreen(output);
		}
	}

	public static void PrintScreen(TextWriter output)
	{
		output.WriteLine("--- screen: scene " + Application.loadedLevelName + ", " + Time.time.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + " s");
		foreach (GameObject go in Player.Roots().SelectMany(Player.Tree).Where(g => g.activeInHierarchy))
		{
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.enabled) output.WriteLine("label " + Path(go) + ": " + label.text);
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null && sprite.enabled) output.WriteLine("sprite " + Path(go) + ": " + sprite.spriteName);
		}
		output.Flush();
	}

	static string Path(GameObject go)
	{
		return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
	}
}
