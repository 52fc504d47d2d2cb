/*
 * Drives a ball that charges at the player at 9 units per second and stops dead on touching a
 * layer 8 or 14 collider. After a touch, attackDelay runs down (2 seconds the first time, 1 after
 * that); then the direction to the player is taken again, the charge resumes, and touched is
 * cleared 0.3 seconds later.
 */
using UnityEngine;

public class crazyBall : MonoBehaviour {
	public GameObject player;
	public float maxSpeed = 4;
	float attackDelay = 2;
	Rigidbody2D Rb;
	bool touched = false;
	Vector2 dir;
	bool attack;
	// Use this for initialization
	void Start () {
		Rb = GetComponent<Rigidbody2D>();
		// dir points from the player to the ball, so multiplying by -9 below sends the ball toward
		// where the player was when dir was taken.
		dir = transform.position - player.transform.position;
		dir.Normalize();
		attack = true;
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

		if(touched) {
			attackDelay -= Time.deltaTime;
			if(attackDelay < 0) {
				attack = true;
				attackDelay = 1f;
				// attackDelay is reset only when it expires, so it keeps running until untouch
				// clears touched and the next touch resumes the count from where it stopped, not
				// from a full second.
				Invoke("untouch", 0.3f);
				dir = transform.position - player.transform.position;
				dir.Normalize();
			}

		}

		if(attack) {
			Rb.velocity = dir *-9f;
		}
		else {
			Rb.velocity = Vector2.zero;
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.layer == 8 || other.gameObject.layer == 14) {
			
			touched = true;
			attack = false;
			Debug.Log("called");
		}
	}

	void untouch()
	{
		touched  =false;
	}
}
