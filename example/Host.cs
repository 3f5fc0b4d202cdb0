// The start: does the Unity player's part for the game's two scenes. It registers the scenes built in
// code, loads build index 0, reads commands from standard input (or a test's calls), runs frames of 1/60 s
// and prints what the screen would show. It ends at the end of its input or once Application.Quit was called.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
	const float FrameTime = 1f / 60;
	Vector3 mouse;
	bool held;

	public static void Main(string[] args)
	{
		Host host = new Host(args.Length > 0 ? int.Parse(args[0]) : (int?)null);
		string line;
		while (!Player.QuitCalled && (line = Console.ReadLine()) != null) host.Execute(line);
	}

	/// <param name="seed">Given to Random.InitState, when there is one.</param>
	public Host(int? seed)
	{
		Player.Reset();
		if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
		Scenes.Register();
		Player.Load(0);
	}

	/// <summary>The active object of that name, "(Clone)" left off; with activeOnly false, any object.</summary>
	public static GameObject Find(string name, bool activeOnly = true)
	{
		return Player.Objects(activeOnly).FirstOrDefault(o => o.name == name || o.name == name + "(Clone)");
	}

	/// <summary>Runs one command line: wait, click, drag, press, activate or show.</summary>
	public void Execute(string line)
	{
		string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string command = words[0] + " " + (words.Length - 1);
		if (command == "wait 1" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
			Frames((int)Math.Round(seconds / FrameTime));
		else if (command == "click 1" || command == "drag 2")
			Drag(words[1], words[words.Length - 1]);
		else if (command == "press 1")
			Press(words[1]);
		else if (command == "activate 1")
		{
			GameObject target = Find(words[1], false);
			if (target == null) Console.WriteLine("no object " + words[1]);
			else target.SetActive(true);
		}
		else if (command == "show 0")
			foreach (GameObject root in Player.Roots) Print(root, 0);
		else if (command == "show 1" && Target(words[1], out GameObject shown))
			Print(shown, 0);
		else if (command != "show 1")
			Console.WriteLine("unknown command: " + line.Trim());
	}

	void Frames(int count)
	{
		for (int i = 0; i < count && !Player.QuitCalled; i++) Player.Frame(FrameTime, mouse, held);
	}

	static bool Target(string name, out GameObject target)
	{
		target = Find(name);
		if (target == null) Console.WriteLine("no active object " + name);
		return target != null;
	}

	static Vector3 ScreenPoint(GameObject target)
	{
		return Camera.main.WorldToScreenPoint(target.transform.position);
	}

	/// <summary>Presses the mouse on the object and holds it there for a frame.</summary>
	public void Grab(GameObject target)
	{
		mouse = ScreenPoint(target);
		held = true;
		Frames(1);
	}

	// Presses the mouse at FROM, moves it over a few frames and lets it go at TO; a click is a drag onto itself.
	void Drag(string fromName, string toName)
	{
		if (!Target(fromName, out GameObject from) | !Target(toName, out GameObject to)) return;
		Grab(from);
		Vector3 start = mouse;
		int steps = from == to ? 0 : 4;
		for (int i = 1; i <= steps; i++)
		{
			mouse = Vector3.Lerp(start, ScreenPoint(to), i / (float)steps);
			Frames(1);
		}
		mouse = ScreenPoint(to);
		held = false;
		Frames(1);
	}

	void Press(string name)
	{
		GameObject button = Find(name, false);
		if (button == null || !Scenes.Buttons.ContainsKey(name))
		{
			Console.WriteLine("no button " + name);
			return;
		}
		if (!button.activeInHierarchy)
		{
			Console.WriteLine(name + " isn't shown");
			return;
		}
		try { Scenes.Buttons[name](); }
		catch (Exception e) { Player.Report(e, name); }
		Frames(1);
	}

	static void Print(GameObject shown, int depth)
	{
		if (!shown.activeSelf) return;
		Image image = shown.GetComponent<Image>();
		Console.WriteLine(new string(' ', 2 * depth) + shown.name + " at " + shown.transform.position + " rot " + shown.transform.eulerAngles
			+ (image == null ? "" : string.Format(CultureInfo.InvariantCulture, " alpha {0:F2} fill {1:F2}", image.color.a, image.fillAmount)));
		foreach (Transform child in shown.transform) Print(child.gameObject, depth + 1);
	}
}
