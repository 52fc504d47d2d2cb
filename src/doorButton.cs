/*
 * Pressure button that opens a door when the player enters and closes it again closingTime seconds
 * later.
 */
using UnityEngine;

public class doorButton : MonoBehaviour {

	public GameObject door;
	private bool open;
	private Animator anim;
	public float closingTime = 3;

	// Use this for initialization
	void Start () {
		anim = door.GetComponent<Animator>();
	}

	void OnTriggerEnter2D(Collider2D other){
		// The open flag ignores further entries until the door closes, so close calls don't stack.
		if (other.tag == "Player" && !open) {
			open = true;
			anim.SetTrigger ("open");
			door.GetComponent<BoxCollider2D>().enabled = false;
			Invoke ("CloseTheDoor", closingTime);
		}
	}

	void CloseTheDoor(){
		anim.SetTrigger ("close");
		door.GetComponent<BoxCollider2D>().enabled = true;
		open = false;
	}
}
