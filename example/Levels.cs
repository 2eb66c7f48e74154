// Does the host's part for the scripts in src/: builds each level's objects as the scripts expect them
// (tags, child order, AudioSource order, prefabs and the fields an inspector would set).
using UnityEngine;

public static class Levels
{
	/// <summary>
	/// Order matters: Host.Load sets Application.loadedLevel to a name's index here, and
	/// LoadLevel(int) reads this array, so Mainmenu is 0, Level1 is 1 and Cutscene is 2.
	/// </summary>
	public static readonly string[] names = { "Mainmenu", "Level1", "Cutscene" };

	/// <summary>Empties the scene and starts at the level.</summary>
	public static void Start(string level)
	{
		// Host.Begin resets the scene, events, contacts and time, then calls Build for the level;
		// Host calls Build again for every LoadLevel, at the end of that frame.
		Host.Begin(names, Build, level);
	}

	/// <summary>
	/// Before this runs, Host has dropped every object whose root is not kept, so an unknown name
	/// leaves only kept objects.
	/// </summary>
	static void Build(string level)
	{
		if (level == "Mainmenu")
		{
			BuildMainmenu();
		}
		else if (level == "Level1")
		{
			BuildLevel1();
		}
		else if (level == "Cutscene")
		{
			BuildCutscene();
		}
	}

	static void BuildMainmenu()
	{
		GameObject camera = Make("Camera", 0f, 0f);
		GameObject menu = Make("Menu", 0f, 0f);
		menu.AddComponent<Mainmenu>().cam = camera;
		Make("Title", 0f, 2f, menu);
		Make("PlayButton", 0f, 0f, menu);
		Make("Hint", 0f, -2f, menu);
		// Menu already has children 0 to 2 (Title, PlayButton, Hint), so Slide3 to Slide14 land at
		// child indices 3 to 14, matching their numbers.
		Slides(menu, 3, 14, 11f);
		// Find sees only live, active objects, so a Music object still in the scene after a level
		// load stops a second one being built.
		if (GameObject.Find("Music") == null)
		{
			GameObject music = Make("Music", 0f, 0f);
			music.AddComponent<MusicPlayer>();
			// Sound order fixes the AudioSource indices: the 4 s sound is 0 and plays now; the 8 s
			// sound is 1.
			Sound(music, 4f).Play();
			Sound(music, 8f);
		}
	}

	static void BuildLevel1()
	{
		PlayerMovement player = BuildPlayer();
		CameraMovement camera = Make("Camera", 0f, 0f).AddComponent<CameraMovement>();
		camera.cameraFollow2 = true;
		camera.player = player.transform;
		camera.cameraBorder = Make("CameraBorder", 5f, 0f).transform;
		camera.cameraBorderUp = Make("CameraBorderUp", 0f, 5f).transform;
		// A non-trigger collider, so contacts with the player give collision messages, not trigger
		// messages.
		Make("Floor", 0f, -1f, null, "Platform1", false);
		Make("Spike", 2f, -1f, null, "Spike", false);

		EnemyMovement walker = Enemy("Walker", -4f).AddComponent<EnemyMovement>();
		walker.player = player.transform;
		walker.health = 2;
		player.enemy = walker.transform;

		Enemy2Movement pacer = Enemy("Pacer", 4f).AddComponent<Enemy2Movement>();
		pacer.health = 2;
		GameObject bullet = Shot("EnemyBullet", "EnemyBullet");
		bullet.AddComponent<BulletMovement>();
		// Host.Prefab takes the bullet and its children out of the scene, so it gets no calls
		// itself; only Instantiate copies of it run.
		pacer.bullet = Host.Prefab(bullet);

		GameObject monster = Make("Monster", -3f, 0f, null, "Enemy", true);
		monster.AddComponent<MonsterExplode>().player = player.transform;
		Sound(monster, 1f);
		Sound(monster, 0.2f);
		monster.AddComponent<Animator>();
		// Inactive, so Live and Find skip it until something calls SetActive(true).
		Make("Explosion", -3f, 0f, monster, "Explosion", true).SetActive(false);

		GameObject cannonShot = Shot("CannonShot", "EnemyBullet");
		cannonShot.AddComponent<CannonMover>().xspeed = 5f;
		// Prefab returns the same object, so cannonShot already refers to the prefab used below.
		Host.Prefab(cannonShot);

		GameObject turretBase = Make("TurretBase", 6f, 3f);
		GameObject turret = Make("Turret", 6f, 3f, null, null, true);
		HingeJoint2D joint = turret.AddComponent<HingeJoint2D>();
		joint.useMotor = true;
		// With 0.02 s steps the joint turns 0.6 degrees per physics step and reaches the 60 degree
		// limit after 100 steps, then stays there.
		joint.motor = new JointMotor2D { motorSpeed = 30f };
		joint.limits = new JointAngleLimits2D { min = -60f, max = 60f };
		turret.AddComponent<Animator>();
		BetterCannonTurn turn = turret.AddComponent<BetterCannonTurn>();
		turn.speed = 30f;
		turn.player = player.gameObject;
		turn.cannonBase = turretBase.transform;
		turn.fireRate = 1f;
		turn.shot = cannonShot;
		turn.shotSpawn = Make("TurretSpawn", 6f, 4f, turret).transform;
		// The turret's joint angle is still 0 here, so the spawn's local rotation is 90 degrees
		// and turns with the turret; its right axis points up.
		turn.shotSpawn.rotation = Quaternion.AngleAxis(90f, new Vector3(0f, 0f, 1f));

		CannonShooting cannon = Make("Cannon", -6f, 2f, null, null, true).AddComponent<CannonShooting>();
		cannon.fireRate = 1f;
		cannon.shot = cannonShot;
		// The spawn sits 0.6 to the right of the cannon at -6.
		cannon.shotSpawn = Make("CannonSpawn", -5.4f, 2f, cannon.gameObject).transform;

		GameObject platform = Make("MovingPlatform", 3f, 2f, null, "PlatformMoving", false);
		platform.AddComponent<PlatformMovement>().timerWalk = 5f;
		Make("PlatformTrigger", 3f, 2.5f, platform, "Trigger", true).AddComponent<Trigger>();
		Make("Lamp", 3f, 3f, platform).AddComponent<FixedRotation>();

		Make("Boundary", 0f, 0f, null, null, true).AddComponent<DestroyByBoundary>();
	}

	static void BuildCutscene()
	{
		PlayerMovement player = BuildPlayer();
		Make("End", 2f, 0f, null, "End", false);
		// Fields set after AddComponent still reach Start, because Host calls Start only in the
		// next frame.
		Ending ending = Make("Ending", 0f, 0f).AddComponent<Ending>();
		Slides(ending.gameObject, 0, 14, 0f);
		ending.player = player.gameObject;
		ending.alien = Make("Alien", 0f, 5f);
	}

	/// <summary>The player: children 0 blood, 1 and 2 the left and right shot spawns, 3 the floor check.</summary>
	static PlayerMovement BuildPlayer()
	{
		// The Make calls below set the child indices in the summary, so reordering them changes
		// which child is which.
		GameObject player = Make("Player", 0f, 0f, null, "Player", false);
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<Animator>();
		PlayerMovement movement = player.AddComponent<PlayerMovement>();
		movement.jumpPower = 20f;
		movement.jumpResistance = 40f;
		movement.health = 3f;
		Shoot shoot = player.AddComponent<Shoot>();
		// The 0.2 s sound is AudioSource 0 and the 0.4 s sound is 1.
		Sound(player, 0.2f);
		Sound(player, 0.4f);
		Make("Blood", 0f, 0f, player).AddComponent<ParticleSystem>();
		shoot.shotSpawnL = Make("ShotSpawnL", -0.6f, 0f, player).transform;
		shoot.shotSpawnR = Make("ShotSpawnR", 0.6f, 0f, player).transform;
		Make("FloorCheck", 0f, -0.6f, player, "hero", true).AddComponent<CheckFloor>();
		shoot.fireRateRifle = 0.25f;
		shoot.fireRateShotgun = 0.5f;
		shoot.fireRateGrenade = 1f;
		shoot.weaponChangeTime = 0.5f;

		GameObject rifleShot = Shot("RifleShot", "bullet");
		Mover mover = rifleShot.AddComponent<Mover>();
		mover.xspeed = 10f;
		mover.yspeedsize = 5f;
		shoot.rifleShot = Host.Prefab(rifleShot);
		shoot.shotgunShotStraight = Pellet("PelletStraight", 0f);
		shoot.shotgunShotUp = Pellet("PelletUp", 1f);
		shoot.shotgunShotDown = Pellet("PelletDown", -1f);

		GameObject grenade = Shot("Grenade", "nogrenade");
		GrenadeMover grenadeMover = grenade.AddComponent<GrenadeMover>();
		grenadeMover.xspeed = 5f;
		grenadeMover.yspeedsize = 3f;
		grenadeMover.countDown = 1f;
		grenadeMover.radius = 2f;
		// Instantiate remaps fields that point at a part of the original, so each grenade copy
		// points at its own Rigidbody2D.
		grenadeMover.grenade = grenade.GetComponent<Rigidbody2D>();
		shoot.grenade = Host.Prefab(grenade);
		return movement;
	}

	static GameObject Pellet(string name, float shotPosition)
	{
		GameObject pellet = Shot(name, "bullet");
		ShotgunMover mover = pellet.AddComponent<ShotgunMover>();
		mover.xspeed = 8f;
		mover.yspeedsize = 3f;
		// shotPosition is 0, 1 or -1 for the straight, up and down pellets.
		mover.shotPosition = shotPosition;
		return Host.Prefab(pellet);
	}

	/// <summary>A shot: a trigger with a body that the Destroy script removes after 2 s.</summary>
	static GameObject Shot(string name, string tag)
	{
		GameObject shot = Make(name, 0f, 0f, null, tag, true);
		shot.AddComponent<Rigidbody2D>();
		shot.AddComponent<Destroy>();
		return shot;
	}

	/// <summary>A walking enemy: a trigger tagged Enemy; child 0 its body, child 1 the hit particles.</summary>
	static GameObject Enemy(string name, float x)
	{
		GameObject enemy = Make(name, x, 0f, null, "Enemy", true);
		Make(name + "Body", x, 0f, enemy);
		Make(name + "Hit", x, 0f, enemy).AddComponent<ParticleSystem>();
		return enemy;
	}

	static void Slides(GameObject parent, int first, int last, float y)
	{
		for (int i = first; i <= last; i++)
		{
			// Slides start hidden; each gets its own Renderer.
			Make("Slide" + i, 0f, y, parent).AddComponent<Renderer>().enabled = false;
		}
	}

	static AudioSource Sound(GameObject on, float length)
	{
		AudioSource sound = on.AddComponent<AudioSource>();
		// Play sets the end to Time.time plus this length, and isPlaying stays true until then.
		sound.length = length;
		return sound;
	}

	/// <summary>An object at (x, y) under parent, with a tag, and a collider when trigger is given.</summary>
	static GameObject Make(string name, float x, float y, GameObject parent = null, string tag = null, bool? trigger = null)
	{
		GameObject made = new GameObject(name);
		if (tag != null)
		{
			made.tag = tag;
		}
		// With no trigger argument the object gets no collider, and Host ignores contacts with it.
		if (trigger != null)
		{
			made.AddComponent<Collider2D>().isTrigger = trigger.Value;
		}
		if (parent != null)
		{
			// The parent is set before the position, so x and y are world coordinates: TurretSpawn
			// at (6, 4) under Turret at (6, 3) sits 1 above it.
			made.transform.parent = parent.transform;
		}
		made.transform.position = new Vector3(x, y, 0f);
		return made;
	}
}
