/*
 * A trigger that reacts to objects on layer 12, which it expects to carry an OruController. In
 * block mode it spawns an explosion, flashes the player and takes 10 health. Otherwise it sets
 * health to -1, plays a laugh effect, and moves itself to the origin for 8 seconds before
 * returning.
 */
using UnityEngine;

public class Skull : MonoBehaviour {
	public bool block;
	public GameObject reaction;
	public GameObject explosion;

	public AudioClip evilLaughSound;
	public AudioClip explodeSound;
	Vector3 startPos;

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.layer == 12) {
			Vector2 pos = transform.position;
			if (block) {
				pos.y += 0.4f;
				GameObject newReaction = Instantiate (explosion,pos,transform.rotation);
				// Each spawned effect is removed after 1 second.
				Destroy (newReaction, 1);
				other.gameObject.GetComponent<OruController> ().flashActive = true;
				other.gameObject.GetComponent<OruController> ().health -= 10;
				if (SoundManager.instance.audioSound) {
					AudioSource.PlayClipAtPoint (explodeSound, GameManager.instance.mainCamPosition, 1);
				}
			} else {
				other.gameObject.GetComponent<OruController> ().health = -1;
				pos.y ++;
				GameObject newReaction = Instantiate (reaction,pos,Quaternion.identity);
				Destroy (newReaction, 1);
				if (SoundManager.instance.audioSound) {
					AudioSource.PlayClipAtPoint (evilLaughSound, GameManager.instance.mainCamPosition, 1);
				}
				// Stored just before the move so that SetPos, run by Invoke 8 seconds later, puts
				// the skull back.
				startPos = transform.position;
				transform.position = Vector3.zero;
				Invoke("SetPos",8);
			}

		}
	}


	void SetPos () {
		transform.position = startPos;
	}
}
