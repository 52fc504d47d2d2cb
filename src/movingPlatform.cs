/*
 * Oscillates a platform around its start position with a sine of time and carries any layer-12
 * object resting on it by parenting it, unparenting it when contact ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class movingPlatform : MonoBehaviour {
    public bool vertical;
    public bool horizontal;
    public bool circle;
    public float amplitude = 0.3f;
    public float range = 0.3f;
    public float speed = 2f;
    private float y0;
    private float x0;

    void Start () {
     y0 = transform.position.y;
     x0 = transform.position.x;
    }
	
	void FixedUpdate () {
        if (vertical)
        {
            transform.position = new Vector2(transform.position.x, y0 + amplitude * Mathf.Sin(speed * Time.time));
        }

        if(horizontal)
        {
            transform.position = new Vector2(x0 + range * Mathf.Sin(speed * Time.time), transform.position.y);
        }
        else if (circle)
        {
            transform.position = new Vector2(transform.position.x, y0 + amplitude * Mathf.Sin(speed * Time.time));
            transform.position = new Vector2(x0 + range * Mathf.Sin(speed * Time.time), transform.position.y);
        }
    }

    void OnCollisionStay2D(Collision2D other)
    {
        if (other.gameObject.layer == 12)
        {
            other.gameObject.transform.parent = transform;
        }
    }

    void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.layer == 12)
        {
            other.gameObject.transform.parent = null;
        }
    }
}
