/*
 * Checks level rules by driving levels with taps and timed runs: stars follow the objectives met
 * and an earlier success is kept, the double-coin flag doubles the stones shown and saved, and
 * restarting costs stamina outside the demo levels. It also checks that respawns and boss resets
 * follow the checkpoint and that pausing is refused while dead or once the end takes control. Each
 * test then reads texts, active objects, PlayerPrefs and the player's state.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using State = PlayerState.CharacterState;

/// <summary>The rules a level rests on: stars, stamina, respawn points, when pausing is refused.</summary>
public class LevelRuleTests : LevelPlay
{
	[Fact]
	public void StarsCountTheObjectivesMet_AStoneShortRunEarnsFewerAndAnEarlierSuccessIsKept()
	{
		// Level_31 asks for 8 blue stones: jumping over the last four (x 455, 460) leaves 6.
		ToTheBall("Level_31");
		Do("tap");
		// Waiting until x passes 449 times the next tap so that the jump clears the last stones.
		Until(() => X > 449);
		Do("tap", "run 0.3", "tap", "run 27");
		Assert.Equal("6", Text("CurrentCoinNum"));
		Assert.True(Active("Star1") && Active("Star2"));
		Assert.False(Active("Star3"));

		// Again, all the stones but a death after the checkpoint: two medallions of three this time.
		Do("click RestartButton", "run 1", "tap", "run 10.8");
		DieInThePit();
		Until(() => !Player.isDead, 5);
		Do("run 2", "tap", "run 27");
		Assert.Equal("2", Text("MedallionCount"));
		Assert.True(new[] { "Star1", "Star2", "Star3" }.All(Active));
	}

	[Fact]
	public void TheDoubleCoinItemDoublesTheStonesShownAndSaved()
	{
		// The flag is set before the level loads, so the Level_4 run shows and saves twice its
		// stones, giving 20.
		PlayerPrefs.SetString("OpenAllDoubleCoin", "true");
		ToTheBall("Level_4");
		Do("tap", "run 27");
		Assert.Equal("20", Text("CurrentCoinNum"));
		Assert.Equal(20, PlayerPrefs.GetInt("totalBlueCoins"));
	}

	[Fact]
	public void RestartIsFreeOnDemoLevelsSpendsStaminaElsewhereAndIsRefusedWithNoneLeft()
	{
		PauseAndRestart("Level_1");
		Assert.Equal(State.Starting, Player.state);
		// The default of 15 makes an unwritten key pass too, so Level_1 is shown to spend nothing.
		Assert.Equal(15, PlayerPrefs.GetInt("VitValue", 15));

		PauseAndRestart("Level_4");
		Assert.Equal(State.Starting, Player.state);
		// Level_4 spends one of the 15.
		Assert.Equal(14, PlayerPrefs.GetInt("VitValue"));

		// With no stamina the restart is refused: the ball keeps running and the stamina purchase
		// panel opens.
		PlayerPrefs.SetInt("VitValue", 0);
		PauseAndRestart("Level_4");
		Assert.Equal(State.Running, Player.state);
		Assert.True(Active("VitBuyPanel(Clone)"));
	}

	void PauseAndRestart(string level)
	{
		// Restart is clicked after the run has begun, so Starting and Running tell an accepted
		// restart from a refused one.
		Do("load " + level, "run 1", "tap", "run 1", "click PauseButton", "run 1", "click RestartButton", "run 0.5");
	}

	[Fact]
	public void ARespawnBeforeTheCheckpointIsAtTheStart_TheBossGoesBackToItsPathStartOrBesideTheCheckpoint()
	{
		Do("load Level_10", "run 1", "tap", "run 7.3", "tap");
		Transform boss = Shell.Find("Boss").transform;
		Until(() => Player.isDead);
		Until(() => !Player.isDead, 5);
		// A death before the checkpoint respawns the ball near x 0 and sends the boss to its
		// path's start.
		Assert.InRange(X, -1, 1);
		Assert.InRange(boss.position.x, -26, -24); // the path's start

		Until(() => Player.state == State.Stopping);
		DieInThePit();
		Until(() => !Player.isDead, 5);
		Assert.InRange(boss.position.x, 119, 121); // "_BossResetPoint", behind the checkpoint
	}

	[Fact]
	public void PausingIsRefusedWhileDeadAndOnceTheEndTakesControl()
	{
		ToTheBall("Level_1");
		DieInThePit();
		Assert.False(Active("PauseButton"));
		Assert.True(Active("DarkPauseButton"));
		Until(() => !Player.isDead, 5);
		Assert.True(Active("PauseButton"));

		Do("run 2", "tap");
		Until(() => X > 478); // MutePlayerControl at x 475
		Do("click PauseButton", "run 0.2");
		// A refused pause leaves timeScale at 1 and opens no end panel.
		Assert.Equal(1, Time.timeScale);
		Assert.False(Active("EndPanel(Clone)"));
	}

	[Fact]
	public void AfterTheLastLevelNextReturnsToTheMenuAndCostsNoStamina()
	{
		ToTheBall("Level_40");
		Do("tap", "run 27", "click NextLevelButton", "run 1");
		Assert.Equal("MainMenu_0", Engine.SceneName);
		// Going to the menu after the last level leaves the stamina at its default of 15.
		Assert.Equal(15, PlayerPrefs.GetInt("VitValue", 15));
	}
}
