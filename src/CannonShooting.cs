/*
 * Spawns a shot at shotSpawn every fireRate seconds while a hero-tagged collider is inside this
 * object's trigger.
 */
using UnityEngine;

public class CannonShooting : MonoBehaviour 
{
	public float fireRate;
	
	public GameObject shot;
	public Transform shotSpawn;
	
	private bool seeHero;
	private float nextFire;
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "hero")
		{
			seeHero = true;
		}
	}
	
	void OnTriggerExit2D(Collider2D other)
	{
		if (other.tag == "hero")
		{
			seeHero = false;
		}
	}
	
	void Update () 
	{
		if (seeHero == true)
		{
			// nextFire starts at 0, so the first shot comes as soon as the hero is seen.
			if (Time.time > nextFire)
			{
				nextFire = Time.time + fireRate;
				Instantiate (shot, shotSpawn.position, shotSpawn.rotation);
			}
		}
	}
}
