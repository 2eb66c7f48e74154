using UnityEngine;

public class CheckFloor : MonoBehaviour 
{
	public bool onPlatform;
	void Start () 
	{
		// Nothing here resets it to false; PlayerMovement clears it on a jump.
		onPlatform = false;
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.transform.tag == "Platform1")
		{
			onPlatform = true;
		}
	}
}
