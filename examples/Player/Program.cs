using System;
using System.Globalization;
using UnityEngine;
using com.cytanor.InputManager;

public static class Program
{
	// Plays a scene as the editor's play mode, one standard input line at a time, until the input ends or the game quits.
	public static int Main(string[] args)
	{
		Action build;
		if (args.Length != 1 || !Scenes.byName.TryGetValue(args[0], out build))
		{
			Console.WriteLine("Usage: Player SCENE < input.txt; scenes: " + string.Join(", ", Scenes.byName.Keys));
			return 1;
		}
		Application.isEditor = true;
		Engine.Reset();
		build();
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
			Player.Run(line);
		return 0;
	}
}

/// <summary>
/// Plays one input line: device input, a call to the input manager, or frames followed by what the screen shows.
/// </summary>
public static class Player
{
	public static void Run(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return;
		int space = line.IndexOf(' ');
		string verb = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
		string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float x, y, z;
		int n;
		switch (verb)
		{
			case "key" when rest.Length > 0:
				Input.SetKey(rest, true);
				return;
			case "release" when rest.Length > 0:
				Input.SetKey(rest, false);
				return;
			case "mouse" when words.Length == 2 && Number(words[0], out x) && Number(words[1], out y):
				Input.mousePosition = new Vector3(x, y, 0);
				return;
			case "touch" when words.Length == 3 && int.TryParse(words[0], out n) && Number(words[1], out x) && Number(words[2], out y):
				Input.SetTouch(n, new Vector2(x, y));
				return;
			case "untouch" when words.Length == 1 && int.TryParse(words[0], out n):
				Input.EndTouch(n);
				return;
			case "accel" when words.Length == 3 && Number(words[0], out x) && Number(words[1], out y) && Number(words[2], out z):
				Input.acceleration = new Vector3(x, y, z);
				return;
			case "config" when rest.IndexOf('=') > 0:
				// The name is the words before the first word that holds '='.
				int cut = rest.LastIndexOf(' ', rest.IndexOf('='));
				if (cut < 0) break;
				string name = rest.Substring(0, cut);
				string config = GInputManager.configInterface(name, rest.Substring(cut + 1));
				Console.WriteLine("config " + name + ": " + (config ?? "null"));
				return;
			case "get" when rest.Length > 0:
				try
				{
					// One read: an input's button is its axis read as GInput.GetButton reads it (each input
					// implements one of the two); a Unity axis has no state that a second read advances.
					float axis = GInput.GetAxis(rest);
					bool button = GInputManager.getInterface(rest) != null ? axis != 0 : GInput.GetButton(rest);
					Console.WriteLine(rest + ": axis " + axis.ToString("0.####", CultureInfo.InvariantCulture) + ", button " + button);
				}
				catch (UnityException e)
				{
					Console.WriteLine("Error: " + e.Message);
				}
				return;
			case "slider" when words.Length >= 2 && Number(words[words.Length - 1], out x):
				GameObject slider = GameObject.Find(rest.Substring(0, rest.LastIndexOf(' ')));
				if (slider == null || slider.GetComponent<UISlider>() == null) break;
				slider.GetComponent<UISlider>().value = x;
				return;
			case "frames" when words.Length == 1 && int.TryParse(words[0], out n) && n >= 0:
				for (int i = 0; i < n; i++)
				{
					Engine.RunFrame();
					if (Application.quitRequested) return;
				}
				PrintScreen();
				return;
		}
		Console.WriteLine("Error: not understood, skipped: " + line);
	}

	static bool Number(string s, out float value) =>
		float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

	// The last frame's GUI controls, then each GUIText, then each object with its rotation, velocity, texture rectangle,
	// slider value, sprite name and line's point count.
	static void PrintScreen()
	{
		Console.WriteLine("-- frame " + Time.frameCount + (Screen.lockCursor ? " (cursor locked)" : string.Empty));
		foreach (GUI.Control c in GUI.controls)
			Console.WriteLine(c.kind + " " + c.rect + " \"" + c.text.Replace("\n", "\\n") + "\"");
		foreach (GameObject go in Engine.objects)
			if (go.activeSelf && go.guiText != null)
				Console.WriteLine("GUIText " + go.name + ":\n  " + go.guiText.text.TrimEnd().Replace("\n", "\n  "));
		foreach (GameObject go in Engine.objects)
		{
			string s = go.name + " " + go.transform.position + " rotation " + go.transform.eulerAngles;
			if (go.rigidbody != null) s += " velocity " + go.rigidbody.velocity;
			if (go.guiTexture != null) s += " texture " + go.guiTexture.pixelInset;
			if (go.GetComponent<UISlider>() != null) s += " slider " + go.GetComponent<UISlider>().value.ToString("0.###", CultureInfo.InvariantCulture);
			if (go.GetComponent<UISprite>() != null) s += " sprite " + go.GetComponent<UISprite>().spriteName;
			if (go.GetComponent<LineRenderer>() != null) s += " line points " + go.GetComponent<LineRenderer>().GetPointCount();
			Console.WriteLine(go.activeSelf ? s : s + " (inactive)");
		}
	}
}
