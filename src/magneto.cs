/*
 * Hovers an object in place with a vertical sine bob. After 6 seconds it hands the player's
 * current position to child1's magnetoChild once, and reset rearms the 6-second wait for another
 * attack.
 */
using UnityEngine;

public class magneto : MonoBehaviour
{
    public GameObject child1;
    public GameObject player;
    private bool doingAttack = false;
    public float range = 3f;
    public float amplitude = 0.6f;
    public float speed = 4f;
    private float x0, y0;
    private Vector3 axis;

    private float attackInterval = 6f;

    private int change = -1;
    private float switchTime= 6f;

    // Start is called before the first frame update
    void Start()
    {
        y0 = transform.position.y;
        x0 = transform.position.x;
        axis = new Vector3(0, 0, 1);
    }

    void FixedUpdate()
    {
        attackInterval -= Time.deltaTime;
        // attackInterval keeps falling during an attack, so this check only fires again after
        // reset. Meanwhile the else branch keeps bobbing, skipping only the step that starts the
        // attack.
        if (!doingAttack && attackInterval < 0f)
        {
            child1.GetComponent<magnetoChild>().setAttackingPosition(player.transform.position);
            doingAttack = true;
        }

        else 
        {
           
            // The bob has amplitude 0.6 at 4 radians per second around the starting point, with x
            // pinned to its start.
            transform.position = new Vector2(x0, y0 + amplitude * Mathf.Sin(speed*Time.time));
        }

      

        
    }

    public void reset()
    {
        attackInterval = 6f;
        doingAttack = false;
    }

}
