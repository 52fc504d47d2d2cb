/*
 * Sets the player's health to zero when an object tagged Player enters this trigger.
 */
using UnityEngine;

public class DeathFall : MonoBehaviour
{
	public float restartLevelDelay = 1f;



	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "Player")
		{
			other.GetComponent<OruController>().health = 0;
		}
	}
}
