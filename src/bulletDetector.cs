/*
 * Tells the parent BatEnemy to dodge when a PowerController projectile with a shooterValue other
 * than 1 enters while the bat is following.
 */
using UnityEngine;

public class bulletDetector : MonoBehaviour {

	private void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.layer == 13 && other.gameObject.GetComponent<PowerController>() && other.gameObject.GetComponent<PowerController>().shooterValue != 1 && transform.parent.gameObject.GetComponent<BatEnemy>().follow) {

			transform.parent.gameObject.GetComponent<BatEnemy>().dodge = true;
			// Random.Range with ints excludes the upper bound, so randDir is -1, 0 or 1.
			transform.parent.gameObject.GetComponent<BatEnemy>().randDir =  Random.Range(-1, 2);
		}
	}
}
