// The host: plays the Unity player's part. Reads one command a line and runs a frame after each:
// load NAME, click PATH, key Escape|Menu, home, screen W H, show.
using System;
using UnityEngine;

class Program
{
	static void Main()
	{
		string Line;
		while ((Line = Console.ReadLine()) != null)
		{
			string[] Words = Line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// A blank line is skipped and gets no frame.
			if (Words.Length == 0) continue;
			// A command that throws is reported, and the frame below still runs, so the changes it
			// made before failing get their frame.
			try { Run(Words); }
			catch (Exception E) { Console.WriteLine("error: " + E.Message); }
			Player.Frame();
		}
	}

	static void Run(string[] Words)
	{
		// Arguments are read without a length check, so a command missing its argument throws
		// IndexOutOfRangeException, which Main prints as an error.
		switch (Words[0])
		{
			case "load": Application.LoadLevel(Words[1]); break;
			case "click": Player.Click(GameObject.Find(Words[1])); break;
			// Takes a KeyCode name such as Escape; an unknown name throws and is printed by Main.
			case "key": Input.Key = Enum.Parse<KeyCode>(Words[1]); break;
			case "home": foreach (GameObject G in Player.All()) G.SendMessage("OnApplicationPause", true); break;
			case "screen": Screen.width = int.Parse(Words[1]); Screen.height = int.Parse(Words[2]); break;
			case "show": foreach (Transform Root in Player.Roots) Show(Root, 0); break;
			default: Console.WriteLine("unknown command: " + Words[0]); break;
		}
	}

	/// <summary>
	/// Prints one line per object, indented two spaces per level, then recurses into the children
	/// in order. At depth 1, an inactive object with a sprite prints as "  Name (inactive)
	/// [spriteName fillAmount]".
	/// </summary>
	static void Show(Transform Node, int Depth)
	{
		GameObject G = Node.gameObject;
		string Text = new string(' ', Depth * 2) + G.name + (G.activeSelf ? "" : " (inactive)");
		UILabel Label = G.GetComponent<UILabel>();
		if (Label != null) Text += " \"" + Label.text + "\"";
		UISprite Sprite = G.GetComponent<UISprite>();
		if (Sprite != null) Text += " [" + Sprite.spriteName + " " + Sprite.fillAmount + "]";
		// Scale is printed only when it differs from (1, 1, 1).
		if (!Node.localScale.Equals(new Vector3(1, 1, 1))) Text += " scale " + Node.localScale;
		Console.WriteLine(Text);
		foreach (Transform Child in Node) Show(Child, Depth + 1);
	}
}
