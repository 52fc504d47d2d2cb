/*
 * Breaks a block after enough damage from projectile triggers, replacing it with a stones object
 * that lasts 2 seconds.
 */
using UnityEngine;

public class breakable : MonoBehaviour {
	float health = 16f;
	public GameObject stones;
	Vector2 pos = Vector2.zero;
	// Use this for initialization
	void Start () {
		pos = new Vector2(transform.position.x, transform.position.y + 0.3f);
	}
	


	private void OnTriggerEnter2D(Collider2D other) {
		// The check runs before this trigger's damage, so the block breaks on the trigger after
		// health drops below zero. Three 6-point hits take 16 to -2, and the fourth trigger breaks
		// it.
		if(health < 0) {
			this.gameObject.SetActive(false);
			GameObject h = Instantiate(stones, pos, Quaternion.identity);
			Destroy(h, 2f);
		}

		if(other.gameObject.layer == 13) {
			if(other.gameObject.GetComponent<laser>()) {
				health = -1f;
			}

			else if(other.gameObject.GetComponent<PowerController>().shooterValue == 0) {
				health -= 6f;
			}
		}
		else if(other.gameObject.layer == 17) {
			health = -1f;
		}else if(other.gameObject.layer == 18) {
			health -= 10f;
		}


	}
}
