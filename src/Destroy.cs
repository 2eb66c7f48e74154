/*
 * Removes its GameObject about two seconds after Start, whatever value timer had in the inspector.
 */
using UnityEngine;

public class Destroy : MonoBehaviour 
{
	public float timer;
	void Start () 
	{
		timer = 2f;
	}
	
	void Update () 
	{
		timer -= 1f*Time.deltaTime;
		if (timer <= 0)
		{
			Destroy(this.gameObject);
		}
	}
}
