/*
 * Checks start-up, switching between menus, the two team sliders, the match-length slider and
 * starting a single match, using Play's commands against the Menu hierarchy.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Play.team reads the flag in slot 5, the middle of the eleven slots flag0 to flag10.
	/// </summary>
	const string TEAM1 = "Menu/Single/Center/Win/SelectTeam1";
	const string TEAM2 = "Menu/Single/Center/Win/SelectTeam2";

	[Fact]
	public void startUpKeepsTheGlobalObjectsAndShowsTheMainMenuAfterTwoSeconds() {
		Play.start();
		Play.run("wait 1.9");
		// The logo stays just under 2 s before the main menu shows. The # objects outlive the logo
		// level.
		Assert.NotNull(GameObject.Find("Logo"));
		Assert.NotNull(GameObject.Find("#QuitListener"));
		Play.run("wait 0.2");
		Assert.Null(GameObject.Find("Logo"));
		Assert.NotNull(GameObject.Find("#QuitListener"));
		Assert.NotNull(GameObject.Find("#ScreenshotMaker"));
		Assert.Equal("onSingle", Play.shown("Menu/Main/onSingle"));
		Assert.False(Play.active("Menu/Single"));
	}

	[Fact]
	public void menusSwitchAndExitSaves() {
		Play.menu();
		Play.run("click Menu/Main/onSingle");
		Assert.True(Play.active("Menu/Single") && Play.active("Menu/TimeSlider"));
		Assert.False(Play.active("Menu/Main"));
		Play.run("click Menu/Single/onSingleBack");
		Assert.True(Play.active("Menu/Main"));
		Assert.False(Play.active("Menu/TimeSlider"));
		Play.run("click Menu/Main/onHelp");
		Assert.True(Play.active("Menu/Help"));
		Play.run("click Menu/Help/onHelpOk");
		Assert.True(Play.active("Menu/Main"));

		// Exit stops Host and writes save.xml under persistentDataPath.
		string save = Path.Combine(Application.persistentDataPath, "save.xml");
		File.Delete(save);
		Play.run("click Menu/Main/onExit");
		Assert.False(Host.m_isRunning);
		Assert.True(File.Exists(save));
	}

	[Fact]
	public void teamSlidersScrollBothWaysWithWrapAroundAndNeverMatch() {
		Play.menu();
		Play.run("click Menu/Main/onSingle", "wait 0.1");
		int other = Play.team(TEAM2);
		foreach(int dir in new int[]{1, -1}) {
			// With 78 teams, 79 steps each way goes once around with wrap-around.
			for(int step=0; step<79; step++) {
				int team = Play.team(TEAM1);
				for(int i=0; i<=10; i++)
					Assert.Equal(Play.flag((team + i - 5 + 78) % 78), Play.shown(TEAM1 + "/flags/flag" + i));
				Play.run("click " + TEAM1 + (dir > 0 ? "/Butt_right" : "/Butt_left"));
				int next = (team + dir + 78) % 78;
				// The slider skips the team held by the other slider.
				if(next == other) next = (next + dir + 78) % 78;
				Assert.Equal(next, Play.team(TEAM1));
			}
		}
		Assert.Equal(other, Play.team(TEAM2));
		// Showing again a team that the pair holds moves on.
		cTeamSlider slider = GameObject.Find("Menu").transform.Find("Single/Center/Win/SelectTeam1").GetComponent<cTeamSlider>();
		slider.m_teamIndex = other;
		// scroll(0) on a team already held by the other slider steps forward by one.
		slider.scroll(0);
		Assert.Equal((other + 1) % 78, Play.team(TEAM1));
	}

	[Fact]
	public void matchLengthSliderShowsMinutesAndSetsTheTimeScale() {
		Play.menu();
		Play.run("click Menu/Main/onSingle");
		// The default is 20 minutes. The scale is 90 divided by the chosen length: 90 minutes
		// gives 1 and 10 minutes gives 9.
		Assert.Equal("20 minutes", Play.shown("Menu/TimeSlider/Center/Win/Time"));
		Play.run("slide Menu/TimeSlider/Center/Win/Slider 1");
		Assert.Equal("90 minutes", Play.shown("Menu/TimeSlider/Center/Win/Time"));
		Assert.Equal(1f, cGlobal.getTimeScale());
		Play.run("slide Menu/TimeSlider/Center/Win/Slider 0");
		Assert.Equal("10 minutes", Play.shown("Menu/TimeSlider/Center/Win/Time"));
		Assert.Equal(9f, cGlobal.getTimeScale());
	}

	[Fact]
	public void singleMatchShowsHelpFirstThenStartsWithTheChosenTeams() {
		Play.menu();
		// A single click to the right moves team one off its default. Help shows first because
		// start() sets m_isNeedShowHelp, and confirming it clears the flag.
		Play.run("click Menu/Main/onSingle", "wait 0.1", "click " + TEAM1 + "/Butt_right");
		int team1 = Play.team(TEAM1), team2 = Play.team(TEAM2);
		Play.run("click Menu/Single/onSingleContinue", "wait 0.1");
		Assert.True(Play.active("Menu/Help"));
		Play.run("click Menu/Help/onHelpOk", "wait 0.1");
		Assert.NotNull(Play.inGame());
		Assert.Equal(1, cGlobal.m_curRound);
		Assert.Equal(Play.flag(team1), Play.shown("UI/Flag1"));
		Assert.Equal(Play.flag(team2), Play.shown("UI/Flag2"));
		Assert.Equal("0", Play.shown("UI/Score1"));
		Assert.Equal("0", Play.shown("UI/Score2"));
		Assert.False(cGlobal.m_isNeedShowHelp);
	}
}
