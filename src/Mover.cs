/*
 * Gives a projectile a fixed velocity in Start: x comes from xspeed and the static
 * Shoot.direction, and y is ±yspeedsize if w or s is held, else 0.
 */
using UnityEngine;

public class Mover : MonoBehaviour 
{
	public float xspeed;
	public float yspeedsize;

	private float yspeed;
	private Vector3 direction;

	void Start () 
	{
		if (Input.GetButton ("w"))
		{
			yspeed = yspeedsize;
		}
		else if (Input.GetButton ("s"))
		{
			yspeed = -yspeedsize;
		}
		direction = new Vector3 (transform.right.x*-xspeed*Shoot.direction, transform.up.y*yspeed, 0f);
		rigidbody2D.velocity = direction;
	}
}
