/*
 * Swings a hinge-mounted cannon. While no Player-tagged collider is in its trigger, the joint
 * motor sweeps it back and forth between about -54 and 54 degrees. Once the player enters, the
 * motor is switched off and the joint limits are pinned each frame to the angle toward the player,
 * and a shot spawns every fireRate seconds. Start caches the joint, both motor settings and the
 * default limits that the trigger handlers use.
 */
using UnityEngine;

public class BetterCannonTurn : MonoBehaviour 
{
    private HingeJoint2D joint;
    private Animator animator;
	private float followAngle;
	private JointAngleLimits2D followAngles;
	private JointAngleLimits2D defaultAngles;
	private Vector3 playerVector;
	private Vector3 directionChecker;
	public float speed;
	public GameObject player;
	public Transform cannonBase;

	private JointMotor2D jointMotorDown;
	private JointMotor2D jointMotorUp;

	bool seeHero;
	private float nextFire;
	public float fireRate;
	public GameObject shot;
	public Transform shotSpawn;
		
	void Start () 
	{
		joint = GetComponent<HingeJoint2D>();
		// JointMotor2D is a struct, so these are two separate copies of the configured motor that
		// differ only in the sign of motorSpeed.
		jointMotorUp = joint.motor;
		jointMotorDown = joint.motor;
		jointMotorUp.motorSpeed = -speed;
		jointMotorDown.motorSpeed = speed;
		defaultAngles = joint.limits;
		animator = GetComponent<Animator> ();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player")
		{
			seeHero = true;
			joint.useMotor = false;
			// The first shot waits a full fireRate after the player enters rather than firing at
			// once.
			nextFire = Time.time + fireRate;
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.tag == "Player")
		{
			seeHero = false;
			joint.useMotor = true;
			// Restores the limits saved in Start, which the follow logic replaced with a
			// zero-width range.
			joint.limits = defaultAngles;
		}
	}
	
	void Update () 
	{
		animator.SetBool ("Shooting", false);
		if (seeHero == true)
		{
			//cannon direction
			directionChecker = transform.up;
			
			//player vector
			playerVector = new Vector3 (player.transform.position.x - transform.position.x, player.transform.position.y - transform.position.y, 0f);
			
			//angle between player and cannon, negative on the clockwise side
			followAngle = Vector3.Angle (cannonBase.transform.up, playerVector) * Mathf.Sign (Vector3.Cross (cannonBase.transform.up, playerVector).z);
			Debug.Log ("cannon" + directionChecker.normalized);
			Debug.Log ("player" + playerVector.normalized);
			
			
			// Equal min and max hold the barrel at followAngle; e.g. with the player straight
			// right of an upright base, Angle gives 90 and the cross product's z is -1, so -90.
			followAngles.max = followAngle;
			followAngles.min = followAngle;
			joint.limits = followAngles;
			
			//shooting
			if (Time.time > nextFire)
			{
				nextFire = Time.time + fireRate;
				animator.SetBool("Shooting", true);
				Instantiate (shot, shotSpawn.position, shotSpawn.rotation);
			}
		}
		else
		{
			// The motor is swapped only past ±54 degrees, so between those bounds the last
			// assigned motor keeps turning the cannon.
			if (joint.jointAngle > 54f)
			{
				joint.motor = jointMotorUp;
			}
			if (joint.jointAngle < -54f)
			{
				joint.motor = jointMotorDown;
			}
		}
	}
}
