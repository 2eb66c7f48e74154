/*
 * Destroys any object whose collider leaves this trigger, except those tagged nogrenade, nodespawn
 * or hero.
 */
using UnityEngine;

public class DestroyByBoundary : MonoBehaviour 
{
	void OnTriggerExit2D(Collider2D other)
	{
		if (other.tag == "nogrenade" || other.tag == "nodespawn" || other.tag == "hero")
		{
			return;
		}
		else
		{
			Destroy (other.gameObject);
		}
	}
}
