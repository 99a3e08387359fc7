using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine and cGlobal keep static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the start's own levels and commands, as a player at example/ would.
static class Play
{
	// A fresh start on a new data folder, cGlobal's statics set as a new process has them.
	public static string start() {
		Host.m_dataPath = Path.Combine(Path.GetTempPath(), "basketball-" + Guid.NewGuid());
		cGlobal.m_isNeedShowHelp = true;
		cGlobal.m_isChampionshipMatch = false;
		cGlobal.m_isActivateChampMenuAfterGame = false;
		cGlobal.m_curRound = 1;
		cGlobal.m_scoreTeam1 = cGlobal.m_scoreTeam2 = 0;
		cGlobal.m_champData = new cChampionshipData();
		cGlobal.setTimeScaleFromMatchDuration(20);
		Levels.register();
		Host.start("Logo");
		return Host.m_dataPath;
	}

	public static void menu() {
		start();
		run("wait 2.1");
	}

	// A single match with help already seen, its clock not yet started.
	public static InGameState match() {
		menu();
		cGlobal.m_isNeedShowHelp = false;
		run("click Menu/Main/onSingle", "wait 0.1", "click Menu/Single/onSingleContinue", "wait 0.1");
		return inGame();
	}

	public static void run(params string[] lines) {
		foreach(string line in lines) Program.run(line);
	}

	// What `show` prints for the object at path, or null when it is not shown.
	public static string shown(string path) {
		foreach(string line in Program.run("show").Split('\n'))
			if(line.StartsWith(path + ": ")) return line.Substring(path.Length + 2);
		return null;
	}

	public static bool active(string path) {
		string[] names = path.Split('/', 2);
		GameObject root = GameObject.Find(names[0]);
		return root != null && root.transform.Find(names[1]).gameObject.activeInHierarchy;
	}

	// The team whose flag stands in the middle of a team slider.
	public static int team(string slider) {
		return int.Parse(shown(slider + "/flags/flag5").Substring("z_flag".Length)) - 1;
	}

	public static string flag(int team) {
		return "z_flag" + (team + 1);
	}

	public static InGameState inGame() {
		return (InGameState)UnityEngine.Object.FindObjectOfType(typeof(InGameState));
	}
}
