// The start: does Unity's part for the game's scripts and no more. It registers the two scenes
// and the assets (Scenes.cs), loads scene 0, runs its first frame, then reads one command a line
// from standard input:
//   wait SECONDS | send OBJECT METHOD [ARG] | swipe | tilt X | show [OBJECT]
// LEVEL, the first argument (default 0), is the race level: it stands in for a level menu.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Command(line);
		}
	}

	public static void Start(int level)
	{
		Engine.Reset();
		UserPrefs.currentLevel = level;
		Scenes.Register();
		Engine.LoadScene(0);
		// As in Unity, the first frame (Start) runs before any touch.
		Engine.Run(0.02f);
	}

	public static void Command(string line)
	{
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return;
		Engine.Print("> " + line.Trim());
		switch (words[0])
		{
			case "wait":
				Engine.Run(Number(words[1]));
				break;
			case "send":
				Send(words[1], words[2], words.Length > 3 ? words[3] : null);
				break;
			case "swipe":
				Input.Swipe();
				break;
			case "tilt":
				Input.acceleration = new Vector3(Number(words[1]), 0, 0);
				break;
			case "show":
				string name = line.Trim().Substring(4).Trim();
				GameObject root = name.Length > 0 ? GameObject.Find(name) : null;
				Console.Write(name.Length > 0 && root == null ? "no active object " + name + "\n" : Engine.Screen(root));
				break;
			default:
				Engine.Print("unknown command: " + words[0]);
				break;
		}
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// A touch reaches an object unless a CanvasGroup over it blocks touches, as Unity's UI does.
	static void Send(string name, string method, string arg)
	{
		GameObject target = GameObject.Find(name);
		if (target == null)
		{
			Engine.Print("no active object " + name);
			return;
		}
		for (Transform t = target.transform; t != null; t = t.parent)
		{
			CanvasGroup group = t.gameObject.GetComponent<CanvasGroup>();
			if (group != null && !group.blocksRaycasts)
			{
				Engine.Print(name + " takes no touches now");
				return;
			}
		}
		object value = null;
		if (arg != null)
		{
			value = int.TryParse(arg, out int n) ? n : (object)GameObject.Find(arg);
			if (value == null)
			{
				Engine.Print("no active object " + arg);
				return;
			}
		}
		target.SendMessage(method, value);
		Engine.Flush();
	}
}
