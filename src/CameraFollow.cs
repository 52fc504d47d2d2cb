using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main camera: eases to the target and widens the view while zoomOut is set (both only while
/// follow is set), shakes briefly on shake, and holds still with the death screen shown while
/// playerDead is set.
/// </summary>
public class CameraFollow : MonoBehaviour {

	public Transform targetObject;
	public bool follow = true;
	public bool zoomOut;
	public bool shake;
	public bool playerDead;
	// Holds the countdown text and the revive button.
	public GameObject deathScreen;
	public Button reviveButton;
	public float smoothing = 5f;
	public float zoomOutSize = 1.25f;
	public float shakeLength = 0.3f;
	public float shakeAmount = 0.1f;

	private Camera cam;
	private float startSize;
	private float shakeTimer;
	private Vector3 shakeOffset;

	void Start () {
		cam = GetComponent<Camera> ();
		startSize = cam.orthographicSize;
		deathScreen.SetActive (false);
		reviveButton.onClick.AddListener (() => GetComponent<UnityAds> ().showRewardedAd (0));
	}

	void LateUpdate () {
		deathScreen.SetActive (playerDead);
		if (playerDead) {
			reviveButton.gameObject.SetActive (GameManager.instance.GetReviveTryCount () > 0);
			return;
		}

		Vector3 place = transform.position - shakeOffset;
		if (follow && targetObject) {
			Vector3 target = new Vector3 (targetObject.position.x, targetObject.position.y, -10);
			place = Vector3.Lerp (place, target, smoothing * Time.deltaTime);
			place.z = -10;
		}

		// While follow is cleared, the zone holding the view sets the size itself.
		if (follow) {
			float size = zoomOut ? startSize * zoomOutSize : startSize;
			cam.orthographicSize = Mathf.Lerp (cam.orthographicSize, size, 2 * Time.deltaTime);
		}

		shakeOffset = Vector3.zero;
		if (shake) {
			shakeTimer += Time.deltaTime;
			if (shakeTimer < shakeLength) {
				shakeOffset = new Vector3 (Random.Range (-shakeAmount, shakeAmount), Random.Range (-shakeAmount, shakeAmount), 0);
			} else {
				shake = false;
				shakeTimer = 0;
			}
		}
		transform.position = place + shakeOffset;
	}
}
