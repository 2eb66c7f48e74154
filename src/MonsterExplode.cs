/*
 * Once the player is within 2 units on x and under 2 on y, it starts beeping once per second.
 * After the third beep it plays the explosion, shows child 0, sets ReadyToExplode and destroys
 * itself a second later. It needs two AudioSources: the explosion first, then the beep.
 */
using UnityEngine;

public class MonsterExplode : MonoBehaviour 
{
	public Transform player;
	private AudioSource[] sounds;
	private AudioSource explosion;
	private AudioSource beep;

	public int timesBeeped;
	public float timer;
	
	public bool startTick;
	public bool exploded;

	private Animator animator;

	void Start () 
	{
		sounds = GetComponents<AudioSource>();
		explosion = sounds[0];
		beep = sounds[1];

		startTick = false;
		exploded = false;
		timer = 1f;
		timesBeeped = 0;
		animator = GetComponent<Animator>();
	}

	void Update () 
	{
		if (Mathf.Abs (player.transform.position.x - transform.position.x) <= 2f)
		{
			if (Mathf.Abs (player.transform.position.y - transform.position.y) < 2f)
			{
				startTick = true;
			}
		}
		if (startTick == true && exploded == false)
		{
			timer -= 1f*Time.deltaTime;
			// This is checked before the beep below, so the explosion comes on the frame after the
			// third beep; resetting timer times the one-second wait before destruction.
			if (timesBeeped > 2)
			{
				explosion.Play();
				transform.GetChild(0).gameObject.SetActive (true);
				animator.SetBool ("ReadyToExplode", true);
				exploded = true;
				timer = 1f;
			}
			
			if (timer <= 0)
			{
				timer = 1f;
				beep.Play();
				timesBeeped++;
			}
		}

		if (exploded == true)
		{
			timer -= 1f*Time.deltaTime;
			if (timer <= 0)
			{
				Destroy (this.gameObject);
			}
		}
	}
}
