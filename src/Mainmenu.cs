/*
 * Drives the title screen. Clicking this object sets moveCam, and the camera then rises 0.1 units
 * per frame until its y passes 11. From then on, each Return press raises count. Count 1 hides
 * child 2, counts 2 to 13 step a visible sprite through children 3 to 14, and count 14 loads
 * Level1.
 */
using UnityEngine;

public class Mainmenu : MonoBehaviour 
{
	public GameObject cam;
	public bool moveCam;
	public int count;
	void Start () 
	{
		count = 0;
	}
	
	void Update () 
	{
		if (moveCam == true)
		{
			// The camera stops on the first frame its y passes 11, ending somewhere above 11 and
			// at most 11.1, which meets the >= 11 test below.
			if (cam.transform.position.y <= 11)
			{
				cam.transform.Translate(0f, 0.1f, 0f);

			}
		}
		if (cam.transform.position.y >= 11 && Input.GetKeyDown (KeyCode.Return) == true)
		{
			count++;
		}
		// These branches test only count, so each one reapplies the same renderer state every
		// frame while count holds its value.
		if (count == 1)
		{
			transform.GetChild(2).gameObject.SetActive (false);
		}
		if (count == 2)
		{
			transform.GetChild(3).transform.renderer.enabled = true;
		}
		if (count == 3)
		{
			transform.GetChild(3).transform.renderer.enabled = false;
			transform.GetChild(4).transform.renderer.enabled = true;
		}
		if (count == 4)
		{
			transform.GetChild(4).transform.renderer.enabled = false;
			transform.GetChild(5).transform.renderer.enabled = true;
		}
		if (count == 5)
		{
			transform.GetChild(5).transform.renderer.enabled = false;
			transform.GetChild(6).transform.renderer.enabled = true;
		}
		if (count == 6)
		{
			transform.GetChild(6).transform.renderer.enabled = false;
			transform.GetChild(7).transform.renderer.enabled = true;
		}
		if (count == 7)
		{
			transform.GetChild(7).transform.renderer.enabled = false;
			transform.GetChild(8).transform.renderer.enabled = true;
		}
		if (count == 8)
		{
			transform.GetChild(8).transform.renderer.enabled = false;
			transform.GetChild(9).transform.renderer.enabled = true;
		}
		if (count == 9)
		{
			transform.GetChild(9).transform.renderer.enabled = false;
			transform.GetChild(10).transform.renderer.enabled = true;
		}
		if (count == 10)
		{
			transform.GetChild(10).transform.renderer.enabled = false;
			transform.GetChild(11).transform.renderer.enabled = true;
		}
		if (count == 11)
		{
			transform.GetChild(11).transform.renderer.enabled = false;
			transform.GetChild(12).transform.renderer.enabled = true;
		}
		if (count == 12)
		{
			transform.GetChild(12).transform.renderer.enabled = false;
			transform.GetChild(13).transform.renderer.enabled = true;
		}
		if (count == 13)
		{
			transform.GetChild(13).transform.renderer.enabled = false;
			transform.GetChild(14).transform.renderer.enabled = true;
		}
		if (count == 14)
		{
			Application.LoadLevel ("Level1");
		}
	}
	/// <summary>
	/// OnMouseOver fires only while the cursor is over this object's collider, so the click must
	/// land on it.
	/// </summary>
	void OnMouseOver()
	{
		if (Input.GetMouseButtonDown(0))
		{
			moveCam = true;
		}
	}
}
