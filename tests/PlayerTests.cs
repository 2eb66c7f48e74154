/*
 * Drive the main menu, intro, music, ending cutscene and the player's controls through Play and
 * Host, one simulated frame per call, and check what the scene holds after each step. Every test
 * starts a fresh level with Play.Level, then feeds held keys, clicks or contacts and asserts on
 * positions, component fields, animator flags and the loaded level index. Expected distances
 * follow from a fixed per-frame step: ten frames holding d move the player 0.4, so 0.04 a frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static void ClickMenu()
	{
		// The click goes to whatever Host.pointer names, so the pointer must be set before the
		// frame that holds mouse0.
		Host.pointer = Play.Get("Menu");
		Host.Frame("mouse0");
	}

	[Fact]
	public void ClickRaisesCameraThenEachReturnStepsTheIntroAndTheLastLoadsLevel1()
	{
		Play.Level("Mainmenu");
		ClickMenu();
		// Return only steps the intro once the camera has risen to y 11; the next test checks that
		// a press before that is ignored.
		Play.Until(() => Play.At("Camera").y >= 11f);
		Transform menu = Play.Get("Menu").transform;
		Play.Press();
		Assert.False(menu.GetChild(2).gameObject.activeSelf);
		for (int slide = 3; slide <= 14; slide++)
		{
			Play.Press();
			// Range(3, 12) yields child indices 3 to 14, the twelve intro slides; after each press
			// exactly one of them, the current slide, may have its renderer enabled.
			Assert.Equal(new[] { slide }, Enumerable.Range(3, 12).Where(i => menu.GetChild(i).renderer.enabled));
		}
		Play.Press();
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Play.Get("Player"));
	}

	[Fact]
	public void MenuIgnoresReturnUntilTheCameraIsUp()
	{
		Play.Level("Mainmenu");
		ClickMenu();
		// Fifty frames do not bring the camera up, so the press that follows must leave count at
		// zero and the hint still active.
		Play.Frames(50);
		Play.Press();
		Assert.Equal(0, Play.Get<Mainmenu>("Menu").count);
		Assert.True(Play.Get("Hint").activeSelf);
	}

	[Fact]
	public void IntroPlaysThenTheLoopAndTheMusicSurvivesALoad()
	{
		Play.Level("Mainmenu");
		AudioSource[] music = Play.Get("Music").GetComponents<AudioSource>();
		Assert.True(music[0].isPlaying);
		Assert.False(music[1].isPlaying);
		Play.Until(() => !music[0].isPlaying);
		// One frame after the first source stops, the second source is expected to be playing.
		Host.Frame();
		Assert.True(music[1].isPlaying);
		Application.LoadLevel("Level1");
		Host.Frame();
		Assert.NotNull(Play.Get("Player"));
		// After the load the same Music object must still be found, and only one of it, so the new
		// level does not add a second.
		Assert.Same(music[0].gameObject, Play.Get("Music"));
		Assert.Equal(1, Play.Count("Music"));
	}

	[Fact]
	public void EndingShowsNothingBeforeEndThenOneSlidePerPressAndTheAlienComesDown()
	{
		Play.Level("Cutscene");
		Transform ending = Play.Get("Ending").transform;
		// Indices 0 to 14 of Ending's children whose renderers are on; an empty array means no
		// slide is shown.
		int[] Shown() => Enumerable.Range(0, 15).Where(i => ending.GetChild(i).renderer.enabled).ToArray();
		Play.Frames(5);
		Play.Press();
		Assert.Empty(Shown());
		Play.Touch("Player", "End");
		Assert.Equal(new[] { 0 }, Shown());
		for (int slide = 1; slide <= 14; slide++)
		{
			Play.Press();
			Assert.Equal(new[] { slide }, Shown());
			if (slide == 3)
			{
				Play.Frames(120);
				// Checked after slide 3 plus 120 extra frames, by which time the alien must have
				// come down into this narrow band.
				Assert.InRange(Play.At("Alien").y, -5.91f, -5.8f);
			}
		}
	}
}

public class PlayerTests
{
	static PlayerMovement Player => Play.Get<PlayerMovement>("Player");

	[Fact]
	public void DMovesRightAndTurnsTheSpriteAThenBackReleaseStops()
	{
		Play.Level("Level1");
		Play.Frames(10, "d");
		// Ten frames at 0.04 a frame give 0.4; the sprite is turned by a negative x scale, and
		// back by a positive one.
		Assert.Equal(0.4f, Play.At("Player").x, 3);
		Assert.True(Play.Get("Player").transform.localScale.x < 0f);
		Assert.True(Play.Get<Animator>("Player").flags["Running"]);
		Play.Frames(10, "a");
		Assert.Equal(0f, Play.At("Player").x, 3);
		Assert.True(Play.Get("Player").transform.localScale.x > 0f);
		Play.Frames(3);
		Assert.Equal(0f, Play.At("Player").x, 3);
		Assert.False(Play.Get<Animator>("Player").flags["Running"]);
	}

	[Fact]
	public void SpaceOnTheFloorJumpsThePushFadesAndLandingEndsIt()
	{
		Play.Level("Level1");
		Play.Touch("FloorCheck", "Floor");
		Host.Frame(0, "space");
		Host.Frame();
		Assert.True(Player.jumping);
		Play.Frames(5);
		// ySpeed is expected at 20 − 6 × 40 × 0.02 = 15.2 at this point.
		Assert.Equal(20f - 6 * 40f * 0.02f, Player.ySpeed, 3);
		Assert.True(Play.At("Player").y > 0f);
		Play.Touch("Player", "Floor");
		Assert.False(Player.jumping);
	}

	[Fact]
	public void JumpIsRefusedOffPlatform1OrWhileJumpingAndAMovingPlatformLandsIt()
	{
		Play.Level("Level1");
		Play.Frames(2, "space");
		// Space held before any floor contact, and again after FloorCheck touches a Spike, must
		// not start a jump.
		Play.Touch("FloorCheck", "Spike");
		Play.Frames(2, "space");
		Assert.False(Player.jumping);
		Play.Touch("FloorCheck", "Floor");
		Play.Frames(2, "space");
		// While already jumping, held space must not push again, so ySpeed has to keep falling
		// below the value read next.
		Play.Touch("FloorCheck", "Floor");
		float push = Player.ySpeed;
		Play.Frames(2, "space");
		Assert.True(Player.ySpeed < push);
		Play.Touch("Player", "MovingPlatform");
		Assert.False(Player.jumping);
	}

	[Fact]
	public void HitsCostHealthWithBloodAndDeathReloadsTheLevel()
	{
		Play.Level("Level1");
		Play.Touch("Player", "Spike");
		Assert.Equal(2f, Player.health);
		Assert.True(Play.Get<ParticleSystem>("Blood").isPlaying);
		Play.Until(() => Play.Get("EnemyBullet(Clone)") != null);
		Play.Touch("Player", "EnemyBullet(Clone)");
		Assert.Equal(1f, Player.health);
		Assert.Null(Play.Get("EnemyBullet(Clone)"));
		GameObject before = Play.Get("Player");
		Play.Touch("Player", "Walker");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotSame(before, Play.Get("Player"));
		Assert.Equal(3f, Player.health);
	}

	[Fact]
	public void PastX8LoadsTheCutsceneWhereEndStopsInputRunningAndShooting()
	{
		Play.Level("Level1");
		// Holding d walks right until the level index changes; the 300-frame cap ends the loop,
		// and the assertion below then fails.
		for (int i = 0; i < 300 && Application.loadedLevel == 1; i++)
		{
			Host.Frame("d");
		}
		Assert.Equal(2, Application.loadedLevel);
		Host.Frame("d");
		// The contact is registered without a frame of its own, so the next frame still holds d.
		Host.Contact(Play.Get("Player"), Play.Get("End"), true);
		Host.Frame("d");
		Play.Frames(2, "a", "Fire1");
		Assert.True(Player.ending);
		// Once End is reached, xSpeed stays at 0.04 even while a is held, Running is off, the
		// Shoot component is gone and Fire1 spawns nothing.
		Assert.Equal(0.04f, Player.xSpeed, 3);
		Assert.False(Play.Get<Animator>("Player").flags["Running"]);
		Assert.Null(Play.Get<Shoot>("Player"));
		Assert.Equal(0, Play.Count("RifleShot(Clone)"));
	}

	[Fact]
	public void AMovingPlatformCarriesThePlayerLandingFromAboveUntilItLeaves()
	{
		Play.Level("Level1");
		Play.Get<PlatformMovement>("MovingPlatform").move = true;
		Play.Place("Player", 3f, 2.5f);
		Play.Touch("Player", "MovingPlatform");
		float x = Play.At("Player").x;
		Play.Frames(10);
		// The moving platform carries the player 0.4 left over ten frames; once the contact ends,
		// the player must stay put.
		Assert.Equal(x - 0.4f, Play.At("Player").x, 3);
		Play.Touch("Player", "MovingPlatform", false);
		x = Play.At("Player").x;
		Play.Frames(10);
		Assert.Equal(x, Play.At("Player").x, 3);
	}

	[Fact]
	public void APlatformCarriesOnlyWhenItMovesAndOnlyFromAbove()
	{
		Play.Level("Level1");
		Play.Place("Player", 3f, 2.5f);
		Play.Touch("Player", "MovingPlatform");
		// The platform is not moving yet, so the player is not parented; the second touch comes
		// from below (y 1.5) and must not parent either.
		Assert.Null(Play.Get("Player").transform.parent);
		Play.Get<PlatformMovement>("MovingPlatform").move = true;
		Play.Place("Player", 3f, 1.5f);
		Play.Touch("Player", "MovingPlatform");
		Assert.Null(Play.Get("Player").transform.parent);
	}
}
