/*
 * Works like the boss camera trigger: within 7 units on both axes while enemyAlive, it stops
 * camera follow, flags finalBoss and eases the camera toward pos. It also clears the player's
 * resetEnvPosition while in range, restores it once on leaving, and clears finalBoss before
 * destroying itself after the enemy dies.
 */
using UnityEngine;

public class setCameraView : MonoBehaviour {

	public GameObject player;
	public GameObject camera;
	public Vector3 pos;
	bool inRange = false;
	public bool enemyAlive = true;
	public float orthographicSize = 4.2f;

	// Update is called once per frame
	void Update () {



		if (Mathf.Abs (transform.position.x - player.transform.position.x) < 7) {
			if (Mathf.Abs (transform.position.y - player.transform.position.y) < 7) {
				if (enemyAlive) {
					// Records being in range, so the resetEnvPosition restore runs only on the
					// first frame outside.
					inRange = true;
					player.GetComponent<OruController> ().resetEnvPosition = false;
					camera.GetComponent<CameraFollow> ().follow = false;
					player.GetComponent<OruController> ().finalBoss = true;
					if (camera.transform.position != pos) {
						// Uses pos.z directly, so pos must hold the camera's depth.
						camera.transform.position = Vector3.Lerp (camera.transform.position, pos, 1 * Time.deltaTime);
					}
					camera.GetComponent<Camera>().orthographicSize = orthographicSize;
					return;
				}
			}
		}

		if (inRange) {
			player.GetComponent<OruController> ().resetEnvPosition = true;
			inRange = false;
		}
		camera.GetComponent<CameraFollow> ().follow = true;
			
		if (!enemyAlive) {
			player.GetComponent<OruController> ().finalBoss = false;
			Destroy (this.gameObject);
		}
	}
}
