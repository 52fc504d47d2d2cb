/*
 * Moves a background layer after the player with parallax. It holds the layer still during the
 * final boss fight unless the controller asks for a reset, and it rebases the layer when the
 * player revives.
 */
using UnityEngine;

public class envParallax : MonoBehaviour {

    public GameObject Player;
    Vector2 startPos;
    Vector2 playerStartPos;
    int divX = 3;
    int divY = 6;
    Vector2 playerPos;
    Vector3 targetPos;
    float diffX;
    float diffY;
    Vector2 offset = Vector2.zero;
    bool isMetTheBoss;
    bool isPositionReset;
    bool isScreenFixed;
    OruController controller;

    // Use this for initialization
    void Start () {
        
        playerStartPos = Player.transform.position;
        controller = Player.GetComponent<OruController>();
    }
	
	void FixedUpdate () {
		if (controller.revive){
			controller.revive = false;
			isScreenFixed = false;
			playerStartPos = Player.transform.position;
			isPositionReset = false;
			offset = Vector2.zero;
		}
        if (!controller.finalBoss || controller.resetEnvPosition){
			isScreenFixed = false;
        playerPos = Player.transform.position;
        if (isPositionReset){
            playerStartPos = Player.transform.position;
            // Rebasing the offset this way makes the target equal to where the background was
            // frozen, so motion resumes without a jump.
            offset.x = Player.transform.position.x - offset.x;
            offset.y = Player.transform.position.y - offset.y;
            isPositionReset = false;
        }
        diffX = (playerPos.x - playerStartPos.x) / divX;
        diffY = (playerPos.y - playerStartPos.y) / divY;
        // The target trails the player by the distance moved divided by 3 and 6: after 6 units to
        // the right with zero offset, it sits 2 units behind the player.
        targetPos = new Vector2(playerPos.x - offset.x, playerPos.y - offset.y);
        targetPos.x -= diffX;
        targetPos.y -= diffY;
        this.transform.position = Vector3.Lerp(transform.position, targetPos, 4 * Time.deltaTime);
        }
        else {
			if (!isScreenFixed){
            offset = this.transform.position;
            isPositionReset = true;
			isScreenFixed = true;
			}
	}
    }
}
