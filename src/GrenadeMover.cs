/*
 * Throws a grenade with a velocity set once in Start from xspeed, Shoot.direction and whether w or
 * s is held. After countDown seconds it destroys every collider within radius whose tag is not in
 * the exclusion list.
 */
using UnityEngine;

public class GrenadeMover : MonoBehaviour 
{
	public float xspeed;
	public float yspeedsize;
	public float countDown;
	public float radius;

	private float yspeed;
	private Vector3 direction;
	public Rigidbody2D grenade;

	private float toExplosion;

	void Start () 
	{
		if (Input.GetButton ("w"))
		{
			yspeed = yspeedsize;
		}
		else if (Input.GetButton ("s"))
		{
			// Holding s throws downward 2 units harder; with neither key held yspeed stays 0, and
			// the +1 below still gives a small upward arc.
			yspeed = -yspeedsize - 2.0f;
		}
		direction = new Vector3 (transform.right.x*-xspeed*Shoot.direction, transform.up.y*(yspeed + 1.0f), 0f);
		grenade.velocity = direction;
		toExplosion = Time.time + countDown;
	}

	void Update()
	{
		if (Time.time > toExplosion)
		{
			// This runs on every frame after the countdown, so objects that enter the circle later
			// are destroyed too.
			Collider2D[] col = Physics2D.OverlapCircleAll (grenade.position, radius);
			for (int i = 0; i < col.Length; i++)
			{
				if(col[i].tag != "nogrenade" && col[i].tag != "bullet" && col[i].tag != "Player" && col[i].tag != "Platform1" && col[i].tag != "PlatformMoving" && col[i].tag != "Trigger")
				{
					Destroy (col[i].gameObject);
				}
			}
		}
	}
}
