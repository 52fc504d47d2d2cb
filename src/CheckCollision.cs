/*
 * Sets the player's flashActive flag whenever a layer 10 collider enters this trigger.
 */
using UnityEngine;

public class CheckCollision : MonoBehaviour {

	private OruController player;
	// Use this for initialization
	void Start () {
		player = FindObjectOfType<OruController>();
	}
	
	private void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.layer == 10) {
			player.flashActive = true;
		}
	}
}
