/*
 * Drives a flying enemy that probes its surroundings: each fixed step casts 1-unit lines forward
 * and up against wallCheckLayerMask and down against groundCheckLayerMask, and uses the results to
 * steer the chase. While alive it either plays a 0.2-second squash-and-flash after a hit, or
 * faces, chases, shoots at and dodges a player within 7 units on both axes. At zero health it
 * rewards the player, handles the door, drops loot and destroys itself. OnTriggerEnter2D only sets
 * hit and health for FixedUpdate to act on.
 */
using UnityEngine;

public class airMonster : MonoBehaviour {
    public float coolDown = 1f;
    /// <summary>
    /// groundCheckLayerMask is used only by the downward probe; wallCheckLayerMask by the forward
    /// and upward ones.
    /// </summary>
    public LayerMask groundCheckLayerMask;
    public LayerMask wallCheckLayerMask;
    public bool hit;

    private float Ystart;
    /// <summary>
    /// Sign of the dodge: the dodge velocity is (0, randDir·7).
    /// </summary>
    public int randDir = 1;
    /// <summary>
    /// While hit, x scale shrinks by amplitude·sin(blinkSpeed·time) as y grows by the same amount,
    /// so 0.2 at rate 40 swings each axis ±0.2 about every 0.16 seconds.
    /// </summary>
    public float amplitude = 0.2f;
    public float blinkSpeed = 40f;
    private SpriteRenderer EnemySprite;
    private float speed = 1f;
    private float delay = 0.18f;
    public GameObject deathParticle, hitEffect, Player, door;
    public GameObject[] foods;
    public GameObject coin;
    public AudioClip death, deathVoice, shootSound;
    public GameObject power;
    private Rigidbody2D Rb;
    public bool shooter, follow, dodge;
    public bool canDodge;
    private bool dodgingOn;
    public float health = 100f;
    private int killPoints = 80;
    public bool multiKey;
    private Vector3 currRot;
    private float startScaleX, startScaleY, HDiff, VDiff;
    private float flashCounter = 0.2f;
    private float verticalDiff;
    private float horizontalDiff;
    /// <summary>
    /// Negative because dir points from the player to the enemy, so dir·movSpeed heads toward the
    /// player; the chase alternates between -1.3 and slowSpeed.
    /// </summary>
    private float movSpeed = -1.3f;
    private float slowSpeed = -2f;
    private float slowSpeedTimeDelay;
    private bool toggleSpeed;
    private bool maintainDistance = true;
    public GameObject points;
    public Material hitMaterial, defaultMaterial;
    private Vector2 dir, lineCastPos;
    /// <summary>
    /// Probe results from this step: something within 1 unit ahead, above or below.
    /// </summary>
    private bool wall;
    private bool up;
    private bool down;

    // Use this for initialization
    void Start () {
		Ystart = transform.position.y;
		EnemySprite = GetComponent<SpriteRenderer> ();
        // An enabled movingPlatform switches off the speed alternation, which leaves movSpeed at
        // -1.3.
        if (gameObject.GetComponent<movingPlatform>() && gameObject.GetComponent<movingPlatform>().enabled) {
            maintainDistance = false;
        }
        slowSpeedTimeDelay = 2f;
        if (shooter) {
            killPoints = 120;
        }
        startScaleX = transform.localScale.x;
        startScaleY = transform.localScale.y;
        Rb = GetComponent<Rigidbody2D>();
        currRot = transform.eulerAngles;
    }

    void FixedUpdate() {
        if (Player) {
            if (health > 0) {
                lineCastPos = transform.position;
                // transform.right flips to -x when the y rotation is 180, so the forward probe
                // points the way the enemy faced after the previous step.
                wall = Physics2D.Linecast(lineCastPos, lineCastPos + toVector2(transform.right) * 1f, wallCheckLayerMask);
                Debug.DrawLine(lineCastPos, lineCastPos + toVector2(transform.right) * 1f, Color.black, 1);

                up = Physics2D.Linecast(lineCastPos, lineCastPos + toVector2(transform.up) * 1f, wallCheckLayerMask);
                Debug.DrawLine(lineCastPos, lineCastPos + toVector2(transform.up) * 1f, Color.black, 1);

                down = Physics2D.Linecast(lineCastPos, lineCastPos - toVector2(transform.up) * 1f, groundCheckLayerMask);
                Debug.DrawLine(lineCastPos, lineCastPos - toVector2(transform.up) * 1f, Color.black, 1);


				if (hit) {
					if (flashCounter > 0) {
						flashCounter -= Time.deltaTime;
                        EnemySprite.material = hitMaterial;
                        transform.localScale = new Vector2(startScaleX - amplitude * Mathf.Sin(blinkSpeed * Time.time), startScaleY + amplitude * Mathf.Sin(blinkSpeed * Time.time));
                    }else{
                        hit = false;
                        flashCounter = 0.2f;
                        EnemySprite.material = defaultMaterial;
                        transform.localScale = new Vector2(startScaleX, startScaleY);
                    }
                }
                else{
                    if (maintainDistance) {
                        slowSpeedTimeDelay -= Time.deltaTime;
                        if (slowSpeedTimeDelay < 0) {
                            toggleSpeed = !toggleSpeed;
                            slowSpeedTimeDelay = Random.Range(1f, 2f);
                        }
                        if (toggleSpeed) {
                            movSpeed = -1.3f;
                        }else{
                            movSpeed = slowSpeed;
                        }
                    }
                    HDiff = transform.position.x - Player.transform.position.x;
                    VDiff = Player.transform.position.y - transform.position.y;
                    if (HDiff > 0) {
                        currRot.y = 180;
                    }else{
                        currRot.y = 0;
                    }
                    transform.eulerAngles = currRot;

				    verticalDiff = Mathf.Abs(VDiff);
				    horizontalDiff = Mathf.Abs(HDiff);

					// Outside 7 units on either axis, or once the player's health is gone, the
					// enemy stops.
					if (horizontalDiff < 7f && verticalDiff < 7f && Player.GetComponent<OruController>().health > 0) {
                        dir = transform.position - Player.transform.position;
                        dir.Normalize();
                        if (shooter) {
                            coolDown -= Time.deltaTime;
                            // coolDown starts at the inspector value (1 by default), then resets
                            // to 2, so later shots come every 2 seconds.
                            if (coolDown < 0) {
                                coolDown = 2f;
                                GameObject shot = Instantiate(power, (Vector2)transform.position, Quaternion.identity);
                                shot.GetComponent<PowerController>().shooterValue = 1;
                                // The shot flies toward the player at 3.5 units per second;
                                // shooterValue 1 keeps the layer-13 damage branch from counting
                                // it.
                                shot.GetComponent<Rigidbody2D>().velocity = dir * -3.5f;
                                Destroy(shot, 2f);
                                if (SoundManager.instance.audioSound) {
                                    AudioSource.PlayClipAtPoint(shootSound, GameManager.instance.mainCamPosition, 1f);
                                }
                            }
                        }
						// Within 0.3 units on either axis the previous velocity is kept, not
						// overwritten.
						if (follow && horizontalDiff > 0.3f && verticalDiff > 0.3f) {
	                        Rb.velocity =  dir * movSpeed;
                            // If the enemy is blocked above with the player higher, or grounded
                            // below with the player lower, vertical motion is cut and horizontal
                            // doubled: dir (-0.8, 0.6) times -1.3 gives (1.04, -0.78), which
                            // becomes (2.08, 0).
                            if ((up && VDiff > 0) || (down && VDiff < 0)) {
                                Rb.velocity = new Vector2(Rb.velocity.x * 2f, 0);
                            }
                            // A wall ahead then zeroes horizontal motion and doubles vertical
                            // motion, so with both checks true the enemy stops.
                            if (wall) {
                                Rb.velocity = new Vector2(0, Rb.velocity.y * 2f);
                            }
	                    }
	                }else{
                        Rb.velocity = Vector2.zero;
                    }

					// The 0.18-second dodge overrides every velocity set above and afterwards
					// leaves follow true.
					if (canDodge && dodge) {
						follow = false;
						delay -= Time.deltaTime;
						if (delay < 0) {
							dodge = false;
							delay = 0.18f;
							follow = true;
						}
						Rb.velocity = new Vector2(0, randDir * 7f);
					}
				}
			}else{
                // Death work runs once: Destroy waits for the end of the frame, so the script is
                // disabled to keep a later step of the same frame from repeating it.
                if (multiKey) {
                    // A multi-key door only counts one more key; any other door is opened and its
                    // box collider disabled.
                    door.GetComponent<multiKeyDoor>().keysCount++;
                }else if (door) {
                    Animator doorAnim = door.GetComponent<Animator>();
                    doorAnim.SetTrigger("open");
                    door.GetComponent<BoxCollider2D>().enabled = false;
                }
                GameObject killLog = Instantiate(points, transform.position, Quaternion.identity);
                killLog.GetComponent<killPoints>().points = killPoints;
                Instantiate(deathParticle, transform.position, transform.rotation);
                if (SoundManager.instance.audioSound) {
                    AudioSource.PlayClipAtPoint(death, GameManager.instance.mainCamPosition, 0.8f);
                    AudioSource.PlayClipAtPoint(deathVoice, GameManager.instance.mainCamPosition, 1f);
                }

                // Half the time a player below 40 health gets one of the first five foods;
                // otherwise a coin drops.
                int randDrop = Random.Range(0, 2);
                if (Player.GetComponent<OruController>().health < 40f && randDrop == 0) {
                    int food = Random.Range(0, 5);
                    Instantiate (foods[food], transform.position, transform.rotation);
                }else{
                    Instantiate (coin, transform.position, transform.rotation);
                }
                
                Player.GetComponent<OruController> ().killedEnemies ++;
                Player.GetComponent<OruController> ().killingPoints += killPoints;
                // Applause plays only for shooters, two times in three.
                if (Random.Range(0, 3) != 0 && shooter) {
                    GameManager.instance.PlayApplauseSound();
                }
                enabled = false;
                Destroy(gameObject);
            }
        }
    }

    void OnTriggerEnter2D (Collider2D other){
        if (other.gameObject.layer == 13) {
        	// Laser: 52 damage, but non-shooters are set to -1 first and end at -53.
        	if (other.gameObject.GetComponent<laser>()) {
        		hit = true;
	            GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
	            Destroy(effect, 1f);
                if (!shooter) {
                    health = -1f;
                }
	            health -= 52f;
        	}else if (other.gameObject.GetComponent<PowerController>().shooterValue == 0) {
	            hit = true;
	            GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
	            Destroy(effect, 1f);
	            if (shooter) {
	            	// By powerSeq a shooter loses 15, 25 or 40, and any other value kills it; at
	            	// 100 health that takes 7, 4 or 3 hits.
	            	switch (other.gameObject.GetComponent<PowerController>().powerSeq) {
	            		case 1:
	            			health -= 15f;
	            			break;
	            		case 2:
	            			health -= 25f;
	            			break;
	            		case 3:
	            			health -= 40f;
	            			break;
	            		default:
	            			health = -1f;
	            			break;
	            	}
	            }else if (other.gameObject.GetComponent<PowerController>().powerSeq == 1 ) {
	            	health -= 40f;
	            }else{
	            	health = -1f;
	            }
	        }
	    }else if (other.gameObject.layer == 17){
            health = -1f;
            GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
            Destroy(effect, 1f);
	    }else if (other.gameObject.layer == 18){
            GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
            Destroy(effect, 1f);
            // Layer 18 costs a shooter 15 and kills anything else.
            if (shooter) {
                hit = true;
                health -= 15;
            }else{
                health = -1;
            }
	    }
	    
	}

    /// <summary>
    /// Drops z so Vector3 directions can be added to the 2D linecast start.
    /// </summary>
    public static Vector2 toVector2(Vector3 vec3) {
        return new Vector2(vec3.x, vec3.y);
    }
}
