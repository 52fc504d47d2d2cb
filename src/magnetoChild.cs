/*
 * Moves a satellite object that orbits its mother at 80 degrees per second until
 * setAttackingPosition launches it toward a point; once within 1 unit of that point's height it
 * flies back, and on arriving it stops and calls reset on the mother's magneto component.
 */
using System;
using UnityEngine;

public class magnetoChild : MonoBehaviour {
	public GameObject mother;
	Vector3 axis;
	private float speed = 80.0f;
	Vector3 attackPosition = Vector3.zero;
	private bool attack;
	private bool backToMother;
	private Vector2 dir;
	void Start () {
		axis = new Vector3 (0, 0, 1);
	}
	
	void FixedUpdate () {
		if (attack) {
			if (backToMother) {
				dir = transform.position - mother.transform.position;
				// Shifting x by 1.58 before normalising aims the return at a point 1.58 units to
				// the right of the mother, while arrival is checked against the mother itself with
				// a 1.6 unit margin per axis.
				dir.x -= 1.58f;
				dir.Normalize ();
				GetComponent<Rigidbody2D> ().velocity = dir * -15f;
				if (Mathf.Abs (mother.transform.position.y - transform.position.y) < 1.6f) {
					if (Mathf.Abs (mother.transform.position.x - transform.position.x) < 1.6f) {
						attack = false;
						backToMother = false;
						GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
						mother.GetComponent<magneto> ().reset ();
						Debug.Log ("Back to mother false");
					}

				} 
			} else {
				if (Mathf.Abs (attackPosition.y - transform.position.y) < 1f) {
					backToMother = true;
				} else {
					GetComponent<Rigidbody2D> ().velocity = dir * -15f;
				}
			}
		
		} else {
			transform.RotateAround (mother.transform.position, axis, speed * Time.deltaTime);
		}
	}

	public void setAttackingPosition(Vector3 position){
		attackPosition = position;
		dir = transform.position - attackPosition;
		dir.Normalize ();
		attack = true;
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
		Debug.Log ("start Attack");
	}

	public void reset(){

	}

}
