/*
 * Runs a bubble that replays a compress animation every half second and can carry the player. A
 * layer 12 collider is captured: the player object is deactivated, the camera follows the bubble,
 * background music pauses, and FixedUpdate keeps moving the player to the bubble. A layer 13
 * collider bursts the bubble, and a carried player is reactivated at the bubble with camera and
 * music restored.
 */
using UnityEngine;

public class bubble : MonoBehaviour {
	private Animator anim;
	private GameObject Player;
	private CameraFollow cam;
	public AudioClip popSound;
	float delay = 0.5f;
	bool playerBubble;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();

	}

	private void FixedUpdate() {
		delay -= Time.deltaTime;
		if(delay < 0) {
			anim.SetTrigger("compress");
			delay = 0.5f;
		}

		if(playerBubble) {
			// The hidden player is moved along with the bubble, so when the bubble bursts the
			// player reappears where the bubble was.
			Player.transform.position = transform.position;
		}

	}

	private void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.layer == 12) {
			GetComponent<AudioSource>().Play();
			SoundManager.instance.unPauseBool = false;

			SoundManager.instance.PauseBackgroundMusic();

			cam = FindObjectOfType<CameraFollow>();
			Player = other.gameObject;
			anim.SetTrigger("player");
			Player.SetActive(false);
			cam.targetObject = transform;

			playerBubble = true;
		}


		if(other.gameObject.layer == 13) {
			GetComponent<BoxCollider2D>().enabled = false;
			anim.SetTrigger("burst");
			
			// The pop sound plays here only for a PowerController with shooterValue 0; the carry
			// branch below plays its own.
			if(other.GetComponent<PowerController>() && other.GetComponent<PowerController>().shooterValue == 0) {
				if(SoundManager.instance.audioSound) {
					AudioSource.PlayClipAtPoint(popSound, GameManager.instance.mainCamPosition, 1f);
				}
			}
			if(playerBubble) {
				GetComponent<AudioSource>().Pause();
				SoundManager.instance.unPauseBool = true;
				SoundManager.instance.UnPauseBackgroundMusic();
				Player.SetActive(true);
				Player.transform.position = transform.position;
				cam.targetObject = Player.transform;
				// A carrying bubble is deactivated at once and destroyed after 2 seconds, while an
				// empty bubble stays active for 0.3 seconds as its burst animation plays.
				gameObject.SetActive(false);
				if(SoundManager.instance.audioSound) {
					AudioSource.PlayClipAtPoint(popSound, GameManager.instance.mainCamPosition , 1f);
				}
				Destroy(gameObject, 2f);
			}

			else {
				Destroy(gameObject, 0.3f);
			}
			
		}
	}
}
