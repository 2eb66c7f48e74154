/*
 * Reads player input each frame to fire a rifle shot, a three-pellet shotgun spread or a grenade
 * from the spawn point that matches the current facing, and to cycle between rifle and shotgun.
 * One timestamp, nextFire, is the cooldown for firing, weapon changes and grenades alike, so any
 * of them delays the others. Facing is stored in the static direction, which ShotgunMover reads
 * when a pellet starts. Start takes the sounds from the object's first two AudioSource components,
 * so it needs at least two.
 */
using UnityEngine;

public class Shoot : MonoBehaviour {
	public GameObject rifleShot;
	public GameObject shotgunShotStraight;
	public GameObject shotgunShotUp;
	public GameObject shotgunShotDown;
	public GameObject grenade;
	public Transform shotSpawnL;
	public Transform shotSpawnR;
	public float fireRateRifle;
	public float fireRateShotgun;
	public float fireRateGrenade;
	public float weaponChangeTime;
	private Transform shotSpawnUsed;
	/// <summary>
	/// 1 selects the rifle and 2 the shotgun; Fire2 steps 1 to 2 and then wraps back to 1 once it
	/// passes maxWeapon.
	/// </summary>
	private float currentWeapon = 1;
	private float maxWeapon = 2;
	private float nextFire;
	/// <summary>
	/// Static so ShotgunMover can read the facing when a pellet spawns; Start sets it to 1 to match
	/// the left spawn point.
	/// </summary>
	public static int direction = 1;
	public AudioSource[] sounds;
	public AudioSource riffleSound;
	public AudioSource shotgunSound;

	// Use this for initialization
	void Start () {
		sounds = GetComponents<AudioSource>();
		riffleSound = sounds[0];
		shotgunSound = sounds[1];
		shotSpawnUsed = shotSpawnL;
		direction = 1;
	}
	
	// Update is called once per frame
	void Update () {
		//FIRE
		if (Input.GetButton("Fire1") || Input.GetKeyDown("m")) {	
			// nextFire starts at 0, so the first shot is never delayed.
			if (Time.time > nextFire) {
				if (currentWeapon == 1) {
					nextFire = Time.time + fireRateRifle;
					Instantiate(rifleShot, shotSpawnUsed.position, shotSpawnUsed.rotation);
					riffleSound.Play();
				}else if (currentWeapon == 2) {
					nextFire = Time.time + fireRateShotgun;
					Instantiate(shotgunShotStraight, shotSpawnUsed.position, shotSpawnUsed.rotation);
					Instantiate(shotgunShotUp, shotSpawnUsed.position, shotSpawnUsed.rotation);
					Instantiate(shotgunShotDown, shotSpawnUsed.position, shotSpawnUsed.rotation);
					shotgunSound.Play();
				}
			}
		}
		//CHANGE WEAPON
		if (Input.GetButton("Fire2") && Time.time > nextFire) {
			// Setting the cooldown here stops a held Fire2 from cycling weapons on every frame.
			nextFire = Time.time + weaponChangeTime;
			currentWeapon += 1;
			if (currentWeapon > maxWeapon) {
				currentWeapon = 1;
			}
		}
		// GRENADE LAUNCHER
		if (Input.GetButton("q")  && Time.time > nextFire) {
			nextFire = Time.time + fireRateGrenade;
			Instantiate(grenade, shotSpawnUsed.position, shotSpawnUsed.rotation);
		}
		//SET DIRECTION
		if (Input.GetButton("d") && direction == 1) {
			direction = -1;
			shotSpawnUsed = shotSpawnR;
		}else if (Input.GetButton("a") && direction == -1) {
			direction = 1;
			shotSpawnUsed = shotSpawnL;

		}
	}
}
