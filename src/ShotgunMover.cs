/*
 * Sets a shotgun pellet's velocity once, when it spawns. Holding w or s at that moment tilts the
 * spread up or down, and shotPosition is this pellet's vertical offset within the spread.
 */
using UnityEngine;

public class ShotgunMover : MonoBehaviour {
	public float xspeed;
	public float yspeedsize;
	public float shotPosition;
	private Vector3 direction;
	private float yspeed;

	// Use this for initialization
	void Start () {
		if (Input.GetButton("w")) {
			yspeed = yspeedsize;
			if (shotPosition > 0) {
				xspeed -= 0.5f;
			} else if (shotPosition < 0) {
				xspeed += 0.5f;
			}
		} else if (Input.GetButton("s")) {
			yspeed = -yspeedsize;
			if (shotPosition < 0) {
				xspeed -= 0.5f;
			} else if (shotPosition > 0) {
				xspeed += 0.5f;
			}
		}
		// With transform.right.x 1, xspeed 10 and Shoot.direction 1, x is -10, so the pellet moves
		// left.
		direction = new Vector3(transform.right.x * -xspeed * Shoot.direction, transform.up.y * yspeed + shotPosition, 0);
		rigidbody2D.velocity = direction;
	}
}
