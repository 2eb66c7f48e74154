/*
 * Check the weapons through held keys: Fire1 fires the current weapon, Fire2 swaps between rifle
 * and shotgun, q throws a grenade, and w or s tilt the aim. Projectiles are found by their clone
 * names, with Play.Newest picking the latest when several exist. The 30 and 60 frame waits between
 * shots keep clear of the cooldowns the second test measures.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests
{
	/// <summary>
	/// Reads the most recent clone, so earlier projectiles with the same name do not interfere.
	/// </summary>
	static Vector2 Velocity(string name) => Play.Newest(name).GetComponent<Rigidbody2D>().velocity;

	static void AssertVelocity(float x, float y, string name)
	{
		Assert.Equal(x, Velocity(name).x, 3);
		Assert.Equal(y, Velocity(name).y, 3);
	}

	[Fact]
	public void Fire1RifleFire2ShotgunQGrenadeOnTheSideThatDChose()
	{
		Play.Level("Level1");
		Host.Frame("Fire1");
		// The rifle shot spawns at x −0.6, left of the player; after holding d, shots spawn 0.6 to
		// the player's right.
		Assert.Equal(-0.6f, Play.At("RifleShot(Clone)").x, 3);
		Assert.True(Play.Get("Player").GetComponents<AudioSource>()[0].isPlaying);
		Play.Frames(20);
		Host.Frame("Fire2");
		Play.Frames(30);
		Host.Frame("m");
		// Sum(Play.Count) adds the counts of the three pellet names; one shotgun blast makes one
		// of each.
		Assert.Equal(3, new[] { "PelletStraight(Clone)", "PelletUp(Clone)", "PelletDown(Clone)" }.Sum(Play.Count));
		Assert.True(Play.Get("Player").GetComponents<AudioSource>()[1].isPlaying);
		Play.Frames(30);
		Host.Frame("q");
		Assert.Equal(1, Play.Count("Grenade(Clone)"));
		Play.Frames(60, "d");
		Host.Frame("Fire1");
		Assert.Equal(Play.At("Player").x + 0.6f, Play.Newest("PelletStraight(Clone)").transform.position.x, 3);
		// Reloading the level must bring the rifle back, and facing is set again with d before
		// firing.
		Application.LoadLevel(1);
		Host.Frame();
		Play.Frames(2, "d");
		Host.Frame("Fire1");
		Assert.Equal(Play.At("Player").x + 0.6f, Play.Newest("RifleShot(Clone)").transform.position.x, 3);
	}

	[Fact]
	public void Fire2SwitchesToTheShotgunAndBackAndOneCooldownHoldsFireAfterASwitchOrAGrenade()
	{
		Play.Level("Level1");
		Host.Frame("Fire2");
		// Fire1 right after the swap is held back by the cooldown; 30 frames later it fires.
		Host.Frame("Fire1");
		Assert.Equal(0, Play.Count("PelletStraight(Clone)"));
		Play.Frames(30);
		Host.Frame("Fire1");
		Assert.Equal(1, Play.Count("PelletStraight(Clone)"));
		Play.Frames(30);
		Host.Frame("Fire2");
		Play.Frames(30);
		Host.Frame("q");
		// After the grenade, Fire1 must wait: nothing at once, a shot after 60 frames.
		Host.Frame("Fire1");
		Assert.Equal(0, Play.Count("RifleShot(Clone)"));
		Play.Frames(60);
		Host.Frame("Fire1");
		Assert.Equal(1, Play.Count("RifleShot(Clone)"));
	}

	[Fact]
	public void ShotsFlyToTheSideThePlayerFacesAimedByWAndS()
	{
		Play.Level("Level1");
		Host.Frame("Fire1", "w");
		AssertVelocity(-10f, 5f, "RifleShot(Clone)");
		float x = Play.At("RifleShot(Clone)").x;
		Host.Frame();
		// A speed of 10 moves the shot 0.2 in one frame, which fixes the frame time at 0.02 s.
		Assert.Equal(x - 0.2f, Play.At("RifleShot(Clone)").x, 3);
		Play.Frames(20, "d");
		Host.Frame("Fire1", "s");
		AssertVelocity(10f, -5f, "RifleShot(Clone)");
	}

	[Fact]
	public void PelletsSpreadWithWAndWithS()
	{
		Play.Level("Level1");
		Host.Frame("Fire2");
		Play.Frames(30);
		Host.Frame("Fire1", "w");
		// With w all three pellets get upward y (3, 4, 2); with s the y values flip sign and the
		// up and down pellets swap their x speeds.
		AssertVelocity(-8f, 3f, "PelletStraight(Clone)");
		AssertVelocity(-7.5f, 4f, "PelletUp(Clone)");
		AssertVelocity(-8.5f, 2f, "PelletDown(Clone)");
		Play.Frames(30);
		Host.Frame("Fire1", "s");
		AssertVelocity(-8f, -3f, "PelletStraight(Clone)");
		AssertVelocity(-8.5f, -2f, "PelletUp(Clone)");
		AssertVelocity(-7.5f, -4f, "PelletDown(Clone)");
	}

	[Fact]
	public void GrenadeIsThrownFlatWithNothingHeldHighWithWAndLowWithS()
	{
		Play.Level("Level1");
		Host.Frame("q");
		// The grenade's x speed stays −5; only y changes: 1 flat, 4 with w, −4 with s.
		AssertVelocity(-5f, 1f, "Grenade(Clone)");
		Play.Frames(60);
		Host.Frame("q", "w");
		AssertVelocity(-5f, 4f, "Grenade(Clone)");
		Play.Frames(60);
		Host.Frame("q", "s");
		AssertVelocity(-5f, -4f, "Grenade(Clone)");
	}

	[Fact]
	public void AfterItsCountDownTheGrenadeDestroysWhatIsNearButTheSparedTags()
	{
		Play.Level("Level1");
		Host.Frame("q");
		Play.Frames(40);
		Vector3 at = Play.At("Grenade(Clone)");
		// One object per spared tag is put on the grenade, plus an untagged one at the same spot
		// and another 3 units away.
		GameObject[] spared = new[] { "nogrenade", "bullet", "Player", "Platform1", "PlatformMoving", "Trigger" }.Select(tag => Play.Put(tag, at)).ToArray();
		GameObject near = Play.Put("Untagged", at);
		GameObject far = Play.Put("Untagged", at + new Vector3(3f, 0f, 0f));
		// The near object still exists here; ten frames later it must be gone while the far one
		// and every spared one remain.
		Play.Frames(5);
		Assert.Contains(near, Host.scene);
		Play.Frames(10);
		Assert.DoesNotContain(near, Host.scene);
		Assert.Contains(far, Host.scene);
		Assert.All(spared, part => Assert.Contains(part, Host.scene));
	}
}
