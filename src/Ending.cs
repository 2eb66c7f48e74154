/*
 * Runs the closing slides once the player's PlayerMovement.ending is set. Child 0's renderer is
 * shown first. Each Return press then raises count and hides child count-1 while showing child
 * count, up to child 14. At count 3 the alien is also lowered. The object needs at least 15
 * children for the last step, because GetChild throws for an index out of range.
 */
using UnityEngine;

public class Ending : MonoBehaviour 
{
	public GameObject player;
	public GameObject alien;
	public int count;
	void Start () 
	{
		count = 0;
	}
	
	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Return) == true && player.GetComponent<PlayerMovement>().ending == true)
		{
			// Each Return press after the End advances the slide index; the checks below then see the new
			// count in the same frame.
			count++;
		}
		// This holds every frame while count is 0, so child 0 stays visible until the first press.
		if (player.GetComponent<PlayerMovement>().ending == true && count == 0)
		{
			transform.GetChild(0).renderer.enabled = true;
		}
		// This is tested after count++ in the same frame, so the first press makes count 1 here
		// and does the first swap; e.g. the third press gives count 3, which hides child 2 and
		// shows child 3.
		if (count == 1 && Input.GetKeyDown (KeyCode.Return) == true)
		{
			transform.GetChild(0).renderer.enabled = false;
			transform.GetChild(1).renderer.enabled = true;
		}
		if (count == 2 && Input.GetKeyDown (KeyCode.Return) == true)
		{
			transform.GetChild(1).renderer.enabled = false;
			transform.GetChild(2).renderer.enabled = true;
		}
		if (count == 3 && Input.GetKeyDown (KeyCode.Return) == true)
		{
			transform.GetChild(2).renderer.enabled = false;
			transform.GetChild(3).renderer.enabled = true;
		}
		// This runs every frame while count stays 3, moving the alien 0.1 units per frame, not per
		// second, until its y is at or below -5.8.
		if (count == 3)
		{
			if (alien.transform.position.y > -5.8f)
			{
				alien.transform.Translate (0f, -0.1f, 0f);
			}
		}
		if (count == 4 && Input.GetKeyDown (KeyCode.Return) == true)
		{
			transform.GetChild(3).renderer.enabled = false;
			transform.GetChild(4).renderer.enabled = true;
		}
		if (count == 5 && Input.GetKeyDown (KeyCode.Return) == true)
		{
			transform.GetChild(4).renderer.enabled = false;
			transform.GetChild(5).renderer.enabled = true;
		}
		if (count == 6 && Input.GetKeyDown (KeyCode.Return) == true)
		{
			transform.GetChild(5).renderer.enabled = false;
			transform.GetChild(6).renderer.enabled = true;
		}
		if (count == 7 && Input.GetKeyDown (KeyCode.Return) == true)
		{
			transform.GetChild(6).renderer.enabled = false;
			transform.GetChild(7).renderer.enabled = true;
		}
		if (count == 8 && Input.GetKeyDown (KeyCode.Return) == true)
		{
			transform.GetChild(7).renderer.enabled = false;
			transform.GetChild(8).renderer.enabled = true;
		}
		if (count == 9 && Input.GetKeyDown (KeyCode.Return) == true)
		{
			transform.GetChild(8).renderer.enabled = false;
			transform.GetChild(9).renderer.enabled = true;
		}
		if (count == 10 && Input.GetKeyDown (KeyCode.Return) == true)
		{
			transform.GetChild(9).renderer.enabled = false;
			transform.GetChild(10).renderer.enabled = true;
		}
		if (count == 11 && Input.GetKeyDown (KeyCode.Return) == true)
		{
			transform.GetChild(10).renderer.enabled = false;
			transform.GetChild(11).renderer.enabled = true;
		}
		if (count == 12 && Input.GetKeyDown (KeyCode.Return) == true)
		{
			transform.GetChild(11).renderer.enabled = false;
			transform.GetChild(12).renderer.enabled = true;
		}
		if (count == 13 && Input.GetKeyDown (KeyCode.Return) == true)
		{
			transform.GetChild(12).renderer.enabled = false;
			transform.GetChild(13).renderer.enabled = true;
		}
		// Presses past this still raise count but match no branch, so child 14 stays shown.
		if (count == 14 && Input.GetKeyDown (KeyCode.Return) == true)
		{
			transform.GetChild(13).renderer.enabled = false;
			transform.GetChild(14).renderer.enabled = true;
		}
	}
}
