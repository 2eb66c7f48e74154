/*
 * Puts the object back to its starting position and rotation after each frame's Update, undoing
 * any movement made there.
 */
using UnityEngine;

public class FixedRotation : MonoBehaviour 
{
	Quaternion fixedRotation;
	Vector3 fixedPosition;
	
	void Start ()
	{
		fixedRotation = transform.rotation;
		fixedPosition = transform.position;
	}
	
	void LateUpdate () 
	{
		transform.rotation = fixedRotation;
		transform.position = fixedPosition;
	}
}
