/*
 * Moves a wall along x once the player touches it, faster while the player is more than 10 units
 * away horizontally, and returns it to its start point after it travels 105 units or 4 seconds
 * after the player's health reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class movingBladesWall : MonoBehaviour {
    public GameObject player;
    public bool start;
    private float x;
    private float startX;
    private Vector2 pos;

    void Start () {
        x = transform.position.x;
        startX = x;
    }
	
	void FixedUpdate () {
        if (start)
        {
            if (Mathf.Abs(player.transform.position.x - transform.position.x) > 10)
            {
                x += .08f;
            }
            else
            {
                x += 0.05f;
            }
            transform.position = new Vector2(x, transform.position.y);
            if (transform.position.x > startX + 105)
                ResetPos();
            // The IsInvoking check keeps each fixed step from queueing another reset while the
            // first is pending.
            if (player.GetComponent<OruController>().health <= 0 && !IsInvoking("ResetPos"))
                Invoke("ResetPos", 4);
        }
	}

    void ResetPos()
    {
        transform.position = new Vector2(startX, transform.position.y);
        start = false;
        x = startX;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            start = true;
        }
    }
}
