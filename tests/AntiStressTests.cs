/*
 * Plays the AntiStress run through scripted commands. The first test checks the HUD, the obstacle
 * layout, the jump, the recycling of obstacles, the camera and the score. The second checks the
 * crash, the saved best score, restart and exit. Runner and At look up the runner under "Player"
 * again on each use. Next and Approach pick obstacles by their x relative to the runner, so they
 * expect the run to move towards larger x.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AntiStressTests : Play
{
	static RunController Runner { get { return Get<RunController>("Player"); } }
	static Vector3 At { get { return Runner.transform.position; } }

	/// <summary>Runs until the obstacle is this far ahead of the runner (10 s at the most).</summary>
	static Transform Approach (Transform obstacle, float gap)
	{
		for (int i = 0; i < 500 && obstacle.position.x - At.x > gap; i++) Do("wait 0.02");
		return obstacle;
	}

	static Transform Next { get { return Runner.Obstacles.preloadedObstacles.First(o => o.position.x > At.x); } }

	[Fact]
	public void TheRunnerStartsOnATapRunsJumpsAndPassesObstacles ()
	{
		ToRace("AntiStress");
		Assert.Equal("Tap to start", Text("startHintUI"));
		// The preloaded obstacles must sit at four different x positions.
		Assert.Equal(4, Runner.Obstacles.preloadedObstacles.Select(o => o.position.x).Distinct().Count());
		// Every uv in each obstacle's mesh must be the same point.
		Assert.All(Runner.Obstacles.preloadedObstacles, o => Assert.Single(o.GetComponent<MeshFilter>().mesh.uv.Distinct()));
		// With the stub's 800 by 480 screen, 0.1 * 800 / 480 is about 0.167, compared to three
		// decimals.
		Assert.Equal(0.1f * 800 / 480, Get<Transform>("ScoreUI").localScale.y, 3);
		Do("wait 1");
		// Before the tap, the runner must not move even after a second.
		Assert.Equal(0, At.x);
		Do("tap startHintUI");
		Assert.True(Runner.play && Get<AudioSource>("BackgroundMusicPlayer").isPlaying);
		Assert.Equal(string.Empty, Text("startHintUI"));
		Transform first = Approach(Next, 2);
		// A tap with the next obstacle 2 ahead starts a jump: after 0.1 s the runner is above 1,
		// and after one more second it is back on the ground.
		Do("tap startHintUI", "wait 0.1");
		Assert.True(At.y > 1);
		Do("wait 1");
		Assert.Equal(0, At.y);
		Assert.False(Runner.gameOver);
		// Taken before the first obstacle is passed, so that obstacle's new place can be measured
		// from the one farthest ahead.
		float lastAhead = Runner.Obstacles.preloadedObstacles.Max(o => o.position.x);
		Approach(first, -4.9f);
		Do("wait 0.1");
		// Once the first obstacle is 4.9 behind, it must become the last in the list, 8 to 14
		// beyond the old farthest one.
		Assert.Equal(first, Runner.Obstacles.preloadedObstacles.Last());
		Assert.InRange(first.position.x - lastAhead, 8, 14);
		Assert.InRange(Get<Transform>("Main Camera").position.x - At.x, 2.85f, 3);
		Do("tilt 0.5", "wait 0.1");
		// A tilt of 0.5 pulls the camera's lead over the runner down from 2.85–3 to 2.45–2.6.
		Assert.InRange(Get<Transform>("Main Camera").position.x - At.x, 2.45f, 2.6f);
		Assert.NotEqual(new Color(0.3f, 0.6f, 0.9f), Get<Camera>("Main Camera").backgroundColor);
		// The score shown is the runner's x cut to a whole number.
		Assert.Equal(((int)At.x).ToString(), Text("ScoreUI"));
	}

	[Fact]
	public void AnObstacleEndsTheRunThenRestartOrExit ()
	{
		ToRace("AntiStress");
		Do("tap startHintUI");
		// A gap of 1.2 and another 0.2 s bring the runner into the obstacle.
		Approach(Next, 1.2f);
		Do("wait 0.2");
		Assert.True(Runner.gameOver && Get<AudioSource>("SFXPlayer").isPlaying);
		Assert.Equal(0.1f * 800 / 480, Get<Transform>("restrartButton").localScale.y, 3);
		float best = PlayerPrefs.GetFloat("BestScore");
		Assert.True(best > 5);
		// best.ToString("0") rounds the saved float the same way the texts must show it.
		Assert.Equal("Score: " + best.ToString("0"), Text("ScoreUI"));
		Assert.Equal("New record: " + best.ToString("0"), Text("newRecordUI"));
		Do("tap restrartButton");
		Assert.Equal(5, Application.loadedLevel);
		Assert.False(Runner.play);
		Do("tap startHintUI");
		// An obstacle set 3 ahead ends this second run within a second. The saved best must stay
		// the same and no record text is shown.
		Runner.Obstacles.preloadedObstacles[0].position = At + new Vector3(3, 0, 0);
		Do("wait 1");
		Assert.True(Runner.gameOver);
		Assert.Equal(best, PlayerPrefs.GetFloat("BestScore"));
		Assert.Equal(string.Empty, Text("newRecordUI"));
		Do("tap exitButton");
		// Exit leads to level 1, the level the garage's Starter loads in the menu tests.
		Assert.Equal(1, Application.loadedLevel);
	}
}
