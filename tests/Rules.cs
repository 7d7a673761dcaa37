/*
 * Pins down the edge cases the Jobs tests rest on: limits on the elevator and the exit, places
 * where the player must not fall, input that is dropped, wraparound of level numbers, timing of
 * the intro, and sounds that are held while muted. Each case starts from Play's Menu or Tutorial
 * reset, and a test that checks two cases calls Tutorial again in between.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules and branches the jobs rest on.</summary>
public class Rules : Play
{
	[Fact]
	public void ElevatorMovesCounterOneRidesOnceZeroNever()
	{
		Tutorial();
		One<Elevator>().MovesCounter = 1;
		Do("d", "d", "wait 1", "w", "wait 3");
		Assert.Equal(1, LevelVariables.LevelActual);
		// One allowed ride uses up the counter, so the return trip fails and the player stays
		// above y 16.
		Assert.Equal(0, One<Elevator>().MovesCounter);
		Do("w", "s", "wait 3");
		Assert.Equal(1, LevelVariables.LevelActual);
		Assert.True(At.y > 16);
		Tutorial();
		One<Elevator>().MovesCounter = 0;
		Do("d", "d", "wait 1", "w", "wait 3");
		Assert.Equal(0, LevelVariables.LevelActual);
	}

	[Fact]
	public void ExitWithTooFewPresentsDoesNothing()
	{
		Tutorial();
		Do("w", "s", "s", "wait 1", "d", "wait 3.5");
		Near(2.1f, 1.1f, -2.1f, At);
		// With one present still uncollected, reaching the exit neither ends the level nor shows
		// LOADING.
		Assert.False(PlayerControl.EndofLevel);
		Assert.Equal("", Label("LoadLevelText"));
		Assert.Equal("Tutorial", Application.loadedLevelName);
	}

	[Fact]
	public void NoFallBetweenCellsNorWhileThePassLevelSoundWaits()
	{
		Tutorial();
		Do("a", "d", "d", "a", "wait 2");
		Assert.Equal(0, Said("sound: fall"));
		PlayerPrefs.SetInt("Mute", 1);
		// While a pass-level sound waits under mute, stepping over the gap at (1.05, 1.05) does
		// not make the player fall.
		SoundMusic.boolsoundpasslevel = true;
		Do("d", "w", "wait 2");
		Near(1.05f, 1.1f, 1.05f, At);
		Assert.False(Bool("Player", "Falling"));
	}

	[Fact]
	public void SecondTurnWaitsForCameraLimit()
	{
		Tutorial();
		// The second press comes while the first turn is running and is dropped; after the 2 s
		// wait a press is taken again.
		Do("right", "right");
		Assert.Equal("East", CameraMove.CameraDirection);
		Do("wait 2", "right");
		Assert.Equal("North", CameraMove.CameraDirection);
	}

	[Fact]
	public void SwipesDiagonalAndJustAfterTwoFingersAreIgnored()
	{
		Tutorial();
		// A diagonal swipe with equal 100-pixel moves on both axes is ignored.
		Do("swipe 300 300 200 200");
		Near(0, 1.1f, 0, At);
		Input.SetTouches(new Touch { position = new Vector2(300, 300) }, new Touch { position = new Vector2(500, 300) });
		Game.Run(Game.FrameStep);
		foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended })
		{
			// A one-finger rightward swipe of 200 pixels, made just after a two-finger touch, also
			// leaves the player in place.
			Input.SetTouches(new Touch { position = new Vector2(phase == TouchPhase.Began ? 300 : 500, 300), phase = phase });
			Game.Run(Game.FrameStep);
		}
		Game.Run(0.5f);
		Near(0, 1.1f, 0, At);
	}

	[Fact]
	public void NextLevelCases()
	{
		Tutorial();
		// Going on from index 52 gives End with CurrentLevel 0, Story leads on to Tutorial with
		// CurrentLevel 2, and index 53 says NO SUCH LEVEL and stays on Tutorial.
		Application.LoadLevel(52);
		Game.Run(0.1f);
		Do("q", "wait 3");
		Assert.Equal("End", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentLevel"));
		Application.LoadLevel("Story");
		Game.Run(0.1f);
		Do("q", "wait 3");
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
		Application.loadedLevel = 53;
		Do("q", "wait 3");
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.Equal(1, Said("NO SUCH LEVEL"));
	}

	[Fact]
	public void LevelLabelStaysNineSecondsWithIntroAndIntroRunsOnce()
	{
		Menu();
		Do("click Yes", "wait 8");
		Assert.Equal("LEVEL 0", Label("LevelLabel"));
		Do("wait 1");
		Assert.Null(GameObject.Find("LevelLabel"));
		// The intro writes CameraLevelON back to 0, so a restart goes straight to CameraMove.
		Assert.Equal(0, PlayerPrefs.GetInt("CameraLevelON"));
		Do("click Restart");
		Assert.NotNull(Camera.main.GetComponent<CameraMove>());
	}

	[Fact]
	public void MutedSoundsWaitAndPlayOnceSoundIsBack()
	{
		Tutorial();
		PlayerPrefs.SetInt("Mute", 1);
		Do("w");
		Assert.True(SoundMusic.boolsoundpoint);
		Assert.Equal(0, Said("sound: point"));
		PlayerPrefs.SetInt("Mute", 0);
		Do("wait 0.1");
		Assert.Equal(1, Said("sound: point"));
	}

	[Fact]
	public void CloseHoleSoundsUntilLeftButClosesOnEveryEntry()
	{
		Tutorial();
		Do("w", "w", "w");
		HoleCell hole = One<HoleCell>();
		// The collider is disabled by hand, and re-entering the cell closes it again while the
		// trigger sound stays at one.
		hole.GetComponent<BoxCollider>().enabled = false;
		Do("s", "w");
		Assert.True(hole.GetComponent<BoxCollider>().enabled);
		Assert.Equal(1, Said("sound: trigger"));
	}

	[Fact]
	public void ResumeWithNothingSavedLoadsTheMenu()
	{
		Menu();
		UIManagerScript before = One<UIManagerScript>();
		Do("click ResumeGame");
		Assert.Equal("Menu", Application.loadedLevelName);
		// A new UIManagerScript instance shows that the Menu scene was loaded again.
		Assert.NotSame(before, One<UIManagerScript>());
	}
}
