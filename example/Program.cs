// The start: does the host's part for the game's scripts. It builds each scene, runs frames and
// takes typed commands, one a line (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Host.Boot(1280, 720, args.Length > 0 ? args[0] : null);
		string line;
		// Host.QuitRequested is tested before each read, so a quit raised during the last command
		// ends the loop without waiting for more input. End of input or a quit command also ends
		// it.
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null && Shell.Execute(line, Console.Out)) { }
	}
}

public static class Shell
{
	/// <summary>
	/// Invariant culture keeps the decimal point a dot whatever the machine's locale, so "0.5"
	/// always reads as one half.
	/// </summary>
	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Carries out one command; false for quit. A command that can't be carried out prints why.</summary>
	public static bool Execute(string line, TextWriter output)
	{
		// Empty entries are dropped, so extra spaces never shift the arguments. A blank line does
		// nothing and keeps the loop running.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		try
		{
			switch (w[0])
			{
				case "quit": return false;
				case "frames": Host.Frames(int.Parse(w[1])); break;
				case "click": Host.Click(Num(w[1]), Num(w[2])); break;
				case "hold": Host.Hold(Num(w[1]), Num(w[2]), int.Parse(w[3])); break;
				case "key":
					if (!Enum.TryParse(w[1], out KeyCode key)) { output.WriteLine("unknown key: " + w[1]); break; }
					// With no count given, 1 is passed, as in "key Escape".
					Host.Key(key, w.Length > 2 ? int.Parse(w[2]) : 1);
					break;
				case "axis": Host.SetAxis(w[1], Num(w[2])); break;
				case "tilt": Host.SetAcceleration(new Vector3(0, Num(w[1]), 0)); break;
				case "stick":
					PlayerPrefs.SetFloat("Positionx", Num(w[1]));
					PlayerPrefs.SetFloat("Positiony", Num(w[2]));
					break;
				case "hit":
					var a = Host.Newest(w[1]);
					var b = Host.Newest(w[2]);
					if (a == null || b == null) { output.WriteLine("no live object named " + (a == null ? w[1] : w[2])); break; }
					Host.Contact(a, b);
					Host.Frame();
					break;
				case "load":
					// A number loads by build index and anything else by scene name, as in "load
					// 2" or "load MainMenu". Two frames then run.
					if (int.TryParse(w[1], out int index)) Application.LoadLevel(index); else Application.LoadLevel(w[1]);
					Host.Frames(2);
					break;
				case "show": foreach (var d in Host.Shown) output.WriteLine(d); break;
				case "objects":
					foreach (var go in Host.Objects) output.WriteLine(go.name + " " + go.tag + " " + (go.activeInHierarchy ? "active" : "inactive") + " " + go.transform.position);
					break;
				default: output.WriteLine("unknown command: " + w[0]); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
		{
			// A missing argument or a number that does not parse lands here, and the loop goes on.
			// Other exceptions are not caught.
			output.WriteLine("cannot read: " + line);
		}
		return true;
	}
}
