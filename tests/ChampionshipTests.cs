/*
 * Drives the game end to end through Play, using command lines in the form Program.run reads, and
 * checks the championship flow from team choice through the groups and knockouts to ChampDone or
 * GameOver. Other tests build a cChampionshipData directly and check its points, qualifiers and
 * pairings. One test runs example.dll twice as separate processes on a temporary data folder, to
 * check that save.xml carries the championship from one run to the next.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using ePHASE = cChampionshipData.ePHASE;
using eRESULT = cChampionshipData.eRESULT;

public class ChampionshipTests
{
	const string SELECT = "Menu/ChampSelectTeam/Center/Win/SelectTeam1";

	// From the main menu to the bracket, with the chosen team.
	static int startChampionship() {
		// wait 0.1 rounds 0.1 / 0.02 to 5 frames.
		Play.run("click Menu/Main/onChampionship", "wait 0.1", "click " + SELECT + "/Butt_right");
		int mine = Play.team(SELECT);
		Play.run("click Menu/ChampSelectTeam/onChampSelectTeam_Contionue");
		return mine;
	}

	// One championship match ended with F3 and a key (Alpha1 wins, Alpha2 loses), then Done.
	static void playRound(string key) {
		// wait 3.1 steps 155 frames. key F3+Alpha1 presses both keys in the same single frame:
		// Host.press collects them and Host.step clears them after that frame.
		Play.run("click Menu/Champ/onStartRound", "wait 0.1", "wait 3.1", "key Space", "key F3+" + key, "wait 0.1",
			"click UI/Stats/onGameDone", "wait 0.1");
	}

	/// <summary>
	/// Keeps only the show lines under Menu/Champ/ whose path contains /flag, so the brackets of
	/// two runs can be compared line by line.
	/// </summary>
	static string[] groupFlags(string shown) {
		return shown.Split('\n').Where(line => line.StartsWith("Menu/Champ/") && line.Contains("/flag")).ToArray();
	}

	[Fact]
	public void championshipFillsTwentyFourTeamsWithTheUserFirst() {
		Play.menu();
		int mine = startChampionship();
		Assert.True(Play.active("Menu/Champ"));
		List<string> flags = new List<string>();
		foreach(string group in new string[]{"A", "B", "C", "D"}) {
			for(int i=1; i<=6; i++) {
				flags.Add(Play.shown("Menu/Champ/" + group + "/flag" + i));
				Assert.Equal("0", Play.shown("Menu/Champ/" + group + "/count" + i));
			}
		}
		Assert.Equal(Play.flag(mine), flags[0]);
		// 24 distinct sprite names means no team appears twice across the groups.
		Assert.Equal(24, flags.Distinct().Count());
		Assert.Null(Play.shown("Menu/Champ/quad_final/flag1"));
		Play.run("click Menu/Champ/onChampSelectTeam_Back");
		Assert.True(Play.active("Menu/Main"));
	}

	[Fact]
	public void winningEveryRoundFillsTheBracketAndEndsInChampDone() {
		Play.menu();
		cGlobal.m_isNeedShowHelp = false;
		int mine = startChampionship();
		// The user, in slot 0 of group A, meets slots 1 to 5 in order. Each win adds 2 to count1,
		// so after round r it reads 2r, e.g. 10 after the fifth.
		for(int round=1; round<=5; round++) {
			Assert.Equal(Play.flag(cGlobal.m_champData.m_teams[round].m_flagIndex), opponentOfNextRound());
			playRound("Alpha1");
			Assert.True(Play.active("Menu/Champ"));
			Assert.Equal("" + 2 * round, Play.shown("Menu/Champ/A/count1"));
		}
		// In each knockout the user's flag is in flag1 and the next opponent's is in flag2, three
		// rounds to the title.
		Assert.Equal(Play.flag(mine), Play.shown("Menu/Champ/quad_final/flag1"));
		Assert.Equal(Play.shown("Menu/Champ/quad_final/flag2"), opponentOfNextRound());
		playRound("Alpha1");
		Assert.Equal(Play.flag(mine), Play.shown("Menu/Champ/half_final/flag1"));
		Assert.Equal(Play.shown("Menu/Champ/half_final/flag2"), opponentOfNextRound());
		playRound("Alpha1");
		Assert.Equal(Play.flag(mine), Play.shown("Menu/Champ/final/flag1"));
		Assert.Equal(Play.shown("Menu/Champ/final/flag2"), opponentOfNextRound());
		playRound("Alpha1");
		Assert.True(Play.active("Menu/ChampDone"));
		Play.run("click Menu/ChampDone/onChampDone");
		Assert.Equal(ePHASE.eSELECT_TEAM, cGlobal.m_champData.m_phase);
		Play.run("click Menu/Main/onChampionship");
		Assert.True(Play.active("Menu/ChampSelectTeam"));
	}

	// The flag of the opponent that Start round sets; the round is then left unplayed.
	static string opponentOfNextRound() {
		Play.run("click Menu/Champ/onStartRound", "wait 0.1");
		string res = Play.shown("UI/Flag2");
		Play.run("wait 3.1", "key Space", "key Escape", "click UI/Pause/onMainMenu", "wait 0.1",
			"click Menu/Main/onChampionship");
		return res;
	}

	[Fact]
	public void losingTheGroupShowsGameOverWhichResets() {
		Play.menu();
		cGlobal.m_isNeedShowHelp = false;
		startChampionship();
		for(int round=1; round<=5; round++) playRound("Alpha2");
		// Five losses leave 0 points and open GameOver, whose button returns to team choice.
		Assert.Equal("0", Play.shown("Menu/Champ/A/count1"));
		Assert.True(Play.active("Menu/GameOver"));
		Play.run("click Menu/GameOver/onGameOver");
		Assert.Equal(ePHASE.eSELECT_TEAM, cGlobal.m_champData.m_phase);
		Assert.True(Play.active("Menu/Main"));
	}

	[Fact]
	public void newChampionshipWindowStartsOverOrKeepsTheRunningOne() {
		Play.menu();
		startChampionship();
		Play.run("click Menu/Champ/onNewChampionship");
		Play.run("click Menu/NewGame/onStartNewGameCancel");
		Assert.False(Play.active("Menu/NewGame"));
		Assert.Equal(ePHASE.ePRE_1, cGlobal.m_champData.m_phase);
		Play.run("click Menu/Champ/onNewChampionship", "click Menu/NewGame/onStartNewGameOk");
		Assert.True(Play.active("Menu/ChampSelectTeam"));
		Assert.Equal(ePHASE.eSELECT_TEAM, cGlobal.m_champData.m_phase);
	}

	// The start run as a process of its own on the data folder, with the commands as its input.
	static string runStart(string data, string commands) {
		ProcessStartInfo info = new ProcessStartInfo("dotnet");
		info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "example.dll"));
		info.ArgumentList.Add(data);
		info.RedirectStandardInput = info.RedirectStandardOutput = true;
		using(Process start = Process.Start(info)) {
			start.StandardInput.Write(commands.Replace(";", "\n"));
			start.StandardInput.Close();
			string output = start.StandardOutput.ReadToEnd();
			start.WaitForExit();
			return output;
		}
	}

	[Fact]
	public void quittingSavesTheChampionshipAndTheNextRunRestoresIt() {
		// A fresh folder per call keeps these saves apart from any others.
		string data = Path.Combine(Path.GetTempPath(), "basketball-" + Guid.NewGuid());
		string first = runStart(data, "wait 2.1;click Menu/Main/onChampionship;wait 0.1;"
			+ "click Menu/ChampSelectTeam/onChampSelectTeam_Contionue;click Menu/Champ/onStartRound;click Menu/Help/onHelpOk;"
			+ "wait 3.2;key Space;key F3+Alpha1;wait 0.1;click UI/Stats/onGameDone;wait 0.1;show;quit;");
		// After one win, the save has champPhase 2, all 24 teams, and the user's team first with
		// preScore 2.
		XElement save = XDocument.Parse(File.ReadAllText(Path.Combine(data, "save.xml"))).Root;
		Assert.Equal("2", save.Element("champPhase").Value);
		Assert.Equal(24, save.Elements("team").Count());
		Assert.Equal("2", save.Elements("team").First().Attribute("preScore").Value);

		// This run only opens the championship. Equal group flags and A/count1 at 2 show that the
		// save was restored.
		string second = runStart(data, "wait 2.1;click Menu/Main/onChampionship;show;quit;");
		Assert.Equal(24, groupFlags(first).Length);
		Assert.Equal(groupFlags(first), groupFlags(second));
		Assert.Contains("Menu/Champ/A/count1: 2", second);
	}

	// A championship at the given phase: slot 0 the user's, teams flagged by slot.
	static cChampionshipData data(ePHASE phase) {
		cChampionshipData res = new cChampionshipData();
		res.startNewChampionship();
		res.m_teams[0].m_flagIndex = 0;
		res.generateRandomTeams();
		for(int i=0; i<24; i++) res.m_teams[i].m_flagIndex = i;
		res.m_phase = phase;
		return res;
	}

	static int[] points(cChampionshipData champ) {
		return champ.m_teams.Select(team => team.m_preScore).ToArray();
	}

	[Fact]
	public void preliminaryRoundsGiveTwoForAWinAndOneEachForADraw() {
		cChampionshipData champ = data(ePHASE.ePRE_1);
		// A 3-1 win gives slot 0 two points and slot 1 none. The 2-2 draw with slot 2 adds one to
		// each, leaving slot 0 on 3 and the phase at ePRE_3.
		champ.changePhase(3, 1);
		Assert.Equal(2, champ.m_teams[0].m_preScore);
		Assert.Equal(0, champ.m_teams[1].m_preScore);
		int opponent = champ.m_teams[2].m_preScore;
		champ.changePhase(2, 2);
		Assert.Equal(3, champ.m_teams[0].m_preScore);
		Assert.Equal(opponent + 1, champ.m_teams[2].m_preScore);
		Assert.Equal(ePHASE.ePRE_3, champ.m_phase);
		// Every group plays three matches a round, each worth two points in all.
		for(int group=0; group<4; group++) Assert.Equal(12, points(champ).Skip(group * 6).Take(6).Sum());
	}

	[Fact]
	public void theTopTwoOfAGroupPassWithTiesKeptByTheLowerSlot() {
		cChampionshipData champ = data(ePHASE.ePRE_5);
		// Slots 3, 4 and 5 tie on 50. Invoke writes by-reference arguments back into args: the
		// first stays 0 and the best two become 3 and 4, so slot 5 loses the tie to the lower
		// slots.
		champ.m_teams[3].m_preScore = champ.m_teams[4].m_preScore = champ.m_teams[5].m_preScore = 50;
		object[] args = {0, 0, 0};
		typeof(cChampionshipData).GetMethod("findTwoBestInGroup", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.Invoke(champ, args);
		Assert.Equal(new object[]{0, 3, 4}, args);

		// A 0-9 loss leaves the user out of the eight qualifiers. The result turns eLOSE while the
		// phase still moves on.
		champ.changePhase(0, 9);
		Assert.Equal(8, champ.getQuadWinners().Count);
		Assert.False(champ.m_teams[0].m_isPassTo4);
		Assert.Equal(eRESULT.eLOSE, champ.m_result);
		Assert.Equal(ePHASE.eQUAD_FINAL, champ.m_phase);
	}

	[Fact]
	public void knockoutsPairTheUserAsTheMenuShowsAndADrawGoesToTheSecondTeam() {
		cChampionshipData champ = data(ePHASE.eQUAD_FINAL);
		// These slots are the first two of each group of six. calcWinner gives a 2-2 draw to the
		// second team, slot 6.
		foreach(int slot in new int[]{0, 1, 6, 7, 12, 13, 18, 19}) champ.m_teams[slot].m_isPassTo4 = true;
		Assert.Same(champ.m_teams[6], champ.calcWinner(0, 6, 2, 2));
		champ.setTeamsForMatch();
		Assert.Equal(6, cGlobal.getTeam(1));
		champ.changePhase(1, 0);
		Assert.True(champ.m_teams[0].m_isPassToHalfFinal);
		Assert.Equal(4, champ.getHalfFinalWinners().Count);
		Assert.Equal(ePHASE.eHALF_FINAL, champ.m_phase);

		champ.setTeamsForMatch();
		Assert.Equal(champ.getHalfFinalWinners()[3], cGlobal.getTeam(1));
		champ.changePhase(2, 0);
		Assert.Equal(ePHASE.eFINAL, champ.m_phase);
		champ.setTeamsForMatch();
		Assert.Equal(champ.getFinalWinners()[1], cGlobal.getTeam(1));
		// A 1-1 draw in the final loses, as draws go to the second team. After the result is
		// reset, 2-1 wins and the phase stays eFINAL.
		champ.changePhase(1, 1);
		Assert.Equal(eRESULT.eLOSE, champ.m_result);
		champ.m_result = eRESULT.eIN_PROGRESS;
		champ.changePhase(2, 1);
		Assert.Equal(eRESULT.eWON, champ.m_result);
		Assert.Equal(ePHASE.eFINAL, champ.m_phase);

		champ = data(ePHASE.ePRE_4);
		champ.setTeamsForMatch();
		Assert.Equal(0, cGlobal.getTeam(0));
		Assert.Equal(4, cGlobal.getTeam(1));
	}
}
