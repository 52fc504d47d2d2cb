/*
 * Ground block that drops 0.5 seconds after a layer 12 contact. fallTime seconds after dropping,
 * it is frozen and put back at its starting position and rotation.
 */
using UnityEngine;
public class FallingGroundBlock : MonoBehaviour {

	private bool hit;
	private bool replace;
	public float fallTime = 2f;
	float delay = 0.5f;
	Vector2 pos;
	Vector3 rot;
	Rigidbody2D Rb;
	float time;

	// Use this for initialization
	void Start () {
		pos = this.transform.position;
		rot = this.transform.eulerAngles;
		Rb = this.GetComponent<Rigidbody2D>();
		// Keeps the configured fall time, because fallTime itself is counted down and must be
		// restored.
		time = fallTime;
	}
	
	void FixedUpdate () {
		if (hit){ 
			delay -= Time.deltaTime; }
		else if (replace) {
			fallTime -= Time.deltaTime;
			if (fallTime < 0){
		 		Rb.velocity = Vector3.zero;
				Rb.isKinematic = true;
			 	Rb.angularVelocity = 0;
				this.transform.eulerAngles = rot;
				this.transform.position = pos;
				fallTime = time;
				replace = false;
			}
		}
		if (delay < 0){
			delay = 0.5f;
			Rb.isKinematic = false;
			hit = false;
			replace = true;
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer == 12){
			hit = true;
		}
	}
}
