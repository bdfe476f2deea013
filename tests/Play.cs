// What the tests share: the example's scene loaded fresh, with the game's static state as at start, and
// the taps and waits that the example's commands make.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scripts keep static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	static readonly Dictionary<FieldInfo, object> atStart = new Dictionary<FieldInfo, object>();

	static Play()
	{
		foreach (Type t in typeof(GameUI).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) atStart[f] = f.GetValue(null);
	}

	/// <summary>The game's static fields put back as they were at start.</summary>
	public static void ResetStatics()
	{
		foreach (KeyValuePair<FieldInfo, object> f in atStart) f.Key.SetValue(null, f.Value);
	}

	/// <summary>The scene after its first frame, with savedLevel levels unlocked.</summary>
	public static Scene Load(int savedLevel = 1)
	{
		ResetStatics();
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt(PlayData.LEVEL, savedLevel);
		Scene scene = Scene.Load();
		Engine.Step();
		return scene;
	}

	public static Transform UI(this Scene s, string path) { return s.ui.transform.Find(path); }
	public static bool Shown(this Scene s, string path) { return s.UI(path).gameObject.activeInHierarchy; }
	public static string Text(this Scene s, string path) { return s.UI(path).GetComponent<UILabel>().text; }

	/// <summary>Which signs of a start and end pair show: "start", "end", both or none.</summary>
	public static string Signs(this Scene s, int pair)
	{
		return (s.people.transform.Find("start/start" + pair).gameObject.activeSelf ? "start" : "")
			+ (s.people.transform.Find("end/end" + pair).gameObject.activeSelf ? "end" : "");
	}

	/// <summary>Play, then the level's button on the stage screen.</summary>
	public static void StartLevel(this Scene s, int level)
	{
		s.ui.OnPlayClick();
		Engine.Step();
		s.ui.stageLevel(s.UI("stage/button1/button" + (level - 1).ToString("00")).gameObject);
		Engine.Step();
	}

	/// <summary>Frames until done holds, for at most seconds; whether it holds.</summary>
	public static bool RunUntil(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds / Engine.FrameTime && !done(); i++)
			Engine.Step();
		return done();
	}

	/// <summary>From the menu, with CheckCar's first 3 s passed, drives a level until a passenger is aboard.</summary>
	public static void PickUp(this Scene s, int level)
	{
		Engine.Run(3);
		s.StartLevel(level);
		s.ui.OnAccDown();
		Assert.True(RunUntil(() => CheckCar.HAVEPOPLE, 10));
	}

	/// <summary>Drives a level from the menu until the success panel shows.</summary>
	public static void Clear(this Scene s, int level)
	{
		s.PickUp(level);
		Assert.True(RunUntil(() => s.Shown("SuccessForm"), 30));
		s.ui.OnAccUp();
	}

	/// <summary>What the game printed, the ad stand-in's requests and the engine's errors among it, while action ran.</summary>
	public static string Printed(Action action)
	{
		TextWriter console = Console.Out, errors = Console.Error;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		Console.SetError(printed);
		try { action(); }
		finally { Console.SetOut(console); Console.SetError(errors); }
		return printed.ToString();
	}
}
