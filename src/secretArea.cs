using UnityEngine;

/// <summary>
/// Shows a one-time "Secret Area!" notice through the PauseScript on the main camera of the
/// entering Player-tagged object.
/// </summary>
public class secretArea : MonoBehaviour {

	/// <summary>
	/// Set on the first entry, so later entries by this instance show nothing.
	/// </summary>
	bool showed = false;
	void OnTriggerEnter2D (Collider2D other)
	{   
		// If the colliding gameobject is Player
		if (other.gameObject.tag == "Player") {
			if (!showed) {
				showed = true;
				other.gameObject.GetComponent<OruController> ().mainCam.GetComponent<PauseScript>().showNotify("Secret Area!");
			}

		}
	}
}
