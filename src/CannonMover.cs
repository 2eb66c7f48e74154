/*
 * Launches the object along its local right axis at xspeed, once, when it starts.
 */
using UnityEngine;

public class CannonMover : MonoBehaviour 
{
	public float xspeed;

	void Start () 
	{
		rigidbody2D.velocity = transform.right*xspeed;
	}
}
