/*
 * Polls the P key each frame but does nothing when it is pressed.
 */
using UnityEngine;

public class BloodExplosion : MonoBehaviour 
{
	void Start () 
	{
	
	}

	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.P))
		{
		
		}
	}
}
