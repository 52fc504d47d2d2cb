/*
 * Spawns bug prefabs 0.3 units right of this object every time seconds while the Player object is
 * within 7 units on both axes.
 */
using UnityEngine;

public class BugCreator : MonoBehaviour {

	public GameObject bug;
	public GameObject Player;
	public float time = 3f;

	private float delay = 1f;

	// Use this for initialization
	void Start () {
		// Starting at zero makes the first bug appear on the first frame the player is in range.
		// The timer only runs while the player is in range.
		delay = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		if(Mathf.Abs(transform.position.x - Player.transform.position.x) < 7) {
			if(Mathf.Abs(transform.position.y - Player.transform.position.y) < 7) {
				delay -= Time.deltaTime;
				Vector2 loc = transform.position;
				loc.x += 0.3f;
				if(delay < 0) {

					Instantiate(bug, loc, Quaternion.identity);
					delay = time;
				}
			}
		}
		
	}
}
