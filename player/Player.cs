// Stand-in for Unity's player: builds a scene, runs the frames, takes clicks and keys from standard input
// and prints what the screen shows. It holds no rule of the game.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
	private const float Frame = 0.02f;

	public static void Main(string[] args)
	{
		PlayerPrefs.Load("playerprefs.txt");
		Console.WriteLine(Start(args.Length > 0 ? args[0] : "0"));
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null && line != "quit")
			Console.WriteLine("> " + line + "\n" + Do(line));
		// Reached on every normal end, Application.Quit included, so preferences set during the
		// run are written back.
		PlayerPrefs.Save();
	}

	public static string Start(string scene)
	{
		Scenes.Register();
		if (int.TryParse(scene, out int index))
			SceneManager.LoadScene(index);
		else
			SceneManager.LoadScene(scene);
		Advance();
		return Screen();
	}

	public static string Do(string command)
	{
		// Only the first space splits, so an argument may hold spaces; a bare command gets an
		// empty argument.
		string[] words = command.Split(' ', 2);
		string argument = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "click":
				Click(argument);
				break;
			case "key":
				Input.Press(Enum.Parse<KeyCode>(argument, true));
				break;
			case "wait":
				// Runs the nearest whole number of frames: "wait 1" gives 50, and the half-frame
				// margin keeps float error from adding a 51st.
				for (float left = float.Parse(argument, CultureInfo.InvariantCulture); left > Frame / 2; left -= Frame)
					Advance();
				return Screen();
			case "dialog":
				AndroidJavaObject.Press(argument == "yes");
				break;
			default:
				return "unknown command: " + command;
		}
		Advance();
		return Screen();
	}

	// One frame, and one more where a scene was asked for, so that the new scene has started.
	private static void Advance()
	{
		while (Engine.Step(Frame))
		{
		}
	}

	private static void Click(string name)
	{
		// The first match in creation order wins; inactive and destroyed objects are passed over.
		var target = Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && (o.GetComponent<Button>() != null || o.GetComponent<Toggle>() != null));
		if (target == null)
			Console.WriteLine("no active button or toggle named " + name);
		target?.GetComponent<Button>()?.onClick.Invoke();
		var toggle = target?.GetComponent<Toggle>();
		if (toggle != null)
			toggle.isOn = !toggle.isOn;
	}

	private static string Screen()
	{
		var lines = Engine.TakeLog();
		foreach (var root in Engine.objects.Where(o => o.transform.parent == null).ToList())
			Show(root.transform, lines);
		if (AndroidJavaObject.shownDialog != null)
			lines.Add("dialog: " + AndroidJavaObject.shownDialog);
		return string.Join("\n", lines);
	}

	private static void Show(Transform transform, List<string> lines)
	{
		var shown = transform.gameObject;
		// An inactive object hides its whole subtree, as its children are not visited.
		if (!shown.activeSelf)
			return;
		var parts = new List<string>();
		var text = shown.GetComponent<Text>();
		if (text != null)
			parts.Add("\"" + text.text + "\"" + (text.color != default ? " " + text.color : ""));
		var sprite = shown.GetComponent<Image>()?.sprite ?? shown.GetComponent<SpriteRenderer>()?.sprite;
		if (sprite != null)
			parts.Add("[" + sprite.name + "]");
		var toggle = shown.GetComponent<Toggle>();
		if (toggle != null)
			parts.Add(toggle.isOn ? "on" : "off");
		if (shown.GetComponent<Button>() != null)
			parts.Add("button");
		// Objects with nothing to show get no line and no position, but their children are still
		// shown.
		if (parts.Count > 0 && transform.position != default)
			parts.Add("at " + transform.position);
		if (parts.Count > 0 && transform.eulerAngles != default)
			parts.Add("turned " + transform.eulerAngles);
		if (parts.Count > 0 && transform.localScale != new Vector3(1, 1, 1))
			parts.Add("scaled " + transform.localScale);
		if (parts.Count > 0)
			lines.Add(shown.name + ": " + string.Join(" ", parts));
		for (int i = 0; i < transform.childCount; i++)
			Show(transform.GetChild(i), lines);
	}
}
