/*
 * Moves the camera in up to three modes chosen by inspector flags, reading the player's xPos, yPos
 * and xSpeed from PlayerMovement. Every position it sets keeps z at -10.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour 
{
	public bool cameraFollow;
	public bool cameraMove;
	public bool cameraFollow2;
	public Transform cameraBorder;
	public Transform cameraBorderUp;
	public Transform player;
	public PlayerMovement playerMovement;
	public float xSpeed;


	void Start () 
	{
		playerMovement = player.GetComponent<PlayerMovement>();
	}
	
	void Update () 
	{
		if (cameraFollow == true && playerMovement.xSpeed < 0f)
		{
			// Follows only while the player moves left and is at or left of the camera, so this
			// mode never scrolls the view back right.
			if (playerMovement.xPos <= transform.position.x)
			{
				transform.position = new Vector3 (player.transform.position.x, transform.position.y, -10);
			}
		}
		if (cameraMove == true)
		{
			xSpeed = -1f * Time.deltaTime;
			transform.Translate (xSpeed, 0f, 0f);
		}
		if (cameraFollow2 == true)
		{
			// Left of cameraBorder both axes track the player; past it only y follows, and only
			// while the player is at or below cameraBorderUp.
			if (playerMovement.xPos <= cameraBorder.transform.position.x)
			{
				transform.position = new Vector3 (player.transform.position.x, player.transform.position.y, -10);
			}
			else
			{
				if (playerMovement.yPos <= cameraBorderUp.position.y)
				{
					transform.position = new Vector3 (transform.position.x, player.transform.position.y, -10);
				}
			}
		}
	}
}
