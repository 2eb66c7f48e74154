/*
 * Exercise the enemies, moving platform, camera, projectile lifetime, boundary and a pinned lamp
 * in Level1. Each test drives frames through Play and Host and checks positions, counts, timings
 * and component fields; times are read from Time.time or converted from frame counts at 0.02 s a
 * frame. EnemyTests cover the Walker, Pacer, Monster, Turret and Cannon; WorldTests cover the
 * rest.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	[Fact]
	public void WalkerWalksWhileThePlayerIsNearAndTwoBulletsKillIt()
	{
		Play.Level("Level1");
		float x = Play.At("Walker").x;
		Play.Frames(10);
		// With the player near at the start, the walker advances 0.04 a frame: 0.4 over ten
		// frames.
		Assert.Equal(x + 0.4f, Play.At("Walker").x, 3);
		Host.Frame("Fire1");
		Play.Touch("Walker", "RifleShot(Clone)");
		// One rifle hit drops health to 1, removes the shot and plays the hit particles; the
		// second hit, after 15 frames of cooldown, removes the walker.
		Assert.Equal(1, Play.Get<EnemyMovement>("Walker").health);
		Assert.Null(Play.Get("RifleShot(Clone)"));
		Assert.True(Play.Get<ParticleSystem>("WalkerHit").isPlaying);
		Play.Frames(15);
		Host.Frame("Fire1");
		Play.Touch("Walker", "RifleShot(Clone)");
		Assert.Null(Play.Get("Walker"));
	}

	[Fact]
	public void WalkerAndMonsterStayStillWhileThePlayerIsFarOrAbove()
	{
		Play.Level("Level1");
		float x = Play.At("Walker").x;
		MonsterExplode monster = Play.Get<MonsterExplode>("Monster");
		// The player is placed above, then far right, then far below; in none of these spots may
		// the walker move or the monster start ticking.
		Play.Place("Player", -2f, 3f);
		Play.Frames(5);
		Play.Place("Player", 3f, 0f);
		Play.Frames(5);
		Assert.Equal(x, Play.At("Walker").x);
		Play.Place("Player", -8f, -5f);
		Play.Frames(5);
		Assert.False(monster.startTick);
		// At (−2, 0) a single frame is enough for both to react.
		Play.Place("Player", -2f, 0f);
		Host.Frame();
		Assert.True(Play.At("Walker").x > x);
		Assert.True(monster.startTick);
	}

	[Fact]
	public void PacerPacesASecondEachWayAndFiresEvery3SecondsTowardThePlayer()
	{
		Play.Level("Level1");
		Enemy2Movement pacer = Play.Get<Enemy2Movement>("Pacer");
		Play.Until(() => pacer.direction == "left");
		// Pacing turns at x 6 and x 4, checked to one decimal place.
		Assert.Equal(6f, Play.At("Pacer").x, 1);
		Play.Until(() => pacer.direction == "right");
		Assert.Equal(4f, Play.At("Pacer").x, 1);
		Play.Until(() => Play.Get("EnemyBullet(Clone)") != null);
		float x = Play.At("EnemyBullet(Clone)").x;
		Host.Frame();
		// Enemy bullets move 0.08 a frame, 4 units a second, toward the player; after the player
		// moves to x 7 the next bullet travels the other way.
		Assert.Equal(x - 0.08f, Play.At("EnemyBullet(Clone)").x, 3);
		Play.Place("Player", 7f, 0f);
		// Waiting for the current bullet to vanish first makes the next one found a bullet fired
		// after the move.
		Play.Until(() => Play.Get("EnemyBullet(Clone)") == null);
		Play.Until(() => Play.Get("EnemyBullet(Clone)") != null);
		x = Play.At("EnemyBullet(Clone)").x;
		Host.Frame();
		Assert.Equal(x + 0.08f, Play.At("EnemyBullet(Clone)").x, 3);
		Host.Frame("Fire1");
		Play.Touch("Pacer", "RifleShot(Clone)");
		Assert.Equal(1, pacer.health);
		Assert.True(Play.Get<ParticleSystem>("PacerHit").isPlaying);
	}

	[Fact]
	public void MonsterBeepsThreeSecondsThenExplodesForTwoHealthAndIsGoneASecondLater()
	{
		Play.Level("Level1");
		MonsterExplode monster = Play.Get<MonsterExplode>("Monster");
		Play.Place("Player", -2f, 0f);
		Host.Frame();
		float start = Time.time;
		Play.Until(() => monster.exploded);
		// Three beeps must take between 3 and 3.1 seconds of game time.
		Assert.InRange(Time.time - start, 3f, 3.1f);
		Assert.Equal(3, monster.timesBeeped);
		Assert.True(Play.Get("Explosion").activeSelf);
		Assert.True(Play.Get<Animator>("Monster").flags["ReadyToExplode"]);
		Assert.True(Play.Get("Monster").GetComponents<AudioSource>()[0].isPlaying);
		Play.Touch("Player", "Explosion");
		Assert.Equal(1f, Play.Get<PlayerMovement>("Player").health);
		// The monster must be gone within 55 frames, about 1.1 seconds.
		Play.Until(() => Play.Get("Monster") == null, 55);
	}

	[Fact]
	public void TurretHoldsThePlayersBearingOnEitherSideAndFiresAlongTheBarrelAFireRateAfterTheyEnter()
	{
		Play.Level("Level1");
		HingeJoint2D joint = Play.Get<HingeJoint2D>("Turret");
		Play.Touch("Player", "Turret");
		float start = Time.time;
		Play.Until(() => Play.Get("CannonShot(Clone)") != null);
		// The first cannon shot appears one second after the player enters, to one decimal place.
		Assert.Equal(1f, Time.time - start, 1);
		Assert.True(Play.Get<Animator>("Turret").flags["Shooting"]);
		void AssertTheShotFliesAtThePlayer(float side)
		{
			Vector3 bearing = Play.At("Player") - Play.At("Turret");
			// Vector3.Angle is unsigned, so side supplies the sign: 1 from the starting spot, −1
			// after the player moves to x 7.5. The shot's velocity must be the unit bearing times
			// 5.
			Assert.Equal(side * Vector3.Angle(new Vector3(0f, 1f, 0f), bearing), joint.jointAngle, 2);
			Vector2 velocity = Play.Newest("CannonShot(Clone)").GetComponent<Rigidbody2D>().velocity;
			Assert.Equal(bearing.normalized.x * 5f, velocity.x, 2);
			Assert.Equal(bearing.normalized.y * 5f, velocity.y, 2);
		}
		AssertTheShotFliesAtThePlayer(1f);
		GameObject last = Play.Newest("CannonShot(Clone)");
		Play.Place("Player", 7.5f, 0f);
		Play.Until(() => Play.Newest("CannonShot(Clone)") != last);
		AssertTheShotFliesAtThePlayer(-1f);
	}

	[Fact]
	public void TurretMotorTurnsBackPast54AndMinus54AndSweepsAgainWhenThePlayerLeaves()
	{
		Play.Level("Level1");
		HingeJoint2D joint = Play.Get<HingeJoint2D>("Turret");
		// The motor sweeps past 54 degrees and must turn back within five frames, likewise at −54.
		Play.Until(() => joint.jointAngle > 54f);
		Play.Frames(5);
		Assert.True(joint.jointAngle < 54f);
		Play.Until(() => joint.jointAngle < -54f);
		Play.Frames(5);
		Assert.True(joint.jointAngle > -54f);
		Play.Touch("Player", "Turret");
		Play.Touch("Player", "Turret", false);
		// After the player leaves, the motor runs again with limits back at ±60, so within 20
		// frames the angle lies between ±54.
		Assert.True(joint.useMotor);
		Assert.Equal(-60f, joint.limits.min);
		Assert.Equal(60f, joint.limits.max);
		Play.Frames(20);
		Assert.InRange(joint.jointAngle, -54f, 54f);
	}

	[Fact]
	public void CannonFiresOnTheFirstFrameAHeroIsInItsTriggerThenEveryFireRate()
	{
		Play.Level("Level1");
		// Player contact alone fires nothing; FloorCheck entering fires a shot on that same frame.
		Play.Touch("Player", "Cannon");
		Assert.Null(Play.Get("CannonShot(Clone)"));
		Play.Touch("FloorCheck", "Cannon");
		Assert.Equal(1, Play.Count("CannonShot(Clone)"));
		// The second shot appears after more than 45 and by 55 further frames; once FloorCheck
		// leaves, no shot appears in 60 frames.
		Play.Frames(45);
		Assert.Equal(1, Play.Count("CannonShot(Clone)"));
		Play.Frames(10);
		Assert.Equal(2, Play.Count("CannonShot(Clone)"));
		Play.Touch("FloorCheck", "Cannon", false);
		GameObject last = Play.Newest("CannonShot(Clone)");
		Play.Frames(60);
		Assert.Same(last, Play.Newest("CannonShot(Clone)"));
	}
}

public class WorldTests
{
	[Fact]
	public void ABulletOnTheTriggerStartsItsPlatformWhichTurnsEvery5Seconds()
	{
		Play.Level("Level1");
		Host.Frame("Fire1");
		Play.Touch("PlatformTrigger", "RifleShot(Clone)");
		PlatformMovement platform = Play.Get<PlatformMovement>("MovingPlatform");
		Assert.True(platform.move);
		// The hit destroys both the trigger and the shot.
		Assert.Null(Play.Get("PlatformTrigger"));
		Assert.Null(Play.Get("RifleShot(Clone)"));
		// The limit of 260 frames is 5.2 s, just above one 5-second leg.
		Play.Until(() => platform.direction == "right", 260);
		Assert.Equal(-7f, Play.At("MovingPlatform").x, 1);
		float turned = Time.time;
		Play.Until(() => platform.direction == "left", 260);
		Assert.Equal(5f, Time.time - turned, 1);
	}

	[Fact]
	public void CameraFollowsWithinTheBordersScrollsAndFollowsLeft()
	{
		Play.Level("Level1");
		CameraMovement camera = Play.Get<CameraMovement>("Camera");
		Play.Frames(5, "d");
		// Subtracting (0, 0, −10) undoes the camera's z of −10, so the camera sits right over the
		// player.
		Assert.Equal(Play.At("Player"), Play.At("Camera") - new Vector3(0f, 0f, -10f));
		float x = Play.At("Camera").x;
		Play.Place("Player", 6f, 1f);
		Host.Frame();
		Play.Place("Player", 6f, 6f);
		Host.Frame();
		// With the player raised to y 6 the camera stays at y 1, held by the top border, and x
		// stays put too.
		Assert.Equal(new Vector3(x, 1f, -10f), Play.At("Camera"));
		camera.cameraFollow2 = false;
		camera.cameraMove = true;
		Play.Frames(10);
		// Scrolling moves the camera 0.02 a frame left, 0.2 over ten frames.
		Assert.Equal(x - 0.2f, Play.At("Camera").x, 3);
		camera.cameraMove = false;
		camera.cameraFollow = true;
		Play.Place("Player", -1f, 0f);
		Play.Frames(2, "a");
		Assert.Equal(Play.At("Player").x, Play.At("Camera").x);
		Play.Frames(2, "d");
		// Walking left the camera tracks the player; walking back right it stays at −1.08, two
		// 0.04 steps left of −1.
		Assert.Equal(-1.08f, Play.At("Camera").x, 3);
	}

	[Fact]
	public void ShotsAreGoneAfter2SecondsAndWhatLeavesTheBoundaryIsDestroyed()
	{
		Play.Level("Level1");
		Host.Frame("Fire1");
		GameObject shot = Play.Get("RifleShot(Clone)");
		// Shots last 2 s, 100 frames: present after 96 frames, gone by 106.
		Play.Frames(95);
		Assert.Contains(shot, Host.scene);
		Play.Frames(10);
		Assert.DoesNotContain(shot, Host.scene);
		Host.Frame("Fire1");
		Play.Touch("Boundary", "RifleShot(Clone)", false);
		Assert.Null(Play.Get("RifleShot(Clone)"));
	}

	[Fact]
	public void TheBoundarySparesNogrenadeNodespawnAndHero()
	{
		Play.Level("Level1");
		// Placed at x 20 and reported as leaving the boundary; none of these may be destroyed.
		GameObject[] spared = new[] { "nogrenade", "nodespawn", "hero" }.Select(tag => Play.Put(tag, new Vector3(20f, 0f, 0f))).ToArray();
		foreach (GameObject part in spared)
		{
			Host.Contact(Play.Get("Boundary"), part, false);
		}
		Host.Frame();
		Assert.All(spared, part => Assert.Contains(part, Host.scene));
	}

	[Fact]
	public void APinnedObjectStaysWhereAndAsItWasPlaced()
	{
		Play.Level("Level1");
		Play.Get<PlatformMovement>("MovingPlatform").move = true;
		Play.Get("MovingPlatform").transform.rotation = Quaternion.AngleAxis(30f, new Vector3(0f, 0f, 1f));
		Play.Frames(20);
		Transform lamp = Play.Get("Lamp").transform;
		// The lamp must stay at (3, 3) with the identity rotation (w 1) although the platform
		// moves and is rotated.
		Assert.Equal(3f, lamp.position.x, 3);
		Assert.Equal(3f, lamp.position.y, 3);
		Assert.Equal(1f, lamp.rotation.w, 3);
	}
}
