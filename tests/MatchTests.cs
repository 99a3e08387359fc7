/*
 * Drives whole matches through Play's text commands and checks what the HUD shows, the fade's
 * alpha, the match clock and the end-of-match stats. Each test starts from Play.match(), with the
 * clock not yet running, then moves time on with "wait" lines and sends keys or clicks. Results
 * are read back through Play.shown, which returns null for anything not on screen, or straight
 * from InGameState fields. Some tests write those fields mid-run, such as the score, m_timeMatch
 * or m_showMessage, to skip ahead instead of playing.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MatchTests
{
	/// <summary>
	/// transform.Find is used rather than GameObject.Find, so Fade is still reached while it is
	/// inactive.
	/// </summary>
	static float alpha() {
		return GameObject.Find("UI").transform.Find("Fade").GetComponent<UISprite>().color.a;
	}

	[Fact]
	public void matchStartsWithFlagsThenFadeRoundAndAKey() {
		InGameState inGame = Play.match();
		Assert.Equal(Play.flag(cGlobal.getTeam(0)), Play.shown("UI/Flag1"));
		Assert.Equal(Play.flag(cGlobal.getTeam(1)), Play.shown("UI/Flag2"));
		Assert.Equal("00:00", Play.shown("UI/Time"));
		Assert.Equal("0", Play.shown("UI/Score1"));
		// The fade starts fully opaque, is clearing by 1.6 s and is gone by 3.1 s, when the start
		// prompt replaces ROUND 1.
		Assert.Equal(1f, alpha());
		Play.run("wait 1.6");
		Assert.True(alpha() < 1f);
		Play.run("wait 0.5");
		Assert.Equal("ROUND 1", Play.shown("UI/MessagePanel/Message"));
		Play.run("wait 1");
		Assert.Null(Play.shown("UI/Fade"));
		Assert.Equal("Press any key to start", Play.shown("UI/MessagePanel/Message"));
		Play.run("wait 1");
		// The match clock stays at zero until a key is pressed.
		Assert.Equal(0f, inGame.scorerTime.m_timeMatch);
		Play.run("key Space", "wait 10");
		Assert.Null(Play.shown("UI/MessagePanel/Message"));
		// 90 match minutes over the 20 chosen: 10 s is 45 match seconds.
		Assert.InRange(inGame.scorerTime.m_timeMatch, 44.5f, 45.5f);
		Assert.Equal("00:44", Play.shown("UI/Time"));
	}

	[Fact]
	public void roundTwoGoesOnFromHalfTimeWithTheScoreAndTheEndShowsTheStats() {
		InGameState inGame = Play.match();
		Play.run("wait 3.1", "key Space");
		inGame.score_local = 2;
		// The score is carried into round two. The same InGameState stays during the half-time
		// fade, and a new one is found once m_curRound reads 2.
		inGame.scorerTime.m_timeMatch = 2690;
		Play.run("wait 1.5");
		Assert.NotNull(Play.shown("UI/Fade"));
		Assert.Same(inGame, Play.inGame());
		Play.run("wait 1");
		Assert.Equal(2, cGlobal.m_curRound);
		inGame = Play.inGame();
		Play.run("wait 2.1");
		Assert.Equal("ROUND 2", Play.shown("UI/MessagePanel/Message"));
		// Round two's clock picks up at 45:00 instead of restarting.
		Assert.Equal("45:00", Play.shown("UI/Time"));
		Assert.Equal("2", Play.shown("UI/Score1"));
		Play.run("wait 1", "key Space");
		// 5395 is 5 match seconds short of 5400 (90:00). At 4.5 match seconds per real second, 2 s
		// adds about 9, so the match ends.
		inGame.scorerTime.m_timeMatch = 5395;
		Play.run("wait 2");
		Assert.True(inGame.m_isMatchOver);
		Assert.True(Screen.showCursor);
		// Team 0's flag goes in the stats slot flag2 and team 1's in flag1.
		Assert.Equal(Play.flag(cGlobal.getTeam(0)), Play.shown("UI/Stats/Center/Win/flag2"));
		Assert.Equal(Play.flag(cGlobal.getTeam(1)), Play.shown("UI/Stats/Center/Win/flag1"));
		Assert.Equal("2 : 0", Play.shown("UI/Stats/Center/Win/Label_count"));
		Assert.NotNull(Play.shown("UI/Stats/Center/Win/t_victory"));
		Assert.Null(Play.shown("UI/Stats/Center/Win/t_Fail"));
		// Once the match is over, the clock no longer moves.
		float end = inGame.scorerTime.m_timeMatch;
		Play.run("wait 1");
		Assert.Equal(end, inGame.scorerTime.m_timeMatch);
	}

	[Fact]
	public void escapePausesAndResumesAndThePauseWindowLeaves() {
		InGameState inGame = Play.match();
		Play.run("wait 3.1", "key Space", "wait 1", "key Escape");
		Assert.True(Play.active("UI/Pause"));
		// While the pause window is open, the clock is frozen.
		float paused = inGame.scorerTime.m_timeMatch;
		Play.run("wait 1");
		Assert.Equal(paused, inGame.scorerTime.m_timeMatch);
		Play.run("key Escape", "wait 1");
		Assert.False(Play.active("UI/Pause"));
		Assert.True(inGame.scorerTime.m_timeMatch > paused);

		// Restarting from pause builds a new InGameState. Both restarting and going to the main
		// menu leave Time.timeScale at 1.
		Play.run("key Escape", "click UI/Pause/onRestart", "wait 0.1");
		Assert.NotSame(inGame, Play.inGame());
		Assert.Equal(1f, Time.timeScale);
		Play.run("wait 3.1", "key Space", "key Escape", "click UI/Pause/onMainMenu", "wait 0.1");
		Assert.True(Play.active("Menu/Main"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void replayStartsOverAndDoneReturnsToTheMenu() {
		Play.match();
		// F3 with Alpha1 ends the match at once, as a win according to
		// f3WithOneTwoOrThreeEndsInAWinALossOrADraw. Replay then returns to round one with a zero
		// score and clock.
		Play.run("wait 3.1", "key Space", "key F3+Alpha1", "wait 0.1", "click UI/Stats/onReplay", "wait 0.1");
		Assert.False(Play.inGame().m_isMatchOver);
		Assert.Equal(1, cGlobal.m_curRound);
		Assert.Equal("0", Play.shown("UI/Score1"));
		Assert.Equal("00:00", Play.shown("UI/Time"));
		Play.run("wait 3.1", "key Space", "key F3+Alpha2", "wait 0.1", "click UI/Stats/onGameDone", "wait 0.1");
		Assert.True(Play.active("Menu/Main"));
		// The match was not a championship one, so Done goes to the main menu without the
		// championship flag.
		Assert.False(cGlobal.m_isActivateChampMenuAfterGame);
	}

	[Fact]
	public void f3WithOneTwoOrThreeEndsInAWinALossOrADraw() {
		string[] icons = {"t_victory", "t_Fail", "t_Draw"};
		for(int key=1; key<=3; key++) {
			Play.match();
			// A number key without F3 does not end the match.
			Play.run("wait 3.1", "key Space", "key Alpha" + key, "wait 0.1");
			Assert.False(Play.inGame().m_isMatchOver);
			Play.run("key F3+Alpha" + key, "wait 0.1");
			// Exactly one icon shows. Key 1 shows t_victory, 2 shows t_Fail and 3 shows t_Draw.
			for(int i=0; i<3; i++)
				Assert.Equal(i == key - 1, Play.shown("UI/Stats/Center/Win/" + icons[i]) != null);
		}
	}

	[Fact]
	public void bannersShowAtMostOneEachThreeAndAHalfSecondsAndHideAfterThree() {
		InGameState inGame = Play.match();
		Play.run("wait 3.1", "key Space", "wait 0.5");
		// Value 1 shows the Goal banner. A value-2 request 0.02 s later is dropped and reset to 0.
		// The banner hides after 3 s, and a request about 3.54 s after the first one shows
		// ThrowIn.
		inGame.m_showMessage = 1;
		Play.run("wait 0.02");
		Assert.NotNull(Play.shown("UI/Goal"));
		inGame.m_showMessage = 2;
		Play.run("wait 0.02");
		Assert.Null(Play.shown("UI/ThrowIn"));
		Assert.Equal(0, inGame.m_showMessage);
		Play.run("wait 3");
		Assert.Null(Play.shown("UI/Goal"));
		Play.run("wait 0.5");
		inGame.m_showMessage = 2;
		Play.run("wait 0.02");
		Assert.NotNull(Play.shown("UI/ThrowIn"));
	}

	[Fact]
	public void aPlayerInTheAreaWithTheBallShowsTheThrowHint() {
		InGameState inGame = Play.match();
		Play.run("wait 3.1", "key Space");
		GameObject player = GameObject.Find("Player");
		// The hint needs both holding the ball and standing in Area. Dropping the ball hides it,
		// and moving out to z -10 clears inArea.
		inGame.sphere.owner = player;
		Play.run("wait 0.1");
		Assert.Null(Play.shown("UI/ThrowHint"));
		player.transform.position = GameObject.Find("Area").transform.position;
		Play.run("wait 0.1");
		Assert.True(player.GetComponent<Player>().inArea);
		Assert.NotNull(Play.shown("UI/ThrowHint"));
		inGame.sphere.owner = null;
		Play.run("wait 0.1");
		Assert.Null(Play.shown("UI/ThrowHint"));
		player.transform.position = new Vector3(0, 0, -10);
		Play.run("wait 0.1");
		Assert.False(player.GetComponent<Player>().inArea);
	}

	[Fact]
	public void cameraFollowsTheLooseBallOrItsHolderAlongZ() {
		InGameState inGame = Play.match();
		Transform camera = GameObject.Find("Camera").transform;
		// For a loose ball at z 20 the camera settles at z 8, while x and y stay at 0 and 6. With
		// an owner set, it follows the holder instead.
		inGame.sphere.transform.position = new Vector3(5, 3, 20);
		Play.run("wait 1");
		Assert.Equal(8f, camera.position.z, 2);
		Assert.Equal(0f, camera.position.x, 2);
		Assert.Equal(6f, camera.position.y, 2);
		inGame.sphere.owner = GameObject.Find("Player");
		Play.run("wait 1");
		Assert.Equal(-22f, camera.position.z, 2);
	}

	[Fact]
	public void hudShowsTheScoreAndAClockThatRunsOnlyInGame() {
		InGameState inGame = Play.match();
		inGame.score_local = 3;
		inGame.score_visiting = 1;
		Play.run("wait 2");
		Assert.Equal("3 - 1", Play.shown("ScoreHUD/Text"));
		Assert.Equal("00:00", Play.shown("ScorerTimeHUD"));
		Play.run("wait 1.1", "key Space", "wait 2.5");
		// After 2.5 s of play this HUD reads 00:02, not the scaled match time that UI/Time shows.
		Assert.Equal("00:02", Play.shown("ScorerTimeHUD"));
	}

	[Fact]
	public void hWritesNumberedScreenshots() {
		Play.menu();
		Play.run("key H", "key H");
		foreach(string name in new string[]{"scr00.png", "scr01.png"})
			Assert.Equal(0x89, File.ReadAllBytes(Path.Combine(Host.m_dataPath, name))[0]);
	}

	[Fact]
	public void clockShowsMinutesAndSeconds() {
		cMatchTimer timer = new GameObject().AddComponent<cMatchTimer>();
		timer.m_timeMatch = 125.5f;
		// updateMatchTime must run before getTimeString. 125.5 gives 02:05 because the fraction is
		// dropped.
		timer.updateMatchTime();
		Assert.Equal("02:05", timer.getTimeString());
		timer.m_timeMatch = 5400;
		timer.updateMatchTime();
		Assert.Equal("90:00", timer.getTimeString());
	}

	[Fact]
	public void fadeMovesAlphaItsWayAndEndsOutsideTheRange() {
		Play.match();
		Play.run("wait 3.1");
		cFade fade = GameObject.Find("UI").transform.Find("Fade").GetComponent<cFade>();
		fade.gameObject.SetActive(true);
		fade.startFadeIn(1);
		// The fade-in starts at alpha 0 and is near 0.5 halfway through. With timeScale 0 it holds
		// still, so it runs on scaled time. Once past its duration, it deactivates its object. A
		// fade-out of 2 s is likewise near 0.5 after 1 s.
		Assert.Equal(0f, alpha());
		Play.run("wait 0.5");
		Assert.InRange(alpha(), 0.45f, 0.55f);
		Time.timeScale = 0;
		Play.run("wait 0.5");
		Assert.InRange(alpha(), 0.45f, 0.55f);
		Time.timeScale = 1;
		Play.run("wait 0.6");
		Assert.False(fade.gameObject.activeInHierarchy);
		fade.gameObject.SetActive(true);
		fade.startFadeOut(2);
		Play.run("wait 1");
		Assert.InRange(alpha(), 0.45f, 0.55f);
		Play.run("wait 1.1");
		Assert.False(fade.gameObject.activeInHierarchy);
	}
}
