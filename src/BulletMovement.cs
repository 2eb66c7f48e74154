using UnityEngine;

public class BulletMovement : MonoBehaviour 
{
	private GameObject player;
	private float xSpeed;

	void Start () 
	{
		player = GameObject.Find ("Player");
		// xSpeed is set from the player's side but Update does not use it.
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
		// Always moves along local x at 4 units per second.
		transform.Translate (4f*Time.deltaTime, 0f, 0f);
	}
}
