/*
 * Drives the game from standard input: Main installs the levels, loads the menu and runs one
 * frame, then turns each command line into held input, GUI state or a direct object edit, followed
 * by one frame. Step runs that frame and prints the drawn text only when it differs from the last
 * screen kept in screen, then the frame's log.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part: loads the levels, runs the frames, and is the keyboard, mouse and screen
/// as text. Reads one command a line; see README.md.
/// </summary>
public static class Program
{
	static string screen = "";

	public static void Main()
	{
		Levels.Install();
		Engine.Load("MainMenu");
		Step();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			// Everything after the command word with inner spaces kept, so "click PLAY GAME" holds
			// the full button text.
			var rest = line.Substring(line.IndexOf(words[0]) + words[0].Length).Trim();
			var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
			// Invariant culture, so "0.5" parses whatever the machine's locale.
			float Number(int i) => float.Parse(words[i], System.Globalization.CultureInfo.InvariantCulture);
			try
			{
				switch (words[0])
				{
					case "click": GUI.click = rest; break;
					case "key": Input.keys.Add(Enum.Parse<KeyCode>(rest)); break;
					case "axis": Input.axes[words[1]] = Number(2); break;
					case "slider": GUI.slider = Number(1); break;
					case "send": target.SendMessage(words[2], words.Length > 3 ? words[3] : null); break;
					case "move": target.transform.position = new Vector3(Number(2), Number(3), Number(4)); break;
					case "set":
						var component = target.components.First(c => c.GetType().GetField(words[2]) != null);
						var field = component.GetType().GetField(words[2]);
						// Convert rounds to the field's type: 3.7 into an int field gives 4.
						field.SetValue(component, Convert.ChangeType(Number(3), field.FieldType));
						break;
					case "hit": target.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(Number(2), 0, 0) }); break;
					// The continue skips Step, so show prints without running a frame.
					case "show": Show(GameObject.Find(rest)); continue;
					// Runs n - 1 frames here and the Step after the switch makes n, so "frames 3"
					// runs three and "frames 0" still runs one.
					case "frames": for (int i = 1; i < Number(1); i++) Step(); break;
					default: Console.WriteLine("unknown command: " + words[0]); continue;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("cannot: " + line + " (" + e.Message + ")");
				continue;
			}
			Step();
		}
	}

	/// <summary>One frame; then what it drew, where that changed, and what was printed, identical lines once with their count.</summary>
	static void Step()
	{
		Engine.Frame();
		var drawn = string.Join("\n", GUI.drawn.Select(d => "| " + d));
		if (drawn != screen)
			Console.WriteLine((screen = drawn) == "" ? "| (nothing drawn)" : drawn);
		// Repeated log lines print once with their count, in first-seen order.
		foreach (var g in Engine.log.GroupBy(l => l))
			Console.WriteLine(g.Count() > 1 ? $"{g.Key} ({g.Count()}x)" : g.Key);
		Engine.log.Clear();
	}

	static void Show(GameObject go)
	{
		Console.WriteLine($"{go.name}: position {go.transform.position}, rotation {go.transform.rotation}");
		// Skip(1) leaves out the Transform, which the GameObject constructor adds first.
		foreach (var c in go.components.Skip(1))
			Console.WriteLine($"  {c.GetType().Name}: " + string.Join(", ", c.GetType().GetFields().Select(f => f.Name + "=" + Value(f.GetValue(c)))));
	}

	static string Value(object v) => v is Array a ? "[" + string.Join(" ", a.Cast<object>().Select(Value)) + "]" : v is UnityEngine.Object o ? o.name : v?.ToString();
}
