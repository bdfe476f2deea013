// The example host: loads the scene, runs the frame loop and turns typed commands, one a line, into the
// taps, touches and keys that the game's scripts read; "show" prints what the screen shows.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Scene scene = Scene.Load();
		Engine.Step();
		string line;
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0 && !words[0].StartsWith("#"))
				Command(scene, words);
		}
	}

	static void Command(Scene scene, string[] words)
	{
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "click":
			case "press":
				// A tap reaches only a button on the screen.
				GameObject button = Shown(scene.ui.transform, arg);
				if (button == null)
					Console.WriteLine(arg + " is not on the screen");
				else if (words[0] == "click")
					Click(scene.ui, button);
				else
					Press(scene.ui, button, true);
				break;
			case "release":
				// A finger lifts wherever the button has gone since.
				Transform held = scene.ui.transform.Find("GameUI/" + arg);
				if (held)
					Press(scene.ui, held.gameObject, false);
				else
					Console.WriteLine(arg + " is not held");
				break;
			case "touch":
				Engine.Touch(float.Parse(arg, CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
				break;
			case "untouch":
				Engine.Untouch();
				break;
			case "key":
				Engine.PressKey(Enum.Parse<KeyCode>(arg));
				break;
			case "wait":
				Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
				return;
			case "show":
				Show(scene);
				return;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				return;
		}
		// Each tap, press, release or key lasts at least one frame.
		Engine.Step();
	}

	/// <summary>Calls what the scene's button calls.</summary>
	static void Click(GameUI ui, GameObject button)
	{
		switch (button.name)
		{
			case "Play": ui.OnPlayClick(); break;
			case "More": ui.MoreGame(); break;
			case "Gift": ui.Gift(); break;
			case "Music": ui.Music(); break;
			case "Pause": ui.OnPauseClick(); break;
			case "Resume": ui.OnResumeClick(); break;
			case "Menu": ui.OnMenuClick(); break;
			case "Restart": ui.OnRestartClick(); break;
			case "Ward": button.transform.parent.GetComponent<BackWard>().OnClick(button); break;
			case "Next": ui.Next(); break;
			case "Back": ui.OnBackToMain(); break;
			case "replay": ui.OnReplay(); break;
			default:
				if (button.name.StartsWith("button"))
					ui.stageLevel(button);
				else
					Console.WriteLine(button.name + " is not a button");
				break;
		}
	}

	static void Press(GameUI ui, GameObject button, bool down)
	{
		switch (button.name)
		{
			case "Acc": if (down) ui.OnAccDown(); else ui.OnAccUp(); break;
			case "Brake": if (down) ui.OnBrakeDown(); else ui.OnBrakeUp(); break;
			case "Action": if (down) ui.OnTouch(button); else ui.OnWheelOut(button); break;
			default: Console.WriteLine(button.name + " is not held"); break;
		}
	}

	/// <summary>The first active object of that name below t, looking at each object before its children.</summary>
	static GameObject Shown(Transform t, string name)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			if (!c.gameObject.activeSelf) continue;
			if (c.name == name) return c.gameObject;
			GameObject found = Shown(c, name);
			if (found != null) return found;
		}
		return null;
	}

	static void Show(Scene scene)
	{
		ShowBelow(scene.ui.transform, "");
		VehicleControl car = scene.car;
		Console.WriteLine("lives " + GameUI.lifeNum + ", minimap " + (scene.minimap.gameObject.activeSelf ? "shown" : "hidden"));
		Console.WriteLine("car at " + car.transform.position + ", speed " + car.speed.ToString("F1", CultureInfo.InvariantCulture)
			+ ", gear " + car.currentGear + ", steer " + car.steer.ToString("F2", CultureInfo.InvariantCulture)
			+ ", wheel " + scene.ui.transform.Find("GameUI/Action").localEulerAngles.z.ToString("F0", CultureInfo.InvariantCulture));
	}

	/// <summary>Prints each shown label, and each shown object with nothing shown below it (an icon or a button).</summary>
	static void ShowBelow(Transform t, string path)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			if (!c.gameObject.activeSelf) continue;
			bool leaf = true;
			for (int j = 0; j < c.childCount; j++)
				leaf &= !c.GetChild(j).gameObject.activeSelf;
			UILabel label = c.GetComponent<UILabel>();
			if (label)
				Console.WriteLine(path + c.name + " \"" + label.text + "\" " + ColorName(label.color));
			else if (leaf)
				Console.WriteLine(path + c.name);
			ShowBelow(c, path + c.name + "/");
		}
	}

	static string ColorName(Color c)
	{
		return c == Color.green ? "green" : c == Color.black ? "black" : c == Color.red ? "red" : "white";
	}
}
