/*
 * Runs a flying boss that hovers and fights while the player's x lies inside a fixed range. In
 * that range it alternates a chase-and-laser phase with an aimed-bullet phase. FixedUpdate reads
 * health each step to pick one of three branches: a scripted escape when first is set and health
 * falls below 70, a delayed explosive death when health reaches zero, or normal combat.
 * OnTriggerEnter2D only lowers health or sets the hit flag, and every reaction to that happens on
 * a later FixedUpdate. The escape and death paths call into the door, camera, player and
 * setCameraView references, so those must be assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class KingGod : MonoBehaviour
{
    public GameObject player;

    public GameObject bullet;
    public GameObject blast;
    public GameObject points;
    public GameObject deathParticles;
    public GameObject hitEffect;
    public GameObject CelebrationParticles;
    public GameObject door;
    public GameObject camera;

    /// <summary>
    /// Score granted once on death, both to the spawned points popup and to the player's
    /// killingPoints total.
    /// </summary>
    private int killPoints = 500;

    /// <summary>
    /// Shared by two timers: the spacing of blasts during the death sequence and the 0.5 s gap
    /// between aimed shots in combat.
    /// </summary>
    private float cooldown = 0.1f;
    /// <summary>
    /// Counts down a 4-second shooting cycle. Shots only leave while it sits between 3.0 and 1.5,
    /// and a laugh plays when it wraps.
    /// </summary>
    private float delay = 4.0f;
    private float deathDelay = 3.0f;
    private float health = 100.0f;
    private Vector3 shootPos;
    private Animator anim;

    public Slider enemyHealthBar;

    //flash
    private float flashCounter = 0.1f;
    public bool hit;
    public Material hitMaterial;
    public Material defaultMaterial;
    private SpriteRenderer EnemySprite;

    private bool stop;

    //fly 
    private float y0;

    //attack
    private bool laserAttack = true;
    private float laserTimer = 2.7f;
    private float bulletTimer = 8f;
    /// <summary>
    /// Player x range, exclusive at both ends, in which the boss fights; outside it the boss stops
    /// and cancels any laser. Start replaces it when first is set.
    /// </summary>
    private float start = 273.5f, finish = 293f;
    /// <summary>
    /// Marks the escape version of the fight: it uses another range, and dropping below 70 health
    /// makes the boss rise away instead of dying. Because that test runs before the health &lt;= 0
    /// test, this version never reaches the death branch.
    /// </summary>
    public bool first;
    private Rigidbody2D Rb;
    private bool attackStart;

    private AudioSource audioSource;

    public AudioClip enemyLaughSound;
    public AudioClip BlastSound;
    public AudioClip CelebrationSound;

    public GameObject setCameraView;


    // Start is called before the first frame update
    void Start()
    {
       
        // Play then Pause leaves the source paused, so FixedUpdate can start and stop the attack
        // sound with UnPause and Pause alone.
        audioSource = GetComponent<AudioSource>();
        audioSource.Play();
        audioSource.Pause();

        // Hover baseline: the bobbing in combat oscillates around this y, so the starting height
        // sets the flight level.
        y0 = transform.position.y;
        anim = GetComponent<Animator>();
        EnemySprite = GetComponent<SpriteRenderer>();
        Rb = GetComponent<Rigidbody2D>();

        if (first)
        {
            start = 163f;
            finish = 185f;
        }
    }

    void FixedUpdate()
    {

        // The attack sound plays only while the base layer's current state is FinalBossAttack and
        // sound is enabled. It is paused on every other step, so it stops as soon as the attack
        // animation ends.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("FinalBossAttack") && SoundManager.instance.audioSound)
        {
            audioSource.UnPause();
        }
        else
        {
            audioSource.Pause();
        }


        //health bar
        enemyHealthBar.value = health;

        //flash
        if (hit)
        {
            // Hit flash: the hit material is held for about 0.1 s of FixedUpdate time, then the
            // default material returns and the counter rearms for the next hit.
            if (flashCounter > 0)
            {
                flashCounter -= Time.deltaTime;
                EnemySprite.material = hitMaterial;
            }
            else
            {
                hit = false;
                flashCounter = 0.1f;
                EnemySprite.material = defaultMaterial;
            }
        }

        // Escape branch: it runs again on every step once entered. The boss keeps climbing 0.1
        // units per physics step, and the door trigger and notification are re-sent until the
        // object is destroyed.
        if (health < 70f && first)
        {

            transform.position = new Vector2(transform.position.x, transform.position.y + 0.1f);
            Animator doorAnim = door.GetComponent<Animator>();

            doorAnim.SetTrigger("open");
            door.GetComponent<BoxCollider2D>().enabled = false;


            anim.SetBool("attack", false);
            transform.GetChild(0).gameObject.SetActive(false);
            attackStart = false;

            camera.GetComponent<PauseScript>().showNotify("It's not over!");

            // The stop flag makes the 3-second Destroy and the enemyAlive reset happen once, even
            // though the branch runs every step.
            if (!stop)
            {
                Destroy(gameObject, 3f);
                stop = true;
                setCameraView.GetComponent<setCameraView>().enemyAlive = false;
            }
        }
        else if (health <= 0.0f)
        {
            // Death branch: the attack is cancelled and the body frozen while blasts go off, until
            // deathDelay (3 s) runs out.
            anim.SetBool("attack", false);
            transform.GetChild(0).gameObject.SetActive(false);
            attackStart = false;
            Rb.velocity = Vector2.zero;

            cooldown -= Time.deltaTime;


            //after few secs 
            deathDelay -= Time.deltaTime;

            // Each blast lands at a random offset of up to 1 unit on each axis from the boss.
            Vector3 pos = new Vector3(transform.position.x + Random.Range(-1f, 1f), transform.position.y + Random.Range(-1f, 1f), 0);

            // With cooldown reset to 0.14, about seven blasts a second go off over the 3-second
            // delay. Each blast's sound has a one-in-two chance, since Random.Range(0, 2) returns
            // 0 or 1.
            if (cooldown < 0.0f)
            {
                //blast 
                GameObject blastEffect = Instantiate(blast, pos, Quaternion.identity);

                if (SoundManager.instance.audioSound)
                {
                    if (Random.Range(0, 2) == 0)
                    {
                        AudioSource.PlayClipAtPoint(BlastSound, GameManager.instance.mainCamPosition, 1f);
                    }
                }

                cooldown = 0.14f;
                Destroy(blastEffect, 0.5f);
            }

            // Final step of death: reward, door, optional celebration, then disable and destroy so
            // none of this repeats.
            if (deathDelay < 0)
            {
                //points and effects

                GameObject killLog = Instantiate(points, transform.position, Quaternion.identity);
                killLog.GetComponent<killPoints>().points = killPoints;
                player.GetComponent<OruController>().killedEnemies++;
                player.GetComponent<OruController>().killingPoints += killPoints;

                Instantiate(deathParticles, transform.position, transform.rotation);

                //open door 
                Animator doorAnim = door.GetComponent<Animator>();

                doorAnim.SetTrigger("open");
                door.GetComponent<BoxCollider2D>().enabled = false;

                // Only a boss with celebration particles assigned plays the celebration sound and
                // shows the victory message.
                if (CelebrationParticles)
                {
                    CelebrationParticles.SetActive(true);
                    if (SoundManager.instance.audioSound)
                    {
                        AudioSource.PlayClipAtPoint(CelebrationSound, GameManager.instance.mainCamPosition, 1f);
                    }
                    camera.GetComponent<PauseScript>().showNotify("Congratulations! World is saved.");
                }

                setCameraView.GetComponent<setCameraView>().enemyAlive = false;
                enabled = false;
                Destroy(gameObject);

            }
        }
        else
        {
            //fly
            transform.position = new Vector2(transform.position.x, y0 + 0.1f * Mathf.Sin(5f * Time.time));
            if (player.transform.position.x > start && player.transform.position.x < finish)
                {

                    // Laser phase: horizontal velocity equals the x gap to the player, so the boss
                    // closes in fast when far and slows when near. For example, a player 3 units
                    // to the left gives -3 units per second.
                    if (laserAttack)
                    {
                        Rb.velocity = new Vector2(-(transform.position.x - player.transform.position.x), Rb.velocity.y);
                        // Within 1 unit the laser starts: the attack animation and the first child
                        // turn on. They stay on for the whole laserTimer even if the player moves
                        // away while still inside the range.
                        if (Mathf.Abs(transform.position.x - player.transform.position.x) < 1f)
                        {
                            anim.SetBool("attack", true);
                            transform.GetChild(0).gameObject.SetActive(true);
                            attackStart = true;
                        }

                        // While firing, the camera is told to shake and laserTimer counts down 2.7
                        // s. Then the laser shuts off, the boss stops, and control passes to the
                        // bullet phase.
                        if (attackStart)
                        {
                            camera.GetComponent<CameraFollow>().shake = true;
                            laserTimer -= Time.deltaTime;
                            if (laserTimer < 0f)
                            {
                                laserTimer = 2.7f;

                                anim.SetBool("attack", false);
                                transform.GetChild(0).gameObject.SetActive(false);
                                attackStart = false;
                                laserAttack = false;
                                Rb.velocity = Vector2.zero;
                            }
                        }
                    }
                    else
                    {
                        // Bullet phase: it lasts 8 s of bulletTimer, then returns to the laser
                        // phase with the timer rearmed.
                        bulletTimer -= Time.deltaTime;
                        if (bulletTimer < 0f)
                        {
                            laserAttack = true;
                            bulletTimer = 8f;
                        }


                        delay -= Time.deltaTime;
                        cooldown -= Time.deltaTime;

                        // Shots fire only while delay is between 3.0 and 1.5 and cooldown has
                        // expired. With the 0.5 s cooldown, that gives about three shots in each
                        // 4-second cycle.
                        if (delay < 3.0f && cooldown < 0.0f && delay > 1.5f)
                        {

                            shootPos = transform.position;
                            shootPos.y += 1f;
                            cooldown = 0.5f;

                            //shoot

                            Vector2 myVector = shootPos - player.transform.position;

                            myVector.Normalize();

                            GameObject shot = Instantiate(bullet, shootPos, Quaternion.identity);
                            // shooterValue 1 marks the shot as an enemy's; the trigger handler
                            // here only takes power damage when shooterValue is 0.
                            shot.GetComponent<PowerController>().shooterValue = 1;
                            shot.GetComponent<Rigidbody2D>().velocity = myVector * (-5.0f);

                            // A shot moving right is turned 180 degrees about y so it faces its
                            // direction of travel.
                            if (shot.GetComponent<Rigidbody2D>().velocity.x > 0f)
                            {
                                Vector3 dir = shot.transform.eulerAngles;
                                dir.y = 180f;
                                shot.transform.eulerAngles = dir;
                            }

                            Destroy(shot, 6f);
                        }
                        // When the cycle ends the laugh plays and delay rearms to 4, so the
                        // no-fire windows above 3.0 and below 1.5 repeat in every cycle.
                        if (delay < 0.0f)
                        {
                            if (SoundManager.instance.audioSound)
                            {
                                AudioSource.PlayClipAtPoint(enemyLaughSound, GameManager.instance.mainCamPosition, 1f);
                            }
                            delay = 4.0f;
                        }

                    }

                }
                else
                {
                    // Outside the range the boss halts and any laser in progress is cancelled.
                    // laserTimer and the phase flag keep their values, so the fight resumes where
                    // it stopped.
                    Rb.velocity = Vector2.zero;
                    anim.SetBool("attack", false);
                    transform.GetChild(0).gameObject.SetActive(false);
                    attackStart = false;

                }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // A laser object is checked first, so it costs 4 health whatever its layer. For example,
        // eight laser hits take 100 down to 68, which crosses the escape threshold of 70.
        if (other.gameObject.GetComponent<laser>())
        {
            health -= 4.0f;

            GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
            Destroy(effect, 1f);
        }
        else if ((other.gameObject.layer == 13) && (other.GetComponent<PowerController>().shooterValue == 0)) //powers
        {

            GameObject effect = Instantiate(hitEffect, other.gameObject.transform.position, Quaternion.identity);
            Destroy(effect, 1f);

            // Player powers (shooterValue 0) deal 1.5, 2.5 or 4 by powerSeq; any other powerSeq
            // only spawns the hit effect.
            switch (other.gameObject.GetComponent<PowerController>().powerSeq)
            {
                case 1:health -= 1.5f;  
                    break;
                case 2: health -= 2.5f;
                    break;
                case 3: health -= 4;
                    break;
                default: break;
            }
        }
        else if (other.gameObject.layer == 17)  // bullet
        {
            hit = true;
            // Assigning -3 ends the fight in one hit: the next FixedUpdate takes the escape branch
            // when first is set and the death branch otherwise.
            health = -3f;

            GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
            Destroy(effect, 1f);

        }
        else if (other.gameObject.layer == 18)  // arrow
        {

            GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
            Destroy(effect, 1f);

            // Arrows cost 6 health and, like lasers and powers here, do not set hit, so only
            // bullets trigger the flash.
            health -= 6f;
        }
    }
}
