// Test helper: starts the program as the host does (scene table, frame loop, commands), each run
// on a PlayerPrefs file of its own, with the game's static state back to a fresh start.
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public static StringWriter Log;
	public static string Prefs;

	// A new start of the program; `prefs` null is a fresh save. `toMenu` runs past the logo.
	public static void Start(string prefs = null, bool toMenu = true)
	{
		EngineHost.Reset();
		ChinaMobileTool.tableCommodity.Clear();
		SAVEDATA.data = null;
		ConfigActiveCode.SetCode("");
		SoundManager.vol_music = SoundManager.vol_sound = 1;
		ButtonTouch.lockTouch = false;
		MISSIONINFO.choose_mission = null;
		Log = new StringWriter();
		Host.Out = Log;
		Console.SetOut(Log);
		Prefs = prefs ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		Host.Start(Prefs);
		if (toMenu)
			Do("wait 10");
	}

	// Runs host commands and returns what they printed.
	public static string Do(params string[] lines)
	{
		int from = Log.GetStringBuilder().Length;
		foreach (string line in lines)
			Host.Run(line);
		return Log.ToString().Substring(from);
	}
}
