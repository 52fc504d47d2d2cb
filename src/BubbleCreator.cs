/*
 * Every 3 seconds spawns a bubble clone here and pushes it upward with an impulse of 2. The first
 * wait uses the inspector value of delay; every later wait is 3.
 */
using UnityEngine;

public class BubbleCreator : MonoBehaviour {
	public GameObject bubbleClone;
	public float delay = 3f;

	private void FixedUpdate() {
		delay -= Time.deltaTime;

		if(delay < 0) {
			GameObject b = Instantiate(bubbleClone, transform.position, transform.rotation);
			b.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 2f, ForceMode2D.Impulse);
			delay = 3f;
		}
	}
}
