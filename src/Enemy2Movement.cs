/*
 * Patrols back and forth at 2 units per second, reversing every second. It drops a bullet prefab
 * at its own position every three seconds. Once bullet hits bring health to zero or below, it
 * destroys itself.
 */
using UnityEngine;

public class Enemy2Movement : MonoBehaviour 
{
	public string direction;
	public float xSpeed;
	public float timerWalk;
	public float timerShoot;
	public GameObject bullet;
	public int health;
	void Start () 
	{
		direction = "right";
		timerWalk = 1f;
		timerShoot = 3f;
	}
	
	void Update () 
	{
		xSpeed = 2f*Time.deltaTime;
		timerWalk -= 1f*Time.deltaTime;
		timerShoot -= 1f*Time.deltaTime;
		if (direction == "right")
		{
			transform.Translate (xSpeed, 0f, 0f);
		}
		else if (direction == "left")
		{
			transform.Translate (-xSpeed, 0f, 0f);
		}
		if (timerWalk <= 0)
		{
			timerWalk = 1f;
			if (direction == "right")
			{
				direction = "left";
			}
			else if (direction == "left")
			{
				direction = "right";
			}
		}
		if (timerShoot <= 0)
		{
			timerShoot = 3f;
			Instantiate (bullet, transform.position, Quaternion.identity);
		}
		if (health <= 0)
		{
			Destroy (this.gameObject);
		}
	}
	/// <summary>
	/// Each entering bullet-tagged collider is destroyed, costs one health and plays child 1's
	/// particle system; the death check runs in the next Update.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.transform.tag == "bullet")
		{
			Destroy (collider.gameObject);
			health--;
			transform.GetChild(1).particleSystem.Play();
		}
	}
}
