// Plays the example program's levels through its own commands. The engine's state is static: one class, run in order.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Each Play restarts the host through Main, but PlayerPrefs keep their values across tests, so a
/// test first sets any score it checks.
/// </summary>
public class GameTests {
	/// <summary>
	/// Wait 4 is 256 frames, when the splash loads the title. Tap 0 4 and tap 0 0 hit
	/// CubePlayArcade and CubePlaySpeed, and wait 2 covers the delay before the game level loads.
	/// </summary>
	const string ToTitle = "wait 4\n", ToArcade = ToTitle + "tap 0 4\nwait 2\n", ToSpeed = ToTitle + "tap 0 0\nwait 2\n";

	// What each command printed, its camera line last; commands in the splash print no camera line and join the next.
	static string[] Play(string commands)
	{
		// Main reads the commands until the reader runs dry.
		StringWriter output = new StringWriter();
		Console.SetIn(new StringReader(commands));
		Console.SetOut(output);
		Program.Main();
		// The lookbehind splits just after each camera line, so each piece keeps its camera line
		// at the end.
		return Regex.Split(output.ToString(), @"(?<=camera [^\n]*\n)");
	}

	/// <summary>
	/// The camera line ends with x, y and z, so the second-last field is the camera's height.
	/// </summary>
	static float Height(string step) { return float.Parse(step.TrimEnd().Split(' ')[^2]); }

	[Fact]
	public void SplashLoadsTheTitleAfterFourSeconds()
	{
		// 3.9 s is 250 frames and ends before the 4-second mark; another 0.1 s adds 6 frames to
		// reach exactly 256.
		Assert.DoesNotContain("level 1: title", string.Concat(Play("wait 3.9\n")));
		Assert.Contains("level 1: title", string.Concat(Play("wait 3.9\nwait 0.1\n")));
	}

	[Fact]
	public void WrongCommandsAreToldAndPlayGoesOn()
	{
		// Fly, tap with one number and wait with none are each rejected.
		string output = string.Concat(Play("fly\ntap 1\nwait\nwait 4\n"));
		Assert.Equal(3, Regex.Matches(output, "unknown command").Count);
		Assert.Contains("level 1: title", output);
	}

	[Fact]
	public void TitleShowsBestScoresAndEscapeReloadsIt()
	{
		PlayerPrefs.SetInt("PlayerArcadeScore", 7);
		PlayerPrefs.SetInt("PlayerSpeedScore", 3);
		string[] steps = Play(ToTitle + "wait 0.1\nkey escape\n");
		Assert.Contains("ArcadeScore: 7\nSpeedScore: 3\n", steps[1]);
		Assert.Contains("level 1: title", steps[2]);
	}

	[Fact]
	public void MenuCubesStoreTheModeAndStartOrQuit()
	{
		// Steps[2] is wait 1.9 and steps[3] is wait 0.2, so the game loads between 1.9 and 2.1
		// seconds after the tap.
		string[] steps = Play(ToTitle + "tap 0 4\nwait 1.9\nwait 0.2\n");
		Assert.Equal(1, PlayerPrefs.GetInt("GameMode"));
		Assert.DoesNotContain("level 2", steps[2]);
		Assert.Contains("level 2: game", steps[3]);
		Play(ToTitle + "tap 0 0\n");
		Assert.Equal(2, PlayerPrefs.GetInt("GameMode"));
		// CubeExit at y = -4 quits, and Main then prints quit.
		Assert.EndsWith("quit\n", string.Concat(Play(ToTitle + "tap 0 -4\nwait 1\n")));
	}

	[Fact]
	public void ArcadeClimbsScoresBoostsAndEnds()
	{
		PlayerPrefs.SetInt("PlayerArcadeScore", 3);
		// The taps follow the black column (3 * row) % 4: x = -3, 3, 1, -1 for rows 0 to 3, then
		// repeating. Row 10's black cube is at x = 1, so tap -3 20 hits white.
		string[] steps = Play(ToArcade + "wait 1\ntap -3 0\nwait 1\ntap 3 2\ntap 1 4\ntap -1 6\ntap -3 8\ntap 3 10\ntap 1 12\n"
			+ "tap -1 14\ntap -3 16\ntap 3 18\nwait 1\ntap -3 20\nwait 5.8\nwait 0.3\n");
		Assert.Equal(Height(steps[2]), Height(steps[3]));
		Assert.Contains("Score: 1\n", steps[5]);
		Assert.Contains("Score: 10\nBoostText: Speed Boost!\n", steps[15]);
		// Steps[15] and steps[5] each cover one second after a tap, so the boost shows as a faster
		// climb.
		Assert.True(Height(steps[15]) - Height(steps[14]) > 1.5f * (Height(steps[5]) - Height(steps[4])));
		Assert.Contains("HitWhiteText: You Hit White,\n Game Over\n", steps[17]);
		Assert.DoesNotContain("level 1", steps[17]);
		Assert.Contains("level 1: title", steps[18]);
		Assert.Equal(10, PlayerPrefs.GetInt("PlayerArcadeScore"));

		steps = Play(ToArcade + "tap -3 0\nwait 4\nkey escape\n");
		// Only row 0 is tapped, so the game ends with a miss within the four-second wait.
		Assert.Contains("HitWhiteText: Missed One, Game Over\n", steps[4]);
		Assert.Contains("level 1: title", steps[5]);
	}

	[Fact]
	public void SpeedFollowsThePointerAgainstTheTimer()
	{
		PlayerPrefs.SetInt("PlayerSpeedScore", 0);
		// Tap 5 0 lies right of the cubes, which span x = -4 to 4.
		string[] steps = Play(ToSpeed + "tap -3 0\nwait 1\ntap 5 0\nwait 30\n");
		Assert.Contains("TimerText: 30\n", steps[2]);
		Assert.Contains("TimerText: 29\n", steps[4]);
		Assert.True(Height(steps[4]) > Height(steps[3]) + 0.5f);
		Assert.Contains("HitWhiteText: Time Up.\n Scored: 1\n", steps[6]);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerSpeedScore"));
	}

	[Fact]
	public void BlackCubeAboveAnUntouchedOneDoesNotScore()
	{
		// Tapping row 1 before row 0 gives no point, and tapping row 0 afterwards does.
		string[] steps = Play(ToArcade + "tap 3 2\nwait 0.1\ntap -3 0\nwait 0.1\n");
		Assert.Contains("One Below", steps[3]);
		Assert.DoesNotContain("Score: 1", steps[4]);
		Assert.Contains("Score: 1\n", steps[6]);
	}
}
