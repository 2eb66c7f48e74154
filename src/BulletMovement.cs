using UnityEngine;

public class BulletMovement : MonoBehaviour 
{
	private GameObject player;
	private float xSpeed;

	void Start () 
	{
		player = GameObject.Find ("Player");
		// xSpeed points the bullet toward the player's side.
		if (player.transform.position.x > transform.position.x)
		{
			xSpeed = 4f*Time.deltaTime;
		}
		else
		{
			xSpeed = -4f*Time.deltaTime;
		}
	}
	
	void Update () 
	{	
		// Moves along local x at 4 units per second toward the side set in Start.
		transform.Translate (xSpeed, 0f, 0f);
	}
}
