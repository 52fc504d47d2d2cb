/*
 * Moves a projectile whose speed is held to 4 units per second on each axis and which removes
 * itself after 3 seconds. When it touches an object tagged Player, it stops, takes 17 health from
 * the player, sets the player's flash, plays its hit animation and sound, and is destroyed 0.3
 * seconds later.
 */
using UnityEngine;

public class BouncingBullet : MonoBehaviour {
	public AudioClip hit;

	private Rigidbody2D Rb;
	private Animator anim;

	private float maxSpeed = 4f;

	private Vector3 currRot;
	private CircleCollider2D CC;
	// Use this for initialization
	void Start () {
		Rb = GetComponent<Rigidbody2D>();
		CC = GetComponent<CircleCollider2D>();
		anim = GetComponent<Animator>();
		currRot = transform.eulerAngles;
		Destroy(gameObject, 3f);
	}
	
	void FixedUpdate () {

		if(Rb.velocity.x > maxSpeed) {
			Rb.velocity = new Vector2(maxSpeed, Rb.velocity.y);
		}
		else if(Rb.velocity.x < -maxSpeed) {
			Rb.velocity = new Vector2(-maxSpeed, Rb.velocity.y);
		}

		if(Rb.velocity.y > maxSpeed) {
			Rb.velocity = new Vector2(Rb.velocity.x, maxSpeed);
		}
		else if(Rb.velocity.y < -maxSpeed) {
			Rb.velocity = new Vector2(Rb.velocity.x, -maxSpeed);
		}

	}

	private void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.tag == "Player") {
			Rb.velocity = Vector2.zero;
			// With the collider removed, no second trigger can deal damage during the 0.3 seconds
			// before destruction.
			Destroy(CC);
			other.gameObject.GetComponent<OruController>().flashActive = true;
			other.gameObject.GetComponent<OruController>().health -=17;
			gameObject.GetComponent<Rigidbody2D>().isKinematic = true;

			if(SoundManager.instance.audioSound) {
				AudioSource.PlayClipAtPoint(hit, new Vector3(transform.position.x, transform.position.y, -10), 1f);
			}
			anim.SetTrigger("hit");
			Destroy(gameObject, 0.3f);
		}
		
	}
}
