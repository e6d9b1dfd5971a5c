// The start, doing the engine's part: it builds level 0 on a 480x320 screen and plays it at 60
// frames a second from typed commands, one a line, until `quit` or the end of input.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// One frame's length; all time passes in whole frames of this size.
	/// </summary>
	public const float Step = 1f / 60f;

	public static void Main(string[] args)
	{
		Start(args.Contains("tilt"));
		string line;
		// Ends on Application.Quit, at end of input, or on a typed quit; quit is printed in each
		// case.
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Command(line);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("commands: wait S, click X Y, key NAME, axis H V, tilt X Y Z, show, quit");
			}
		}
		Console.WriteLine("quit");
	}

	public static void Start(bool tilt)
	{
		Scenes.useAccelerometer = tilt;
		UnityEngine.Screen.width = 480;
		UnityEngine.Screen.height = 320;
		// Set before Engine.Load, which calls it at once and again on every later
		// Application.LoadLevel.
		Engine.LoadLevel = level =>
		{
			Console.WriteLine("load level " + level);
			Scenes.Build(level);
		};
		Engine.Load(0);
	}

	public static void Command(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Reads the i-th number after the command word in invariant culture: click 10 20 gives
		// n(0) = 10 and n(1) = 20.
		Func<int, float> n = i => float.Parse(w[i + 1], CultureInfo.InvariantCulture);
		switch (w.Length == 0 ? "" : w[0])
		{
			case "wait": Wait(n(0)); break;
			case "click": Click(n(0), n(1)); break;
			case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
			case "axis":
				Input.axes["Horizontal"] = n(0);
				Input.axes["Vertical"] = n(1);
				break;
			case "tilt": Input.acceleration = new Vector3(n(0), n(1), n(2)); break;
			case "show": Console.Write(Show()); break;
			case "": break;
			default: throw new FormatException();
		}
	}

	public static void Frame()
	{
		Engine.Frame(Step);
		// Clicks and keys last one frame; axes and tilt stay until a command changes them.
		Input.mouseDown = Input.mouseUp = false;
		Input.keyUp = KeyCode.None;
	}

	public static void Wait(float seconds)
	{
		// The frame count is seconds over Step, rounded: wait 1 runs 60 frames, and wait 0.005
		// runs none.
		for (int i = 0; i < Mathf.Round(seconds / Step) && !Engine.quit; i++) Frame();
	}

	/// <summary>Pressed on the next frame, released on the one after.</summary>
	public static void Click(float x, float y)
	{
		Input.mouse = new Vector2(x, y);
		Input.mouseDown = true;
		Frame();
		Input.mouseUp = true;
		Frame();
	}

	public static void Key(KeyCode key)
	{
		// The key is released on the second frame, so a key costs two frames, like a click.
		Frame();
		Input.keyUp = key;
		Frame();
	}

	/// <summary>The screen, and the sounds and animations started since the last show.</summary>
	public static string Show()
	{
		StringBuilder s = new StringBuilder("level " + Engine.level + "\n");
		foreach (GUITexture t in Engine.All<GUITexture>())
			s.AppendFormat("texture {0}: {1} at {2} colour {3}\n", t.gameObject.name, t.texture == null ? "none" : t.texture.name, t.pixelInset, t.color);
		foreach (GUIText t in Engine.All<GUIText>())
			s.AppendFormat("text {0}: \"{1}\"\n", t.gameObject.name, t.text);
		foreach (Renderer r in Engine.All<Renderer>().Where(r => r.enabled))
			s.AppendFormat("{0} {1} at {2}\n", r.GetType().Name, r.gameObject.name, r.transform.position);
		// GUI lines show only the last frame's OnGUI, while the engine log gathers over all frames
		// until it is cleared below.
		foreach (string g in GUI.list.Select(g => "gui " + g).Concat(Engine.log))
			s.Append(g + "\n");
		Engine.log.Clear();
		return s.ToString();
	}
}
