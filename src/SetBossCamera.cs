/*
 * While the player is within 7 units of this object on both axes and enemyAlive is set, camera
 * following is turned off, the player is flagged finalBoss, and the camera eases toward pos at the
 * set orthographic size. Out of range, following is turned back on, and once enemyAlive is false
 * the object destroys itself.
 */
using UnityEngine;

public class SetBossCamera : MonoBehaviour {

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
					camera.GetComponent<CameraFollow> ().follow = false;
					player.GetComponent<OruController> ().finalBoss = true;
					if (camera.transform.position != pos) {

						// A factor of Time.deltaTime covers that share of the remaining gap each
						// frame (0.02 at 50 fps covers 2%), so the approach slows as it nears pos.
						Vector3 newV3 = Vector3.Lerp (camera.transform.position,pos, 1 * Time.deltaTime);
						// z is pinned at -10 whatever pos.z holds.
						camera.transform.position = new Vector3(newV3.x,newV3.y,-10);
					}
					camera.GetComponent<Camera>().orthographicSize = orthographicSize;
					return;
				}
			}
		}
			
		camera.GetComponent<CameraFollow> ().follow = true;
			
		if (!enemyAlive) {
			Destroy (this.gameObject);
		}
	}
}
