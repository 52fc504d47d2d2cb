using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On-screen hints: a notice for 2 s, a tutorial command for 3 s, and the on-screen controls,
/// shown while controlsVisible is set.
/// </summary>
public class PauseScript : MonoBehaviour {

	public Text notifyText;
	public Text commandText;
	public GameObject controls;
	public bool controlsVisible = true;

	void Start () {
		notifyText.gameObject.SetActive (false);
		commandText.gameObject.SetActive (false);
	}

	void Update () {
		controls.SetActive (controlsVisible);
	}

	public void showNotify (string message) {
		notifyText.text = message;
		notifyText.gameObject.SetActive (true);
		CancelInvoke ("hideNotify");
		Invoke ("hideNotify", 2f);
	}

	public void showCommand (string message) {
		commandText.text = message;
		commandText.gameObject.SetActive (true);
		CancelInvoke ("hideCommand");
		Invoke ("hideCommand", 3f);
	}

	void hideNotify () {
		notifyText.gameObject.SetActive (false);
	}

	void hideCommand () {
		commandText.gameObject.SetActive (false);
	}
}
