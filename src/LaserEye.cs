/*
 * Controls an enemy that caps its speed, flashes and wobbles when hit, and fires horizontal shots
 * at the player when the player is near and roughly level with it. FixedUpdate either runs that
 * alive behavior or, once health is at or below zero, pays out the kill in a single step: door or
 * multi-key progress, points, sounds, then destroy. OnTriggerEnter2D subtracts damage and sets
 * hit, which the next FixedUpdate turns into the flash.
 */
using UnityEngine;

public class LaserEye : MonoBehaviour
{

    private Rigidbody2D rb;
    private Animator anim;

    public GameObject deathParticles;
    public GameObject hitEffect;
    public GameObject Player;
    public GameObject bullet;
    public GameObject points;

    public AudioClip shootSound;
    public AudioClip death;
    public AudioClip deathVoice;

    public bool hit;
    public Material hitMaterial;
    public Material defaultMaterial;
    private SpriteRenderer EnemySprite;

    /// <summary>
    /// At or below 0, the next FixedUpdate runs the death path; several kinds of hit set it
    /// straight to -1 to kill outright.
    /// </summary>
    public float health = 100f;

    /// <summary>
    /// Caps only positive velocity components; leftward or downward speeds are left as they are.
    /// </summary>
    public float maxVel = 1f;
    /// <summary>
    /// Initial wait before the first shot; after each shot it rearms to 2.4 s.
    /// </summary>
    public float coolDown = 1.7f;

    public int killPoints = 150;

    private GameObject shoot;

    private float flashCounter = 0.2f;

    public GameObject door;
    public bool multiKey;

    /// <summary>
    /// Squash-and-stretch during the flash: width shrinks as height grows, by up to this much, at
    /// blinkSpeed radians per second.
    /// </summary>
    public float amplitude = 0.2f;
    public float blinkSpeed = 40f;
    private float x0, y0;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        EnemySprite = GetComponent<SpriteRenderer>();
        // Resting scale, restored when the flash ends.
        x0 = transform.localScale.x;
        y0 = transform.localScale.y;

    }

    void FixedUpdate()
    {
        if (health > 0f)
        {

            //max velocity
            if (rb.velocity.y > maxVel)
            {
                rb.velocity = new Vector2(rb.velocity.x, maxVel);
            }
            if (rb.velocity.x > maxVel)
            {
                rb.velocity = new Vector2(maxVel, rb.velocity.y);
            }

            //flash 
            if (hit)
            {
                // The flash lasts 0.2 s of FixedUpdate time; a new hit during it only keeps hit
                // true and does not restart the counter.
                if(flashCounter > 0)
                {
                    flashCounter -= Time.deltaTime;
                    EnemySprite.material = hitMaterial;
                    transform.localScale = new Vector2(x0 - amplitude*Mathf.Sin(blinkSpeed*Time.time), y0 + amplitude * Mathf.Sin(blinkSpeed * Time.time));
                }
                else
                {
                    hit = false;
                    flashCounter = 0.2f;
                    EnemySprite.material = defaultMaterial;
                    transform.localScale = new Vector2(x0, y0);
                }
            }



            //shooting
            if (Mathf.Abs(transform.position.x - Player.transform.position.x) < 10f)
            {
                if (Mathf.Abs(transform.position.y - Player.transform.position.y) < 1.5f)
                {
                    Vector3 dir = transform.eulerAngles;

                    //look the player
                    if ((transform.position.x - Player.transform.position.x) < 0f)
                    {
                        dir.y = 180f;
                    }
                    else if ((transform.position.x - Player.transform.position.x) > 0f)
                    {
                        dir.y = 0f;
                    }

                    //rotating
                    transform.eulerAngles = dir;

                    //next shoot
                    coolDown -= Time.deltaTime;

                    if (coolDown < 0f)
                    {
                        // Each bullet travels at 100 units per second along x toward the player's
                        // side, starts 0.7 units from center and is destroyed after 3 s.
                        coolDown = 2.4f;
                        Vector2 pos = transform.position;
                        if (dir.y == 180f)
                        {
                            pos.x -= 0.7f;
                            shoot = Instantiate(bullet, pos, Quaternion.identity);
                            shoot.GetComponent<Rigidbody2D>().velocity = new Vector2(100f, 0);
                        }
                        else
                        {
                            pos.x += 0.7f;
                            shoot = Instantiate(bullet, pos, Quaternion.identity);
                            shoot.GetComponent<Rigidbody2D>().velocity = new Vector2(-100f, 0);
                        }

                        Destroy(shoot, 3f);
                        //sound effect
                        if (SoundManager.instance.audioSound)
                        {
                            AudioSource.PlayClipAtPoint(shootSound, new Vector3(transform.position.x, transform.position.y, -10f), 1f);
                        }

                        
                    }
                }
            }
        }
        else
        {
            //open door 
            if (door)
            {
                Animator doorAnim = door.GetComponent<Animator>();

                doorAnim.SetTrigger("open");
                door.GetComponent<BoxCollider2D>().enabled = false;
            }
            else if (multiKey)
            {
                door = GameObject.FindGameObjectWithTag("MultiKeyDoor");
                door.GetComponent<multiKeyDoor>().keysCount++;
            }

            GameObject obj = Instantiate(points, transform.position, Quaternion.identity);
            obj.GetComponent<killPoints>().points = killPoints;
            Destroy(gameObject);
            Player.GetComponent<OruController>().killedEnemies++;
            Player.GetComponent<OruController>().killingPoints += killPoints;

            Instantiate(deathParticles, transform.position, transform.rotation);
            if (SoundManager.instance.audioSound)
            {
                AudioSource.PlayClipAtPoint(death, GameManager.instance.mainCamPosition, 0.6f);
                AudioSource.PlayClipAtPoint(deathVoice, GameManager.instance.mainCamPosition, 1f);
            }
            // Random.Range(0, 3) with ints returns 0, 1 or 2, so applause plays on two kills in
            // three.
            if (Random.Range(0, 3) != 0)
            {
                GameManager.instance.PlayApplauseSound();
            }
            enabled = false;
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Touching layer 8 only fires the ground animation trigger and deals no damage.
        if (other.gameObject.layer == 8)   //ground
        {
            anim.SetTrigger("ground");

        }
        else if (other.gameObject.layer == 13)  //power
        {

            // Lasers cost 17.5, so six laser hits kill from 100: five leave 12.5, and the sixth
            // takes health to -5.
            if (other.gameObject.GetComponent<laser>())
            {
                GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
                Destroy(effect, 1f);
                health -= 17.5f;
                hit = true;
            }
            else if (other.gameObject.GetComponent<PowerController>().shooterValue == 0)
            {
                hit = true;

                GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
                Destroy(effect, 1f);

                // Player powers deal 4, 10 or 15 by powerSeq, and any other powerSeq kills
                // outright by setting health to -1.
                switch (other.gameObject.GetComponent<PowerController>().powerSeq)
                {
                    case 1:
                        health -= 4f;
                        break;
                    case 2:
                        health -= 10f;
                        break;
                    case 3:
                        health -= 15f;
                        break;
                    default:
                        health = -1f;
                        break;
                }
            }
          
        }
        else if (other.gameObject.layer == 17)   //bullet
        {
            GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
            Destroy(effect, 1f);

            hit = true;
            // A bullet kills in one hit.
            health = -1f;

        }
        else if (other.gameObject.layer == 18)   //arrow
        {
            GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
            Destroy(effect, 1f);

            hit = true;
            health -= 17.5f;
        }
    }
}
