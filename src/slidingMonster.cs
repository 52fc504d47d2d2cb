/*
 * An enemy driven each physics step while health is above 0. Two line casts from a point behind
 * its centre test for ground below and a wall along -transform.right. On a wall it pushes upward
 * for 0.5 s, then opens a 0.35 s attack window, and the next wall frame turns it 180 degrees. On
 * the ground it chases a nearby live player or roams at speed, then faces its velocity. Attack
 * frames start the shoot coroutine, which a flag keeps to one pending shot.
 */
using UnityEngine;
using System.Collections;

public class slidingMonster : MonoBehaviour {

	// The layer of the background the object is pushed to climb
    public LayerMask groundCheckLayerMask;
    public LayerMask wallCheckLayerMask;              
     
    public GameObject bullet;        
    /// <summary>
    /// |horizontalDiff| / 7. For a player 14 units away this gives 2, and with vomitSpeed 3 the
    /// bullet moves at 6 units/s.
    /// </summary>
    private float forceMagnitude;   
    GameObject Player;
    Rigidbody2D Rb;
    public float health;

    public float jumpForce = 10.0f;  // The amount of force applied to the object's push direction        
    private float myWidth;                      
    /// <summary>
    /// Multiplied by transform.right.x. At y rotation 0 that is 1, giving -5.3 (moving left); at
    /// 180 it is -1, giving +5.3 (moving right).
    /// </summary>
    private float speed = -5.3f;   // The object continually moves at a speed defined by this amount
    public  float amplitude = 0.2f;
    float verticalDiff;
    float horizontalDiff;

    bool toggleSpeed;
    float slowSpeedTimeDelay;
    private float slowSpeed = -4.0f;
    private float x0;
    private float y0;
    /// <summary>
    /// Countdown for the upward push on a wall; reset to 0.5 when it expires.
    /// </summary>
    private float climbDuration = 0.5f;
    private bool wallClimb;
    private bool attack;
    int dir = 1;
    private bool isCoroutineExecuting;
    public float vomitSpeed = 3;
    private Vector3 shootPos;
    // Use this for initialization
    void Start () {
        Rb = GetComponent<Rigidbody2D>();        
        Player = GameObject.FindGameObjectWithTag("Player");
        // Half the sprite width (extents), so the cast origin sits a quarter of the width behind
        // centre.
        myWidth = GetComponent<SpriteRenderer>().bounds.extents.x;
        health = 100;
        x0 = transform.localScale.x;
        y0 = transform.localScale.y;
       
    }

    void FixedUpdate()
    {
        // At 0 or below, this script no longer moves or turns the monster.
        if (health > 0)
        {
         
            verticalDiff = Mathf.Abs(Player.transform.position.y-transform.position.y);
            horizontalDiff = Player.transform.position.x-transform.position.x;
            forceMagnitude = Mathf.Abs(horizontalDiff / 7);
            // dir points the shot toward the player's side, whatever way the monster faces.
            if (horizontalDiff > 0)
            {
              
                // dir aims the shot toward the player's side regardless of which way the monster
                // faces.
                dir = 1;
            }
            else {
                
                dir = -1;
            }

            // For example, a 2-unit-wide sprite has myWidth 1, so the origin is 0.5 units along
            // -transform.right.
            Vector2 lineCastPos = transform.position - transform.right * (myWidth / 2);
            
            
                
            // if monster stands on the ground
            bool isGrounded = Physics2D.Linecast(lineCastPos, lineCastPos + Vector2.down * 0.9f, groundCheckLayerMask);
            // if monster hits a wall
            bool isWall = Physics2D.Linecast(lineCastPos, lineCastPos - toVector2(transform.right) * 0.2f, wallCheckLayerMask);

            // attack
            if (attack )
            {
                    
                // Runs on every physics step of the attack window, but the coroutine flag drops
                // overlapping starts, so shots come at least 0.1 s apart.
                shootPos = transform.position;
                // The offset is always toward -x, whatever the facing.
                shootPos.x -= 0.6f;
                StartCoroutine(shoot(0.1f));
            }
  
            if (isWall)
            {
                if (!wallClimb)
                {
                    // In FixedUpdate, deltaTime is the fixed step. At 0.02 this takes 25 steps of
                    // upward velocity jumpForce before the window opens.
                    climbDuration -= Time.deltaTime;
                    Rb.velocity = new Vector2(Rb.velocity.x, jumpForce);

                    if (climbDuration < 0)
                    {
                        wallClimb = true;
                        climbDuration = 0.5f;
                        attack = true;
                        // Ends the attack window 0.35 s later.
                        Invoke("stopAttack", 0.35f);
                    }
                }
                else
                {
                    
                    // A second wall frame after a climb turns it around and clears wallClimb, so
                    // the next wall contact climbs again.
                    Vector3 newRot = transform.eulerAngles;
                    newRot.y += 180;
                    transform.eulerAngles = newRot;
                    wallClimb = false;
                }
            }
            else if (isGrounded)
            {
                // Apply velocity based on target position

                if ((Mathf.Abs(horizontalDiff) < 2) && verticalDiff < 2 && Player.GetComponent<OruController>().health > 0)
                {     
                    
                    // x velocity equals the gap, so it slows as it closes in: a gap of 1.5 gives
                    // 1.5 units/s. This applies only within 2 units on both axes while the
                    // player's health is above 0.
                    Rb.velocity = new Vector2(Player.transform.position.x - transform.position.x, Rb.velocity.y);
                }
                else
                {
                    Vector2 newSpeed = Rb.velocity;
                    newSpeed.x = (transform.right.x * speed);
                    Rb.velocity = newSpeed;
                }

                // Rotate gameObject to face direction of motion
                Vector3 newRotation = transform.eulerAngles;
                // Matches the speed sign rule, so roaming keeps its direction frame after frame.
                if (Rb.velocity.x < 0)
                {
                    newRotation.y = 0;
                }
                else
                {
                    newRotation.y = 180;
                }

                

                transform.eulerAngles = newRotation;
            }

            
        }
    }

    IEnumerator shoot(float time)
    {
        // Leaves at once while another shot is pending.
        if (isCoroutineExecuting)
            yield break;

        isCoroutineExecuting = true;

        
        yield return new WaitForSeconds(time);
        GameObject vomit = Instantiate(bullet, shootPos, Quaternion.identity);
        // Horizontal only. The sign comes from dir and the size from distance, then the bullet is
        // destroyed after 1.3 s.
        vomit.GetComponent<Rigidbody2D>().velocity = new Vector2(vomitSpeed * forceMagnitude * dir, 0);   // applies a force to the bullet                     
        Destroy(vomit, 1.3f);
        isCoroutineExecuting = false;
    }

    void stopAttack()
    {
        attack = false;
    }

    /// <summary>
    /// Drops z.
    /// </summary>
    public static Vector2 toVector2(Vector3 vec3)
    {
        return new Vector2(vec3.x, vec3.y);
    }
}
