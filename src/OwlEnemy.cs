/*
 * Runs an enemy that hovers in place, takes hits from the player's attacks and fires bullets at
 * the player. Start records the spawn point, eight grid neighbours of it and the original scale.
 * Each FixedUpdate copies health to the slider, runs the death sequence once health is at or below
 * zero, plays the hit flash, and, while the player is within 7 units on both axes, counts down a
 * cooldown and picks one of three attacks. OnTriggerEnter2D is where health is lowered and the hit
 * flag that FixedUpdate consumes is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class OwlEnemy : MonoBehaviour {
    public float health = 100;
    public Slider enemyHealthBar;
    public GameObject bullet;
    public GameObject Player;
    public GameObject deathParticle;
    public GameObject hitEffect;
    public GameObject points;
    public GameObject key;
    public bool advance;
    public AudioClip shootSound;
    /// <summary>
    /// Counts down only while the player is in range; 2 seconds between ordinary attacks, 0.3
    /// between shots of a burst.
    /// </summary>
    private float coolDown = 2;
    private Animator anim;
    private Vector2 pos;
    private Vector2 startPos;
    /// <summary>
    /// Filled in Start with the eight grid neighbours of the spawn point, clockwise from the right:
    /// (+1,0), (+1,-1), (0,-1), (-1,-1), (-1,0), (-1,+1), (0,+1), (+1,+1).
    /// </summary>
    private Vector2[] wayPoints = new Vector2[8];
    private int killPoints = 200;
    /// <summary>
    /// Shots left in the current burst; the first burst fires 10, later bursts 5 because the reset
    /// at the end of a burst sets 5.
    /// </summary>
    private int multiShots = 10;
    /// <summary>
    /// True while a burst is in progress, which makes each attack turn fire again regardless of the
    /// roll.
    /// </summary>
    private bool firingStart;

    //change to red on hit
    public bool hit;
    public Material hitMaterial;
    public Material defaultMaterial;
    private SpriteRenderer EnemySprite;
    /// <summary>
    /// Seconds left in the current hit flash; a hit that lands during a flash does not restart it.
    /// </summary>
    private float flashCounter = .2f;
    public float amplitude = 0.2f;
    public float blinkSpeed = 40f;
    private float x0, y0;
    public AudioClip deathBurst;
    public AudioClip deathVoice;
    // Use this for initialization
    void Start () {
        startPos = transform.position;
        enemyHealthBar.value = 100;
        pos = startPos;
        pos.x += 1;
        wayPoints[0] = pos;
        pos.y -= 1;
        wayPoints[1] = pos;
        pos.x -= 1;
        wayPoints[2] = pos;
        pos.x -= 1;
        wayPoints[3] = pos;
        pos.y += 1;
        wayPoints[4] = pos;
        pos.y += 1;
        wayPoints[5] = pos;
        pos.x += 1;
        wayPoints[6] = pos;
        pos.x += 1;
        wayPoints[7] = pos;
        anim = GetComponent<Animator>();
        EnemySprite = GetComponent<SpriteRenderer>();

        x0 = transform.localScale.x;
        y0 = transform.localScale.y;
    }
	
	void FixedUpdate () {
        // The slider is set to 100 in Start and tracks raw health, so with the default 100 it
        // empties at zero; 17 laser hits of 6 take 100 to -2.
        enemyHealthBar.value = health;
        if (health <= 0)
        {
            // Death effects, key drop and score run in this one step; Destroy waits for the end of
            // the frame, so the script is disabled to keep a later step from repeating them.
            Instantiate(deathParticle, transform.position, transform.rotation);
            Instantiate(key, transform.position, Quaternion.identity);
            GameObject killLog = Instantiate(points, transform.position, Quaternion.identity);
            killLog.GetComponent<killPoints>().points = killPoints;
            FindObjectOfType<setCameraView>().enemyAlive = false;
            Player.GetComponent<OruController>().killedEnemies++;
            Player.GetComponent<OruController>().killingPoints+= killPoints;
            if (SoundManager.instance.audioSound)
            {
                AudioSource.PlayClipAtPoint(deathBurst, GameManager.instance.mainCamPosition, 0.8f);
                AudioSource.PlayClipAtPoint(deathVoice, GameManager.instance.mainCamPosition, 1f);
                GameManager.instance.PlayApplauseSound();
            }
            enabled = false;
            Destroy(gameObject);
        }
        else
        {
            if (hit)
            {
                if (flashCounter > 0)
                {
                    flashCounter -= Time.deltaTime;
                    EnemySprite.material = hitMaterial;
                    // Sines of equal phase with opposite signs squash one axis while stretching
                    // the other, giving a wobble of up to amplitude around the original scale.
                    transform.localScale = new Vector2(x0 - amplitude * Mathf.Sin(blinkSpeed * Time.time), y0 + amplitude * Mathf.Sin(blinkSpeed * Time.time));
                }
                else
                {
                    hit = false;
                    flashCounter = .2f;
                    EnemySprite.material = defaultMaterial;
                    transform.localScale = new Vector2(x0, y0);
                }
            }
            // The range test is a box of 7 units on each axis, not a circle; outside it the
            // cooldown is frozen.
            if (Mathf.Abs(transform.position.x - Player.transform.position.x) < 7)
            {
                if (Mathf.Abs(transform.position.y - Player.transform.position.y) < 7)
                {
                    coolDown -= Time.deltaTime;
                    if (Player.GetComponent<OruController>().health > 0)
                    {
                        if (coolDown < 0)
                        {
                            anim.SetBool("attack", true);
                            coolDown = 2;
                            // Random.Range with integers excludes the upper bound, so the roll is
                            // 0, 1 or 2; a 2 with advance off and no burst running fires nothing
                            // this turn.
                            int attackRoll = Random.Range(0, 3);

                            // && binds tighter than ||, so this reads (attackRoll == 2 && advance) ||
                            // firingStart; once a burst starts it continues whatever the roll.
                            if (attackRoll == 2 && advance || firingStart)
                            {
                                if (multiShots > 0)
                                {
                                    multiShots--;
                                    // Owl minus player, flipped by the negative speed, aims at the
                                    // player: owl at (0,0), player at (3,4) gives dir (-0.6,-0.8)
                                    // and velocity (2.1,2.8).
                                    Vector2 dir = transform.position - Player.transform.position;
                                    dir.Normalize();
                                    GameObject enemyBullet = Instantiate(bullet, transform.position, Quaternion.identity);
                                    enemyBullet.GetComponent<PowerController>().boss = true;
                                    enemyBullet.GetComponent<PowerController>().shooterValue = 1;
                                    enemyBullet.GetComponent<Rigidbody2D>().velocity = dir * (-3.5f);
                                    Destroy(enemyBullet, 4);
                                    if (SoundManager.instance.audioSound)
                                        AudioSource.PlayClipAtPoint(shootSound, new Vector3(transform.position.x, transform.position.y, -10), 1f);
                                    firingStart = true;
                                    coolDown = .3f;
                                }
                                else
                                {
                                    // The turn that finds the burst spent fires nothing and leaves
                                    // the cooldown at 2.
                                    firingStart = false;
                                    multiShots = 5;
                                }
                            }
                            else if (attackRoll == 0)
                            {
                                if (SoundManager.instance.audioSound)
                                    AudioSource.PlayClipAtPoint(shootSound, new Vector3(transform.position.x, transform.position.y, -10), 1f);
                                for (int i = 0; i < 8; i++)
                                {
                                    // startPos minus each way point points opposite that way
                                    // point; the set covers all eight directions either way.
                                    Vector2 wPoint = startPos - wayPoints[i];
                                    wPoint.Normalize();
                                    GameObject enemyBullet = Instantiate(bullet, transform.position, Quaternion.identity);
                                    enemyBullet.GetComponent<PowerController>().boss = true;
                                    enemyBullet.GetComponent<PowerController>().shooterValue = 1;
                                    // Diagonal directions are normalised too, e.g. (1,1) becomes
                                    // about (0.707,0.707), so all eight bullets move at 2.5 units
                                    // per second.
                                    enemyBullet.GetComponent<Rigidbody2D>().velocity = wPoint * (2.5f);
                                    Destroy(enemyBullet, 4);
                                }
                            }
                            else if (attackRoll == 1)
                            {
                                Vector2 dir = transform.position - Player.transform.position;
                                dir.Normalize();
                                GameObject enemyBullet = Instantiate(bullet, transform.position, Quaternion.identity);
                                enemyBullet.GetComponent<PowerController>().boss = true;
                                enemyBullet.GetComponent<PowerController>().shooterValue = 1;
                                enemyBullet.GetComponent<Rigidbody2D>().velocity = dir * (-3.5f);
                                Destroy(enemyBullet, 4);
                                if (SoundManager.instance.audioSound)
                                    AudioSource.PlayClipAtPoint(shootSound, new Vector3(transform.position.x, transform.position.y, -10), 1f);
                            }
                        }
                        else
                        {
                            // The attack flag is cleared on any in-range step without a shot, so
                            // it stays true for a single fixed step after each attack.
                            anim.SetBool("attack", false);
                        }
                    }
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.GetComponent<laser>())
        {
            health -= 6;
            GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
            Destroy(effect, 1);
            hit = true;
        }
        else if (other.gameObject.layer == 13)
        {
            // Only shooterValue 0 counts; the owl marks its own bullets with 1.
            if (other.gameObject.GetComponent<PowerController>().shooterValue == 0)
            {
                GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
                Destroy(effect, 1);
                hit = true;
                // powerSeq 1, 2 and 3 deal 3, 4.5 and 6 damage; any other value still flashes but
                // deals none.
                switch (other.gameObject.GetComponent<PowerController>().powerSeq)
                {
                    case 1:
                        health -= 3;
                        break;
                    case 2:
                        health -= 4.5f;
                        break;
                    case 3:
                        health -= 6;
                        break;
                    default:
                        break;
                }
            }
        }
        else if (other.gameObject.layer == 17)
        {
            hit = true;
            // Health is assigned, not reduced, so a layer-17 hit always leaves it at -7.5 and the
            // next FixedUpdate runs the death sequence.
            health = -7.5f;
            GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
            Destroy(effect, 1);
        }
        else if (other.gameObject.layer == 18)
        {
            hit = true;
            health -= 7.5f;
            GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
            Destroy(effect, 1);
        }
    }
}
