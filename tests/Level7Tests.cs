/*
 * Drives the level 7 scene with text commands ("wait" advances time, "trigger" and "hit" send
 * contacts), then checks positions, visibility, and played clips and sounds on the scene's script.
 * xUnit builds a new class instance per test, so each test opens its own scene.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The start of level 7, through the scene that example/ builds, driven by time and contacts.
/// </summary>
public class Level7Tests
{
	private Level7Scene scene = (Level7Scene)Scene.Open("level7");

	/// <summary>
	/// Uses activeInHierarchy, so an object also counts as hidden when any parent is inactive.
	/// </summary>
	private bool Visible(string name)
	{
		return scene.Find(name).activeInHierarchy;
	}

	[Fact]
	public void IntroRollMovesBothCarsForwardTenUnitsASecond()
	{
		float start = scene.script.transform.localPosition.z;
		scene.Command("wait 1");
		// Compared to three decimal places: one second at ten units a second adds 10 to z.
		Assert.Equal(start + 10, scene.script.transform.localPosition.z, 3);
		Assert.Equal(scene.script.transform.localPosition, scene.script.policeCar.transform.localPosition);
	}

	[Fact]
	public void LightsShowSixSecondsAfterTheStart()
	{
		// Waits of 5.9 and then 0.2 seconds bracket the six-second mark.
		scene.Command("wait 5.9");
		Assert.False(Visible("lightPanel"));
		scene.Command("wait 0.2");
		Assert.True(Visible("lightPanel"));
	}

	[Fact]
	public void StartTriggerPlaysTheCameraClipThenFadesOutASecondLater()
	{
		// Triggering the barrier first shows that only the start trigger plays the clip.
		scene.Command("trigger barrier");
		Assert.Null(scene.script.camera.animation.lastPlayed);
		scene.Command("trigger start");
		Assert.Equal("camStart", scene.script.camera.animation.lastPlayed);
		Assert.True(Visible("fadePanel") && Visible("introCamera") && Visible("policeCar"));
		scene.Command("wait 1");
		Assert.True(!Visible("fadePanel") && !Visible("introCamera") && !Visible("policeCar"));
	}

	[Fact]
	public void BarrierHitShowsTheBarrierShakesTheCameraAndPlaysTheHitSound()
	{
		Vector3 rest = scene.script.camshake.transform.localPosition;
		// Hitting start first shows that only a barrier hit reveals the broken barrier.
		scene.Command("hit start");
		Assert.False(Visible("brokenBarrier"));
		scene.Command("hit barrier");
		Assert.True(Visible("brokenBarrier"));
		Assert.Equal("hit", scene.script.audio.lastPlayed.name);
		Assert.NotEqual(rest, scene.script.camshake.transform.localPosition);
		scene.Command("wait 1");
		Assert.Equal(rest, scene.script.camshake.transform.localPosition);
	}
}
