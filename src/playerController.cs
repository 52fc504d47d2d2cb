using UnityEngine;

/// <summary>
/// Keyboard input for the player: arrows run, Space jumps, X shoots. stopMoving stops the player
/// until an arrow or Space is pressed again, as a held on-screen button would be let go.
/// </summary>
public class playerController : MonoBehaviour {

	public bool stopMoving;
	private OruController player;

	void Start () {
		player = GetComponent<OruController> ();
	}

	void Update () {
		if (stopMoving) {
			player.StartMoving (0);
			player.PlayerJump (0);
			if (!Input.GetKeyDown (KeyCode.LeftArrow) && !Input.GetKeyDown (KeyCode.RightArrow) && !Input.GetKeyDown (KeyCode.Space))
				return;
			stopMoving = false;
		}

		int h = 0;
		if (Input.GetKey (KeyCode.LeftArrow))
			h -= 1;
		if (Input.GetKey (KeyCode.RightArrow))
			h += 1;
		player.StartMoving (h);
		player.PlayerJump (Input.GetKey (KeyCode.Space) ? 1 : 0);
		if (Input.GetKeyDown (KeyCode.X))
			player.ShootPower ();
	}
}
