/*
 * Sends this object upward at 4 units per second and removes it after lifetime seconds. When a
 * laser, a player power with shooterValue 0, or anything on layer 17 or 18 touches it, it leaves a
 * platform prefab at its position and destroys both itself and its parent.
 */
using UnityEngine;

public class magicPlatform : MonoBehaviour
{
    private Rigidbody2D Rb;
    public float lifetime = 5f;

    public GameObject platform;
    // Start is called before the first frame update
    void Start()
    {
        Rb = GetComponent<Rigidbody2D>();
        Rb.velocity = new Vector2(0, 4f);
        Destroy(gameObject, lifetime);
    }

    void FixedUpdate()
    {
        
    }


    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.layer == 13)   //power
        {
            if (other.gameObject.GetComponent<laser>())
            {
              createPlatform();
            }
            else if (other.gameObject.GetComponent<PowerController>().shooterValue == 0)
            {        
                createPlatform();
            }

        }
        else if(other.gameObject.layer == 17 || other.gameObject.layer == 18)  //arrow or bullet
        {
            createPlatform();
        }
    }

    private void createPlatform()
    {
        Instantiate(platform, transform.position, Quaternion.identity);
        // For clones made by magicPlatformCreator the parent is the spawner, so converting one
        // also removes the spawner and ends further spawning.
        Destroy(transform.parent.gameObject);
        Destroy(gameObject);
        
    }

}
