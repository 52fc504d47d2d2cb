/*
 * Enemy that hops along the ground, turns around at walls, and explodes on contact with layers 12,
 * 13 or 17. A layer 12 contact also damages and pushes the OruController it hits unless that
 * controller's powerSeq is 4. A bug that stays completely still for 1.5 seconds explodes on its
 * own.
 */
using UnityEngine;
public class FireBug : MonoBehaviour {
	private Rigidbody2D Rb;
	public float jumpForce = 10f;
	float delay = 0.24f;
	public LayerMask groundCheckLayerMask;
	public LayerMask wallCheckLayerMask;
	private bool notTouched = true;
	/// <summary>
	/// Horizontal direction of each hop: -1 for left and 1 for right.
	/// </summary>
	private int h = -1;
	private Animator anim;
	float deathTime = 1.5f;
	public AudioClip explodeSound;

	
	// Use this for initialization
	void Start () {
		Rb = this.GetComponent<Rigidbody2D>();
		anim = this.GetComponent<Animator>();
	}
	
	void FixedUpdate () {
		if (Rb.velocity.x == 0 && Rb.velocity.y == 0){
			// Only steps with exactly zero velocity count down; any motion resets the timer to 1.5
			// s.
			deathTime -= Time.deltaTime;
			if (deathTime < 0){
				anim.SetTrigger("touched");
                Destroy(this.gameObject, 0.72f);
			}
		} else {
			deathTime = 1.5f;
		}
		if (notTouched){
			Vector2 pos = this.transform.position;
			bool grounded = Physics2D.Linecast(pos, pos + Vector2.down * 0.35f, groundCheckLayerMask);
			// The wall probe runs 0.3 units along -transform.right, which matches the hop
			// direction while h starts at -1; the 180-degree turn below keeps the probe ahead
			// after h flips.
			bool blocked = Physics2D.Linecast(pos, pos - toVector2(this.transform.right) * 0.3f, wallCheckLayerMask);
			Debug.DrawLine(pos, pos - toVector2(this.transform.right) * 0.3f);
			if (blocked){
				h = -h;
				Vector3 rot = this.transform.eulerAngles;
				rot.y += 180;
				this.transform.eulerAngles = rot;
			}
			if (grounded){
				anim.SetBool("grounded", true);
				delay -= Time.deltaTime;
				// The bug hops every 0.24 s while on the ground, for example with velocity (-2.4,
				// 3.4) while moving left.
				if (delay < 0){
					Rb.velocity = new Vector2(2.4f * h, 3.4f);
					delay = 0.24f;
				}
			} else {
				anim.SetBool("grounded", false);
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer == 12) {
			// Damage is skipped when the player's powerSeq is 4 or its health is already negative,
			// but the bug still explodes.
			if (other.gameObject.GetComponent<OruController>().powerSeq != 4 && other.gameObject.GetComponent<OruController>().health >= 0){
				other.gameObject.GetComponent<OruController>().flashActive = true;
				other.gameObject.GetComponent<OruController>().health -= 12;
				// Knockback follows the bug's horizontal velocity, and zero velocity pushes left.
				if (Rb.velocity.x > 0){
					other.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 12);
				} else {
					other.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 12 * (-1));
				}
			}
			Rb.velocity = Vector2.zero;
			this.GetComponent<BoxCollider2D>().enabled = false;
			this.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
			notTouched = false;
			anim.SetTrigger("touched");
			if (SoundManager.instance.audioSound) {
				AudioSource.PlayClipAtPoint(explodeSound, new Vector3(this.transform.position.x, this.transform.position.y, -10f), 1.0f);
			}
			Destroy(this.gameObject, 0.72f);
		} else if (other.gameObject.layer == 13) {
			Rb.velocity = Vector2.zero;
			// This branch disables every BoxCollider2D on the bug, while the other branches
			// disable only the first.
			BoxCollider2D[] colls = this.gameObject.GetComponents<BoxCollider2D>();
			foreach (BoxCollider2D coll in colls) {
				coll.enabled = false;
			}
			this.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
			notTouched = false;
			anim.SetTrigger("touched");   
			if (SoundManager.instance.audioSound) {
				AudioSource.PlayClipAtPoint(explodeSound, new Vector3(this.transform.position.x, this.transform.position.y, -10f), 1.0f);
			}
			Destroy(this.gameObject, 0.72f);		
		} else if (other.gameObject.layer == 17) {
			Rb.velocity = Vector2.zero;
			this.GetComponent<BoxCollider2D>().enabled = false;
			this.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
			notTouched = false;
			anim.SetTrigger("touched"); 
			if (SoundManager.instance.audioSound) {
				AudioSource.PlayClipAtPoint(explodeSound, new Vector3(this.transform.position.x, this.transform.position.y, -10f), 1.0f);
			}
			Destroy(this.gameObject, 0.72f); }
	}
	/// <summary>
	/// Drops the z component.
	/// </summary>
	public static Vector2 toVector2(Vector3 vec3){
		return new Vector2(vec3.x, vec3.y);
	}
}
