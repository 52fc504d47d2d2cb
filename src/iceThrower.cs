/*
 * Bobbing enemy that fires an ice ball every 2.2 seconds while the player is within 7 units
 * horizontally and between 5 units below and 2 units above it. The ball's speed grows with the
 * horizontal distance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iceThrower : MonoBehaviour {
	float x0;
	float y0;
	public float amplitude = 0.05f;
	public float speed = 0.8f;
	Vector3 shootPos = Vector3.zero;
	bool isCoroutineExecuting;
	public GameObject iceBall;
	public GameObject player;
	public float ballSpeed = 5;
	float forceMagnitude;
	float horizontalDiff;
	float verticalDiff;
	int dir;

	// Use this for initialization
	void Start () {
		y0 = this.transform.position.y;
		x0 = this.transform.position.x;
	}
	
	void FixedUpdate () {
		this.transform.position = new Vector2 (x0, y0 + amplitude * Mathf.Sin (speed * Time.time));
		horizontalDiff = player.transform.position.x - this.transform.position.x;
		verticalDiff = player.transform.position.y - this.transform.position.y;
		if (Mathf.Abs (horizontalDiff) < 7) {
			if (verticalDiff < 2 && verticalDiff > -5) {
				// Started every step while the player is in range; the isCoroutineExecuting guard
				// lets only one wait run at a time.
				StartCoroutine (shoot (2.2f));
			}
		}
	}

	IEnumerator shoot (float time) {

        if(isCoroutineExecuting)
            yield break;

        isCoroutineExecuting = true;

        yield return new WaitForSeconds(time); 
        shootPos = this.transform.position;	
		shootPos.y += 2;
        GameObject ball = Instantiate(iceBall, shootPos, Quaternion.identity);
		if (horizontalDiff > 0){
		 dir = 1;
		} else {
		 dir = -1;
		} 
		// Uses the distance at firing time: a player 3.5 units away gives 0.5, so with ballSpeed 5
		// the ball moves at 2.5.
		forceMagnitude = Mathf.Abs(horizontalDiff / 7);
		ball.GetComponent<Rigidbody2D>().velocity = new Vector2(ballSpeed * forceMagnitude * dir, 0);
		Destroy (ball, 1);
        isCoroutineExecuting = false;
    }
}
