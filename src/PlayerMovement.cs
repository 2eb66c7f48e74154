/*
 * Update flips the sprite to match xSpeed, reloads the scene when health is gone, loads Cutscene
 * past x 8 and latches Space presses. FixedUpdate turns those presses into jumps, moves the player
 * by xSpeed and publishes xPos and yPos for the camera. Collisions and triggers reset jumping,
 * parent the player to moving platforms, apply damage and start the ending, which stops input and
 * removes Shoot. Jumping needs child 3 to carry a CheckFloor.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour 
{
	public float ySpeed;
	public float xSpeed;
	public float jumpPower;
	public float jumpResistance;
	public float xPos;
	public float yPos;
	public float health;
	public bool jumping;
	public bool ending;
	public Transform myTrans;
	public Transform enemy;

	private Animator animator;
	private bool jumpPressed;

	// Use this for initialization
	void Start () 
	{
		myTrans = transform;
		ending = false;
		if (Application.loadedLevel == 1)
		{
		// Level index 1 needs enemy assigned; other levels skip this line, which is the only use
		// of enemy.
		Physics2D.IgnoreCollision(collider2D, enemy.collider2D);
		}
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (xSpeed < 0)
		{
			// Facing is stored in the sign of localScale.x: moving left needs it positive, and
			// moving right needs it negative.
			if (transform.localScale.x < 0)
			{
				transform.localScale = new Vector2(-transform.localScale.x,transform.localScale.y);
			}
		}
		if (xSpeed > 0)
		{
			if (transform.localScale.x > 0)
			{
				transform.localScale = new Vector2(-transform.localScale.x,transform.localScale.y);
			}
		}
		if (health <= 0)
		{
			Application.LoadLevel (Application.loadedLevel);
		}

		if (transform.position.x > 8f)
		{
			Application.LoadLevel ("Cutscene");
		}
		// A frame may have no physics step, so the press is kept for the next FixedUpdate.
		if (Input.GetKeyDown(KeyCode.Space))
		{
			jumpPressed = true;
		}
	}
	void FixedUpdate()
	{ 
		xPos = myTrans.position.x; 
		yPos = myTrans.position.y;

		if (ending == false)
		{
			// This also needs CheckFloor to have seen a Platform1 trigger; clearing onPlatform
			// here means the next jump waits for a fresh trigger entry.
			if(jumpPressed && jumping == false && transform.GetChild(3).GetComponent<CheckFloor>().onPlatform == true)
			{
				ySpeed = jumpPower;
				transform.GetChild(3).GetComponent<CheckFloor>().onPlatform = false;
				jumping = true;
				rigidbody2D.AddForce (Vector2.up*ySpeed);
			}
			// This is cleared even when the jump was refused, so a press made in midair is not
			// kept for landing.
			jumpPressed = false;
			
			if (Input.GetKey (KeyCode.A))
			{
				// xSpeed is a per-step distance, 2 units per second times the fixed timestep, and
				// CameraMovement reads its sign.
				xSpeed = -2f*Time.deltaTime;
				animator.SetBool ("Running", true);
			}
			else if (Input.GetKey (KeyCode.D))
			{
				xSpeed = 2f*Time.deltaTime;
				animator.SetBool ("Running", true);
			}
			else
			{
				xSpeed = 0f;
				animator.SetBool ("Running", false);
			}
			if (jumping == true)
			{
				// While rising, the extra upward force shrinks by jumpResistance per second; e.g.
				// jumpPower 300 and jumpResistance 600 reach zero after 0.5 s and then push
				// downward until the player starts to fall.
				if (rigidbody2D.velocity.y >= 0)
				{
					ySpeed -= jumpResistance*Time.deltaTime;
					rigidbody2D.AddForce (Vector2.up*ySpeed);
				}
				else
				{
					ySpeed = 0;
				}
			}
			else
			{
				ySpeed = 0;
			}
		}
		myTrans.Translate (xSpeed, 0, 0);
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.transform.tag == "Platform1")
		{
			jumping = false;
		}
		if (collision.transform.tag == "PlatformMoving")
		{
			jumping = false;
			if (collision.transform.GetComponent<PlatformMovement>().move == true)
			{
				if(myTrans.position.y >= collision.transform.position.y)
				{
					// The player is parented only when landing on top of the platform, so the
					// platform's Translate carries it; OnCollisionExit2D calls DetachChildren,
					// which releases every child of the platform.
					this.gameObject.transform.parent = collision.transform;
				}
			}
		}
		if (collision.transform.tag == "EnemyPhysics")
		{
			// After this first contact, later contacts between the two colliders pass through.
			Physics2D.IgnoreCollision(collider2D, collision.gameObject.transform.collider2D);
		}
		if (collision.transform.tag == "Spike")
		{
			health -= 1;
			transform.GetChild(0).particleSystem.Play();
		}
		if (collision.transform.tag == "End")
		{
			ending = true;
			animator.SetBool ("Running", false);
			Destroy (this.GetComponent<Shoot>());
		}
	}

	void OnCollisionExit2D(Collision2D collision)
	{
		if (collision.transform.tag == "PlatformMoving")
		{
			if (collision.transform.GetComponent<PlatformMovement>().move == true)
			{
				collision.transform.DetachChildren();
			}
		}
	}
	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.transform.tag == "EnemyBullet")
		{
			health -= 1;
			transform.GetChild(0).particleSystem.Play();
			Destroy (collider.gameObject);
		}
		if (collider.transform.tag == "Enemy")
		{
			health -= 1;
			transform.GetChild(0).particleSystem.Play();
		}
		// Explosion triggers cost two health and other hits cost one; the next Update reloads the
		// current level once health is zero or below.
		if (collider.transform.tag == "Explosion")
		{
			health -= 2;
			transform.GetChild(0).particleSystem.Play();
		}
	}
}
