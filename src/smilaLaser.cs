using UnityEngine;

public class smilaLaser : MonoBehaviour {
	
	
//	About colliders trigger working, for one trigger to fire at least one collider must be a rigidbody:
//	For example, you can have the player collider be a trigger, only if the floor has a rigidbody (even kynematic) and collider:
//	trigger event between two trigger colliders happen when one of them have a rigidbody.
	
	
	
	void OnTriggerEnter2D(Collider2D other)
	{
		
		// If the colliding gameobject is Player
		if (other.gameObject.tag == "Player")
		{
			// Damage lands on each trigger entry; eight hits take 100 health to zero.
			other.gameObject.GetComponent<OruController>().health -= 12.5f;
			other.gameObject.GetComponent<OruController>().flashActive = true;
		}
		
	}
	
	
}
