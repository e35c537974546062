using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the room scene that the example builds, and types commands into it.</summary>
static class Room {
	public static string Today => DateTime.Now.ToString("yyyy/MM/dd");

	/// <summary>A start with a PlayerPrefs file of these lines; what the start shows.</summary>
	public static string Start(string prefs, string device = "PC"){
		// Each start gets a new file, so no prefs carry over from an earlier test. Tests share
		// these variables and static instances, so they run one at a time.
		string path = Path.GetTempFileName();
		File.WriteAllText(path, prefs);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", path);
		Environment.SetEnvironmentVariable("DEVICE_MODEL", device);
		// Cleared so that a tutorial from an earlier start does not carry over.
		GUIMainTutoPanel.sInstance = null;
		RoomScene.Build();
		return RoomScene.Report();
	}

	/// <summary>A start of a player who has played, already started today.</summary>
	public static string Played(string prefs = "") => Start("PlayedOnce=1\nAshiato=" + Today + ",\n" + prefs);

	/// <summary>What the screen shows after the last command.</summary>
	public static string Run(params string[] commands){
		string shown = null;
		// Only the screen after the last command is returned; with no commands the result is null.
		foreach(string command in commands){ shown = RoomScene.Command(command); }
		return shown;
	}

	/// <summary>
	/// The newest object with that name wins.
	/// </summary>
	public static GameObject Find(string name) => Engine.All.LastOrDefault(o => o.name == name);

	public static string[] Saved => File.ReadAllLines(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"));
}
