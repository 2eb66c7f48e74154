using UnityEngine;

public class Trigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D collider) {
		// Only objects tagged "bullet" start the parent platform moving; the trigger then removes
		// itself so it fires once.
		if(collider.transform.tag == "bullet"){
			transform.parent.GetComponent<PlatformMovement>().move = true;
			Destroy(collider.gameObject);
			Destroy(this.gameObject);
		}
	}
}
