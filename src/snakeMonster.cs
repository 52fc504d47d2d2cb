/*
 * Waits until an object on layer 12 enters its trigger. From then on it moves horizontally at
 * speed * dir every physics step, and it destroys itself 4 seconds after that entry.
 */
using UnityEngine;

public class snakeMonster : MonoBehaviour {

    public GameObject player;
    Rigidbody2D Rb;
    /// <summary>
    /// Sign sets the direction: 1 moves right, -1 moves left.
    /// </summary>
    public int dir = 1;
    bool startAttack = false;
    public float speed = 5;
    
    // Use this for initialization
    void Start () {
        Rb = gameObject.GetComponent<Rigidbody2D>(); 
	
	}

    void FixedUpdate() {
        if (startAttack)
        {
            // y is forced to 0 every step, so gravity never builds up vertical speed.
            Rb.velocity = new Vector2(speed * dir, 0); 
        }
    }
   

    void OnTriggerEnter2D(Collider2D other)
    {

        // If the colliding gameobject is Player
        if (other.gameObject.layer == 12)
        {
            startAttack = true;
            Destroy(gameObject, 4);
        }

    }
}
