/*
 * Walks right at 2 units per second while the player is left of a point 6 units to its right and
 * below a point 2 units above it. It dies once bullet hits bring health to zero.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour 
{
	public Transform player;
	public float xSpeed;
	public int health;
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		xSpeed = 2f*Time.deltaTime;
		if (player.transform.position.x < (transform.position.x + 6f))
		{
			if (player.transform.position.y < (transform.position.y + 2f))
			{
				transform.Translate (xSpeed, 0f, 0f);
			}
		}
		if (health <= 0)
		{
			Destroy(this.gameObject);
		}
	}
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
