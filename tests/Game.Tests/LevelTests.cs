/*
 * Plays whole levels through the host's text commands ("load", "run", "tap", "click") and then
 * checks the player's mode, state and position, HUD texts, PlayerPrefs, the recorded Calls and the
 * loaded scene. LevelPlay holds the steps the tests share: reaching the rolling ball, dying in the
 * pit after it, and stepping frame by frame until a condition holds. The order and lengths of the
 * commands are the run's timing, so changing one run can move the player past the point where a
 * later tap is meant to land. PlayerPrefs set before a load shape what the level starts with.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Mode = PlayerState.CharacterMode;
using State = PlayerState.CharacterState;

/// <summary>
/// Plays a level on the host's course (README, host/LevelScene.cs): the run waits for a first tap,
/// stops at the rolling ball (x ≈ 159) until the next tap, and reaches the result screen 27 s later.
/// </summary>
public abstract class LevelPlay : Play
{
	/// <summary>
	/// Read anew on each use rather than kept, because each level load spawns a new player, whose
	/// name can differ between loads.
	/// </summary>
	protected static PlayerState Player { get { return PlayerState.instances; } }
	protected static float X { get { return Player.transform.position.x; } }

	protected static string Text(string name)
	{
		// Finds the object by name and reads its UI Text, so HUD values are compared as strings
		// such as "03" or "6".
		return Shell.Find(name).GetComponent<Text>().text;
	}

	/// <summary>Loads the level, starts the run and runs to the rolling ball.</summary>
	protected void ToTheBall(string level)
	{
		// "run 1" lets the level start before the first tap, and the 10.8 s run ends with the
		// player stopped at the ball, where DieInThePit and the end-of-level tests continue.
		Do("load " + level, "run 1", "tap", "run 10.8");
	}

	/// <summary>From the ball: over it, then a jump that lands on the second bridge and falls into its pit.</summary>
	protected void DieInThePit()
	{
		// The 1.9 s between the two taps places the second jump. The Until then waits out the fall
		// for however long it takes, not for a fixed time.
		Do("tap", "run 1.9", "tap");
		Until(() => Player.isDead);
	}

	/// <summary>Runs frame by frame until the condition holds, for at most the given seconds.</summary>
	protected void Until(Func<bool> done, float seconds = 40)
	{
		// Steps of 0.0333 s make 30 frames a second, so the default 40 s allows at most 1200
		// steps. The loop stops early once done() is true.
		for (int i = 0; i < seconds * 30 && !done(); i++) Do("run 0.0333");
	}
}

public class LevelTests : LevelPlay
{
	[Fact]
	public void TheRoleIsSpawnedAndRunsJumpsAndIsTimedFromTheFirstTap()
	{
		PlayerPrefs.SetInt("TutorialViewCount", 2); // as the level select leaves it for a new player
		Do("load Level_1", "run 1");
		Assert.True(Active("TutorialText"));
		// The 2 set above reads 1 after the load, so showing the tutorial counted one view down.
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialViewCount"));
		Assert.Equal(Mode.Starting, Player.mode);
		// Before the first tap the player stands at x = 0 and the clock shows 00, which is why the
		// clock is timed from the first tap.
		Assert.Equal(0, X);
		Assert.Equal("00", Text("TimeSeconds"));

		Do("tap", "run 1");
		Assert.False(Active("TutorialText"));
		Assert.Equal(State.Running, Player.state);
		Assert.InRange(X, 10, 20);

		Do("tap", "run 0.2");
		Assert.Equal(State.Jumping, Player.state);
		Assert.True(Player.transform.position.y > 2);
		Do("run 2");
		// About 3.2 s have passed since the first tap (1 + 0.2 + 2), which the clock shows as
		// "03".
		Assert.Equal("03", Text("TimeSeconds"));
	}

	[Fact]
	public void LevelPiecesActOnThePlayerAsTheRunPassesThem()
	{
		var seen = new List<Tuple<Vector3, Mode, State, int>>();
		// Records the position, mode, state and rotDirection on every frame of each wait, so the
		// checks below can look at stretches of x after the whole run.
		Action<Func<bool>> go = until => Until(() =>
		{
			seen.Add(Tuple.Create(Player.transform.position, Player.mode, Player.state, Player.GetComponent<PlayerMotor>().rotDirection));
			return until();
		});
		Do("load Level_1", "run 1", "tap");
		go(() => Player.state == State.Stopping);
		Do("tap");
		go(() => X > 255);
		Do("tap"); // lifts in fly mode
		go(() => X > 356);
		Do("tap"); // onto the hanging wall
		go(() => Player.state == State.OnTheWall);
		Do("tap"); // and off it, backwards
		go(() => Player.mode == Mode.EndOfLevel);
		// Takes the samples whose x lies strictly between a and b. Max over an empty stretch would
		// throw, so these ranges depend on the course and on the frame step.
		Func<float, float, IEnumerable<Tuple<Vector3, Mode, State, int>>> along = (a, b) => seen.Where(s => s.Item1.x > a && s.Item1.x < b);

		Assert.True(along(35, 50).Max(s => s.Item1.y) > 5); // the pad throws higher than a jump (2.5)
		Assert.All(along(35, 40), s => Assert.Equal(State.PadJumping, s.Item3));
		Assert.Contains(along(60, 75), s => s.Item3 == State.Sliding);
		Assert.DoesNotContain(along(76, 150), s => s.Item3 == State.Sliding);
		Assert.False(Shell.Find("BreakWall/Mesh").GetComponent<MeshRenderer>().enabled); // the roll broke it
		Assert.False(Shell.Find("Portal/PortalGate").GetComponent<MeshRenderer>().enabled); // the portal opened
		Assert.Contains(along(219, 232), s => s.Item2 == Mode.ZJumping);
		Assert.All(along(252, 298), s => Assert.Equal(Mode.Fly, s.Item2));
		Assert.True(along(256, 265).Max(s => s.Item1.y) > 2);
		Assert.Contains(along(312, 316), s => s.Item2 == Mode.Vertical);
		// A rotDirection of -1 means the jump off the wall goes backwards.
		Assert.Contains(along(350, 364), s => s.Item3 == State.WallJumping && s.Item4 == -1);
		Assert.All(along(368, 470), s => Assert.Equal(1, s.Item4)); // the reverse trigger turned it back
		Assert.All(along(382, 418), s => Assert.Equal(Mode.Swim, s.Item2));
		Assert.All(along(421, 470), s => Assert.Equal(Mode.Horizontal, s.Item2));
		Assert.Equal(Mode.EndOfLevel, Player.mode);
	}

	[Fact]
	public void PickupsCountOnTheHudMedallionsGrowThePlayerAndADeathLosesThem()
	{
		Do("load Level_1", "run 1", "tap", "run 7.3", "tap"); // onto the first bridge, before the checkpoint
		Until(() => Player.isDead);
		Until(() => Player.state == State.Stopping); // from the start again, past the stones taken, to the ball
		Transform body = Player.transform.Find("MeshTransform");
		Assert.Equal("6", Text("BlueCoinCount")); // 1 + 1 + a triple + 1, each once
		Assert.Equal("2", Text("MedallionCount"));
		Assert.Equal(1.4f, body.localScale.x, 3);

		DieInThePit();
		Do("run 1");
		Assert.Equal("0", Text("MedallionCount"));
		Assert.Equal(1f, body.localScale.x, 3);
		Assert.Equal("6", Text("BlueCoinCount"));
	}

	[Fact]
	public void ADeathTakesALifeAndRespawnsAtTheCheckpoint_WithNoLifeLeftTheReviveIsOfferedAndUnpaidGivesNone()
	{
		ToTheBall("Level_1");
		for (int life = 2; life >= 1; life--)
		{
			DieInThePit();
			Do("run 0.1");
			Assert.True(Active("DeathGhost(Clone)"));
			Until(() => !Player.isDead, 5);
			// The respawn puts the player at the checkpoint, near x = 140, before the ball.
			Assert.InRange(X, 139, 141);
			Assert.Equal(Mode.Horizontal, Player.mode);
			// With life = 2 this checks that Life3 now shows LifeUsed and Life2 still shows Life.
			// The next pass checks Life2 used and Life1 full.
			Assert.Equal("LifeUsed", Shell.Find("Life" + (life + 1)).GetComponent<Image>().sprite.name);
			Assert.Equal("Life", Shell.Find("Life" + life).GetComponent<Image>().sprite.name);
			Assert.False(Active("RevivePanel(Clone)"));
			Do("run 2");
		}

		DieInThePit();
		Do("run 3");
		Assert.True(Active("RevivePanel(Clone)"));
		Do("click SingleButton(OK)", "click AllButton(OK)", "click VideoButton", "run 5");
		// Each of the three revive offers asks for billing, and every one is left unpaid, so the
		// player stays dead with no lives.
		Assert.Equal(3, Calls.Count(c => c.StartsWith("billing ") && c.EndsWith(" unpaid")));
		Assert.True(Player.isDead);
		Assert.Equal(0, UnitySingleton<GameManager>.Instance.lifeCount);
		Do("click CloseButton", "click World1", "run 1");
		Assert.True(Active("SelectGatePanel(Clone)"));
	}

	[Theory, InlineData(10), InlineData(20), InlineData(30), InlineData(40)]
	public void TheBossKeepsThePlayersPaceAlongItsPathAndHidesAtItsEnd(int level)
	{
		Do("load Level_" + level, "run 1", "tap");
		Transform boss = Shell.Find("Boss").transform;
		// near asserts on every frame and returns false, so Until runs the whole 10.8 s and checks
		// the boss's distance at every step.
		Func<bool> near = () => { Assert.InRange(boss.position.x - X, -40, 40); return false; };
		Until(near, 10.8f);
		Do("tap");
		// After the tap over the ball, the run goes on with the same check until the player passes
		// x = 400.
		Until(() => X > 400 || near());
		Assert.True(boss.GetComponentsInChildren<MeshRenderer>().All(r => r.enabled));
		Do("run 8");
		// Eight seconds later the boss has reached the end of its path, at x ≥ 495 or beyond, and
		// all of its renderers are off.
		Assert.True(boss.position.x >= 495);
		Assert.True(boss.GetComponentsInChildren<MeshRenderer>().All(r => !r.enabled));
	}

	[Fact]
	public void PauseStopsTimeAndResumeCountsDownThenTheMainMenuOpensFromIt()
	{
		Do("load Level_1", "run 1", "tap", "run 2", "click PauseButton", "run 1");
		float x = X;
		string clock = Text("TimeSeconds");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Active("ContinueButton"));
		Do("run 2");
		// Two more seconds of run while paused move neither the player nor the clock.
		Assert.Equal(x, X);
		Assert.Equal(clock, Text("TimeSeconds"));

		Do("click ContinueButton", "run 0.1");
		// The countdown shows 3 at 0.1 s after Continue, 2 at 0.55 s and 1 at 0.95 s. The player
		// is still in place then, and time runs again by 1.45 s.
		Assert.Equal("3", Text("CountDown"));
		Do("run 0.45");
		Assert.Equal("2", Text("CountDown"));
		Do("run 0.4");
		Assert.Equal("1", Text("CountDown"));
		Assert.Equal(x, X);
		Do("run 0.5");
		Assert.Equal(1, Time.timeScale);
		Assert.True(X > x);

		Do("click PauseButton", "run 1", "click MainMenuButton", "run 0.5");
		Assert.Equal("MainMenu_0", Engine.SceneName);
	}

	[Fact]
	public void TheEndShowsStarsCountsAndSavesTheStonesUnlocksAndLoadsTheNextLevel()
	{
		// Level_5 asks for 4 stars in all: this run's 3 and one won on Level_1 before (3 alone are short).
		PlayerPrefs.SetInt("Level_1_Objective_1_Success", 1);
		ToTheBall("Level_4");
		Do("tap", "run 27");
		Assert.True(new[] { "Star1", "Star2", "Star3", "ThreeStars" }.All(Active));
		Assert.Equal("10", Text("CurrentCoinNum"));
		// The ten stones of this run are saved to the total as well as shown on the end screen.
		Assert.Equal(10, PlayerPrefs.GetInt("totalBlueCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level_5_Unlock"));
		Assert.Contains("statistics “第1章第4关”3星过关", Calls);

		Do("click NextLevelButton", "run 0.5");
		Assert.Equal("Level_5", Engine.SceneName);
	}

	[Fact]
	public void TheChosenRoleIsSpawnedUnlessItIsLocked()
	{
		PlayerPrefs.SetInt("com.alvara.manuganu2.item14", 1); // Player2 owned, as the sign-in grants it
		PlayerPrefs.SetInt("com.alvara.manuganu2.item14.GoldSkin", 1);
		PlayerPrefs.SetInt("Player2CurrentSkin", 1);
		int spawned = 0;
		// Counts the spawner's finished-copy events. Exactly one is expected for the single level
		// load.
		CharacterSpawner.OnCopyModelFinish += () => spawned++;
		Do("load MainMenu_0", "run 1", "click Role2", "run 0.1", "load Level_1", "run 1");
		Assert.Equal("Player2(Clone)", Player.name);
		Assert.Equal(1, spawned);
		Assert.Equal("Player2_Gold", Player.GetComponentInChildren<Assets.Scripts.Player.PlayerModel>().characterMesh.material.name);

		// Role3 is not unlocked, so the level falls back to Player1.
		Do("load MainMenu_0", "run 1", "click Role3", "load Level_1", "run 0.5");
		Assert.Equal("Player1(Clone)", Player.name);
	}

	[Fact]
	public void ANextLevelShortOfStarsOffersTheAllLevelsPackAndUnpaidGrantsNothing()
	{
		ToTheBall("Level_4");
		Do("tap", "run 27");
		// Without the Level_1 star set in the other test, this run's 3 stars fall short of the 4
		// needed.
		Assert.Contains("3 / 4", Text("SmallLevelFailText"));

		Do("click NextLevelButton", "run 0.5");
		Assert.Equal("Level_4", Engine.SceneName);
		Assert.True(Active("WelmeRiaPanel(Clone)"));
		Do("click Buy");
		Assert.Contains("billing com.alvara.manuganu2.item6 unpaid", Calls);
		// An unpaid purchase leaves the pack's key unset, so GetString returns its default, "".
		Assert.Equal("", PlayerPrefs.GetString("com.alvara.manuganu2.item6"));
		Do("click Close", "run 0.5");
		Assert.False(Active("WelmeRiaPanel(Clone)"));
		Assert.Equal("Level_4", Engine.SceneName);
	}
}
