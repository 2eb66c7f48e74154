/*
 * Once move is set from outside, slides left and right at 2 units per second, reversing every five
 * seconds. The first leg lasts whatever timerWalk held in the inspector, starting to the left.
 */
using UnityEngine;

public class PlatformMovement : MonoBehaviour 
{
	public bool move;
	public string direction;
	public float xSpeed;
	public float timerWalk;
	public GameObject bullet;

	void Start () 
	{
		move = false;
		direction = "left";
	}

	void Update () 
	{
		if (move == true)
		{
			xSpeed = 2f*Time.deltaTime;
			timerWalk -= 1f*Time.deltaTime;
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
				timerWalk = 5f;
				if (direction == "right")
				{
					direction = "left";
				}
				else if (direction == "left")
				{
					direction = "right";
					
				}
			}
		}
	}
}
