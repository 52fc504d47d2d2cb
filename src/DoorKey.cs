/*
 * Collectible key that, when the player touches it, either adds one to the count on the object
 * tagged MultiKeyDoor or, after 1.5 seconds, opens the object tagged door and destroys itself.
 */
using UnityEngine;

public class DoorKey : MonoBehaviour {

	private GameObject door;
	public AudioClip keyCollectSound;
	public AudioClip doorOpenSound;
	public bool multiKey;

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Player" ) {
			if (SoundManager.instance.audioSound) {
				AudioSource.PlayClipAtPoint(keyCollectSound, GameManager.instance.mainCamPosition, 1.0f);
			}
			if (multiKey) {
				door = GameObject.FindGameObjectWithTag ("MultiKeyDoor");
				door.GetComponent<multiKeyDoor> ().keysCount++;
			} else {
				Invoke ("DoorOpen", 1.5F); }
			// Alpha 0 hides the key, and the disabled collider stops a second pickup while the
			// delayed open is pending.
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color (255,255,255,0);
			this.gameObject.transform.GetChild (0).gameObject.SetActive (false);
			this.gameObject.GetComponent<BoxCollider2D> ().enabled = false;
		}
	}

	void DoorOpen(){
		// Looks up the door only when the delay ends, taking whichever object carries the tag.
		door = GameObject.FindGameObjectWithTag ("door");	
		Animator anim = door.GetComponent<Animator>();
		anim.SetTrigger ("open");
		door.GetComponent<BoxCollider2D> ().enabled = false;
		if (SoundManager.instance.audioSound) {
			AudioSource.PlayClipAtPoint(doorOpenSound, GameManager.instance.mainCamPosition, 1.0f);
		}
		Destroy (this.gameObject);
	}
}
