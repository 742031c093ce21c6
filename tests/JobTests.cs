// One test for each job of ../shared/jobs.md, played through the example.
using System.Linq;
using UnityEngine;
using Xunit;
using static UnityEngine.GameObject;

public class JobTests
{
	/// <summary>
	/// This returns every object in the scene with that name, where Find returns only the first.
	/// </summary>
	static GameObject[] All(string name) => Engine.Objects.Where(o => o.name == name).ToArray();
	static PlayerScript Player => Find("Player").GetComponent<PlayerScript>();
	static CameraScript Camera => Find("Main Camera").GetComponent<CameraScript>();

	/// <summary>
	/// Setup loads the menu. In the click frame the Play button asks for the level, and Step loads
	/// it at its end. "frame" then runs the level's first frame.
	/// </summary>
	static void Level()
	{
		Game.Setup();
		Game.Play("click Play");
		Game.Play("frame");
	}

	[Fact]
	public void MenuDrawsPlayAndLoadsLevel()
	{
		Game.Setup();
		Game.Play("frame");
		Assert.Equal(new[] { "button Play", "label By Sample Studio" }, GUI.drawn);
		Game.Play("click Play");
		Assert.NotNull(Find("Player"));
	}

	[Fact]
	public void SpawnerPlacesFloorsEveryFiveSecondsWithSpikesAndPlatforms()
	{
		Level();
		// This is 825 frames, on top of the one that Level ran.
		Game.Play("16.5");
		Assert.Equal(4, All("B10x1(Clone)").Length);
		// The first frame reads the seeds before their first draw: its spike and platform sit at 0.
		Assert.All(All("B1x1(Clone)").Skip(1), b => Assert.InRange(b.transform.position.y, 1, 5));
		Assert.All(All("SpikePlatform(Clone)").Skip(1), b => Assert.InRange(b.transform.position.y, 2, 3));
		Game.Play("89.5");
		Assert.Equal(80, Find("Spawner").GetComponent<BlockSpawnScript>().SpikeBlock);
	}

	[Fact]
	public void BlocksSlideLeftAndGoAfterTheirLifeTime()
	{
		Level();
		var floor = Find("B10x1(Clone)");
		Game.Play("10");
		Assert.Equal(-10, floor.transform.position.x, 0.01);
		Game.Play("14.9");
		Assert.Contains(floor, Engine.Objects);
		// Counting the first frame's 0.02 s, the floor is still there at 24.92 s of level time and
		// gone by 25.12 s.
		Game.Play("0.2");
		Assert.DoesNotContain(floor, Engine.Objects);
	}

	[Fact]
	public void JumpPushesUpAndFlipsOnlyWhenGrounded()
	{
		Level();
		Game.Play("land");
		// Leaving the contact first puts the jump in the air, so no animation plays.
		Game.Play("leave");
		Game.Play("jump");
		Assert.Null(Player.animation.playing);
		Game.Play("land");
		Game.Play("jump");
		// force sums every AddForce, so up * 5 means exactly one push, from the grounded jump.
		Assert.Equal(Vector3.up * 5, Player.rigidbody.force);
		Assert.Equal("Flip", Player.animation.playing);
	}

	[Fact]
	public void OnlyDeathTriggerExplodesThePlayer()
	{
		Level();
		// The floor clone is Untagged, unlike B1x1, which Setup tags "Death".
		Game.Play("touch B10x1(Clone)");
		Assert.False(Camera.PlayerDead);
		Game.Play("touch B1x1(Clone)");
		Assert.Null(Find("Player"));
		Assert.NotNull(Find("Explosion(Clone)"));
		Assert.True(Camera.PlayerDead);
	}

	[Fact]
	public void FallKillsAndAsWrittenExplodes()
	{
		Level();
		// The player is moved to y -10 before the frame runs, and the explosion clone is expected
		// at that height.
		Game.Play("fall");
		Assert.True(Camera.PlayerDead);
		Assert.Equal(-10, Find("Explosion(Clone)").transform.position.y);
	}

	[Fact]
	public void TimerRisesEverySecondAndStopsAfterDeath()
	{
		Level();
		Assert.Contains("box Time Survived 1", GUI.drawn);
		Game.Play("10");
		Assert.Contains("box Time Survived 10", GUI.drawn);
		Game.Play("touch B1x1(Clone)");
		Game.Play("10");
		Assert.InRange(Camera.TimeAlive, 10, 11);
	}

	[Fact]
	public void DeathScreenShowsTimeAndRetryLoadsLevelAfresh()
	{
		Level();
		Assert.DoesNotContain("button Retry?", GUI.drawn);
		Game.Play("touch B1x1(Clone)");
		Assert.Equal(new[] { "label Time Survived 1 Seconds", "button Retry?", "box Time Survived 1" }, GUI.drawn);
		Game.Play("click Retry?");
		Assert.False(Camera.PlayerDead);
		// The reload runs at the end of the click frame, so the new level has run no frame and has
		// no clones yet.
		Assert.Empty(All("B10x1(Clone)"));
	}

	[Fact]
	public void CameraFlipsAfter150Seconds()
	{
		Level();
		Game.Play("149");
		Assert.Equal(0, Camera.transform.rotation.z);
		Game.Play("2");
		// This check comes 151.02 s in. Euler(0, 0, 180) has z = sin 90° = 1, while at 149.02 s z
		// is still 0.
		Assert.Equal(1, Camera.transform.rotation.z);
	}
}
