/*
 * Runs the launcher headless from console commands. Main builds the scene and reads stdin lines on
 * a background thread into a blocking queue. The main loop takes at most one command per frame,
 * then steps the engine and sleeps about 16 ms. A wait command holds back later commands for the
 * given seconds while frames keep running. Run dispatches all other commands, and Show prints the
 * active hierarchy.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public static class Program
{
	private static readonly BlockingCollection<string> commands = new BlockingCollection<string>();

	public static void Main(string[] args)
	{
		// The first argument, if given, sets the data folder; otherwise a Launcher_Data folder
		// beside the executable is used.
		Application.dataPath = args.Length > 0 ? Path.GetFullPath(args[0]) : Path.Combine(AppContext.BaseDirectory, "Launcher_Data");
		Application.version = "1.0.0";
		LauncherScene.Build();
		new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				commands.Add(line.Trim());
			}
			// End of input queues quit, so a piped script also ends the program.
			commands.Add("quit");
		}) { IsBackground = true }.Start();
		Stopwatch waiting = new Stopwatch();
		double waitSeconds = 0;
		while (!Application.quitRequested)
		{
			string command;
			// A command is taken only once the current wait has elapsed; with waitSeconds at 0
			// this holds at once.
			if (waiting.Elapsed.TotalSeconds >= waitSeconds && commands.TryTake(out command))
			{
				// This is cleared first because TryParse runs only for wait commands: wait 1.5
				// pauses for 1.5 s, while an unparsable wait falls through to the help text in
				// Run.
				waitSeconds = 0;
				if (command.StartsWith("wait ") && double.TryParse(command.Substring(5), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out waitSeconds))
				{
					waiting.Restart();
				}
				else
				{
					Run(command);
				}
			}
			Engine.RunFrame();
			Thread.Sleep(16);
		}
	}

	private static void Run(string command)
	{
		string verb = command.Split(' ')[0];
		string rest = command.Substring(verb.Length).Trim();
		switch (verb)
		{
			case "":
				break;
			case "show":
				foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
				{
					Show(root, 0);
				}
				break;
			case "click":
				// FindObjectsOfType returns only active objects, so buttons in hidden popups are
				// reported as missing; the first button with a matching name wins.
				Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == rest);
				if (button == null)
				{
					Console.WriteLine("> no active button named " + rest);
				}
				else if (!button.interactable)
				{
					Console.WriteLine("> " + rest + " is not clickable");
				}
				else
				{
					button.onClick.Invoke();
				}
				break;
			case "type":
				// A field matches when rest starts with its name and a space, and the remainder
				// becomes its text, so type password abc enters abc.
				TMP_InputField field = UnityEngine.Object.FindObjectsOfType<TMP_InputField>().FirstOrDefault(f => rest.StartsWith(f.name + " "));
				if (field == null)
				{
					Console.WriteLine("> no active input field in: " + rest);
				}
				else
				{
					field.text = rest.Substring(field.name.Length + 1);
				}
				break;
			case "key":
				string[] keys = rest.ToLower().Split('+');
				Keyboard k = Keyboard.current;
				// Only shift, ctrl and F3 are known; any other key name is dropped before Press.
				k.Press(keys.Select(key => key == "shift" ? k.leftShiftKey : key == "ctrl" ? k.ctrlKey : key == "f3" ? k.f3Key : null).Where(key => key != null).ToArray());
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				Console.WriteLine("> commands: show | click <name> | type <name> <text> | key F3 | key shift+F3 | wait <seconds> | quit");
				break;
		}
	}

	private static void Show(Transform t, int depth)
	{
		// An inactive object hides its whole subtree.
		if (!t.gameObject.activeSelf)
		{
			return;
		}
		string line = "";
		Button button = t.GetComponent<Button>();
		if (button != null)
		{
			line += button.interactable ? " [button]" : " [button, not clickable]";
		}
		TMP_Text text = t.GetComponent<TMP_Text>();
		if (text != null && text.text != "")
		{
			line += " \"" + text.text.Replace("\n", "\\n") + "\"";
		}
		Image image = t.GetComponent<Image>();
		// The fill is printed only for Images whose names end in Progress.
		if (image != null && t.name.EndsWith("Progress"))
		{
			line += " progress " + Mathf.Round(image.fillAmount * 100f) + "%";
		}
		if (line != "")
		{
			Console.WriteLine(new string(' ', depth * 2) + t.name + ":" + line);
		}
		foreach (Transform child in t)
		{
			Show(child, depth + 1);
		}
	}
}
