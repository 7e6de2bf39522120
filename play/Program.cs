// The start: does the Unity player's part. It loads a scene of the build, then runs frames and feeds
// them input from commands typed one a line (README.md lists them).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// Scenes must be registered first, since Boot looks the scene name up in their list.
		Scenes.Register();
		try
		{
			// Defaults to MainMenu; a name missing from the build makes Boot throw, and the
			// program returns 1.
			Engine.Boot(args.Length > 0 ? args[0] : "MainMenu");
		}
		catch (ArgumentException e)
		{
			Console.WriteLine(e.Message);
			return 1;
		}
		Print();
		string line;
		while (!Engine.QuitCalled && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Run(line.Trim());
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("? " + e.Message);
			}
		}
		if (Engine.QuitCalled)
			Console.WriteLine("Application.Quit was called: the game quit.");
		return 0;
	}

	static void Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// The text after the command word, so "click BUY 2" gives "BUY 2"; an empty line never
		// reads w[0].
		string rest = line.Length > 0 ? line.Substring(w[0].Length).Trim() : line;
		switch (w.FirstOrDefault())
		{
			case null:
				return;
			case "frames":
				Frames(w.Length > 1 ? int.Parse(w[1]) : 1);
				return;
			case "click":
				// A number as the first argument means x and y, so "click 100 200" clicks (100,
				// 200); otherwise rest names a drawn control and a trailing integer picks one, so
				// "click BUY 2" clicks the second BUY.
				if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
					Engine.Click(x, Number(w[2]));
				else if (!(w.Length > 2 && int.TryParse(w[^1], out int k) ? Engine.ClickControl(rest.Substring(0, rest.LastIndexOf(' ')).TrimEnd(), k) : Engine.ClickControl(rest)))
				{
					Console.WriteLine("no control \"" + rest + "\" was drawn in the last frame");
					return;
				}
				// The click is only queued; the OnGUI of the frame run here takes it.
				Frames(1);
				return;
			case "touch":
				// The form is touch x y phase, then an optional delta; missing words throw
				// IndexOutOfRangeException.
				Engine.TouchAt(new Vector2(Number(w[1]), Number(w[2])), Enum.Parse<TouchPhase>(w[3], true), w.Length > 5 ? new Vector2(Number(w[4]), Number(w[5])) : new Vector2(0, 0));
				Frames(1);
				return;
			case "key":
				Engine.HoldKey(Enum.Parse<KeyCode>(w[1], true));
				Frames(1);
				return;
			case "send":
				// Only active objects are found here; set and inspect also reach inactive ones
				// through Named.
				GameObject target = GameObject.Find(w[1]) ?? throw new ArgumentException("no active object " + w[1]);
				if (w.Length > 3)
					target.SendMessage(w[2], Value(string.Join(" ", w.Skip(3))));
				else
					target.SendMessage(w[2]);
				return;
			case "set":
				Set(Named(w[1]), w[2], string.Join(" ", w.Skip(3)));
				return;
			case "inspect":
				Inspect(Named(rest));
				return;
			case "prefs":
				foreach (var pref in Engine.Prefs)
					Console.WriteLine(pref.Key + " = " + pref.Value);
				return;
			default:
				Console.WriteLine("unknown command " + w[0] + ": frames, click, touch, key, send, set, inspect, prefs, quit");
				return;
		}
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	static object Value(string text)
	{
		// An integer is tried first, so "3" goes as int 3, "2.5" as float and other text as
		// string.
		if (int.TryParse(text, out int i))
			return i;
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
			return f;
		return text;
	}

	static GameObject Named(string name)
	{
		return Engine.Objects.FirstOrDefault(go => go.name == name) ?? throw new ArgumentException("no object " + name);
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n && !Engine.QuitCalled; i++)
			Engine.Frame();
		Print();
	}

	static void Print()
	{
		// loadedLevel indexes the registration order, so level 1 prints SniperMap1.
		Console.WriteLine("level " + Application.loadedLevel + " " + Engine.SceneNames.ElementAt(Application.loadedLevel) + ", time scale " + Time.timeScale);
		foreach (DrawnControl control in Engine.Drawn)
			Console.WriteLine("  " + control);
	}

	static void Set(GameObject go, string field, string text)
	{
		foreach (Component c in go.GetComponents<Component>())
		{
			// The first component with a public field of that name takes the value, converted to
			// the field's type: "set Score ScoreCount 50" stores int 50.
			FieldInfo f = c.GetType().GetField(field);
			if (f != null)
			{
				f.SetValue(c, Convert.ChangeType(text, f.FieldType, CultureInfo.InvariantCulture));
				Console.WriteLine(c.GetType().Name + "." + field + " = " + Show(f.GetValue(c)));
				return;
			}
		}
		Console.WriteLine("no public field " + field + " on " + go.name);
	}

	static void Inspect(GameObject go)
	{
		Console.WriteLine(go.name + (go.activeSelf ? " active" : " inactive") + ", tag " + go.tag + ", position " + go.transform.position + ", euler angles " + go.transform.eulerAngles);
		if (go.renderer != null)
			Console.WriteLine("  Renderer " + (go.renderer.enabled ? "enabled" : "disabled") + ", texture " + Show(go.renderer.material.mainTexture));
		// Transform and Renderer are left out since the line above shows them.
		foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform || c is Renderer)))
		{
			Console.WriteLine("  " + c.GetType().Name);
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				Console.WriteLine("    " + f.Name + " = " + Show(f.GetValue(c)));
		}
	}

	static string Show(object value)
	{
		// Array elements are shown one by one, Unity objects by name, a GUIStyle by its font size
		// and null as none.
		if (value is Array array)
			return "[" + string.Join(", ", array.Cast<object>().Select(Show)) + "]";
		if (value is UnityEngine.Object obj)
			return obj.name;
		if (value is GUIStyle style)
			return "GUIStyle fontSize " + style.fontSize;
		return value?.ToString() ?? "none";
	}
}
