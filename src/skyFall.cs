/*
 * A kill zone. The Player-tagged object gets a death sound and health -1. Any other object is
 * destroyed, except falling ground blocks, and an enemy-tagged one also counts toward the player's
 * killedEnemies.
 */
using UnityEngine;

public class skyFall : MonoBehaviour {
	public AudioClip death;		
	public float restartLevelDelay = 1f;		

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player") {
			if (SoundManager.instance.audioSound) {
				AudioSource.PlayClipAtPoint (death, GameManager.instance.mainCamPosition, 1);
			}
			if (other.gameObject.GetComponent<OruController> ()) {
				other.gameObject.GetComponent<OruController> ().health = -1;
			}
		
	
		} else {
			// Falling blocks pass through untouched.
			if (other.gameObject.GetComponent<FallingGroundBlock>()) {
				return;
			}
			if (other.gameObject.tag == "enemy") {
				// Looks up the first OruController in the scene.
				GameObject.FindObjectOfType<OruController> ().killedEnemies++;
			}
			Destroy (other.gameObject);
		}
	}
}
