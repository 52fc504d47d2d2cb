/*
 * Drives a flying enemy. Each fixed step with a player assigned takes one of three paths: a
 * 0.2-second squash-and-flash after a hit; facing, chasing, shooting at and dodging a player
 * within 7 units on both axes; or, once health is zero or below, a single death step that rewards
 * the player, handles a door, drops loot and destroys the object. OnTriggerEnter2D only sets hit
 * and health, and FixedUpdate reads them on its next step.
 */
using UnityEngine;

public class BatEnemy : MonoBehaviour {
    /// <summary>
    /// Sign of the vertical dodge: the dodge velocity is randDir times 7, so 1 moves up and -1
    /// moves down.
    /// </summary>
    public int randDir = 1;
    /// <summary>
    /// Size and rate of the squash shown while hit: scale x shrinks by
    /// amplitude·sin(blinkSpeed·time) as y grows by the same amount, so 0.2 swings each axis by up
    /// to 0.2.
    /// </summary>
    public float amplitude = 0.2f;
    public float blinkSpeed = 40f;

    public bool hit;
    private float Ystart;
    private SpriteRenderer EnemySprite;
    private float speed = 1f;
    private float delay = 0.18f;
    public GameObject deathParticle, hitEffect, Player;
    public GameObject[] foods;
    public GameObject coin;
    public AudioClip death, deathVoice;
    public bool shooter;
    public AudioClip shootSound;
    public GameObject power;
    private Rigidbody2D Rb;
    public bool follow, dodge;
    private bool dodgingOn;
    public bool canDodge;
    public float coolDown = 1f;
    public float health = 100f;
    private int killPoints = 80;
    public GameObject points;
    public Material hitMaterial, defaultMaterial;
    private Vector3 currRot;
    private float startScaleX, startScaleY;
    private float flashCounter = 0.2f;
    private float verticalDiff;
    private float horizontalDiff;
    private float HDiff;
    private float movSpeed = -1.3f;
    private float slowSpeed = -2f;
    private float slowSpeedTimeDelay;
    private bool toggleSpeed;
    /// <summary>
    /// When true, movSpeed alternates between -1.3 and slowSpeed at random 1–2 second intervals;
    /// Start clears it for objects with an enabled movingPlatform.
    /// </summary>
    private bool maintainDistance = true;
    public GameObject door;
    public bool multiKey;
    private Vector2 dir;

    // Use this for initialization
    void Start () {
		Ystart = transform.position.y;
		EnemySprite = GetComponent<SpriteRenderer> ();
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
                    if (HDiff > 0) {
                        currRot.y = 180;
                    }else{
                        currRot.y = 0;
                    }
                    transform.eulerAngles = currRot;

				    verticalDiff = Mathf.Abs(Player.transform.position.y - transform.position.y);
				    horizontalDiff = Mathf.Abs(HDiff);

					// Chasing and shooting happen only within 7 units on both axes and while the
					// player is alive; otherwise the enemy stops.
					if (horizontalDiff < 7f && verticalDiff < 7f && Player.GetComponent<OruController>().health > 0) {
                        dir = transform.position - Player.transform.position;
                        dir.Normalize();
                        if (shooter) {
                            coolDown -= Time.deltaTime;
                            if (coolDown < 0) {
                                coolDown = 2f;
                                GameObject shot = Instantiate(power, (Vector2)transform.position, Quaternion.identity);
                                shot.GetComponent<PowerController>().shooterValue = 1;
                                // dir times -3.5 sends the shot toward the player at 3.5 units per
                                // second; shooterValue 1 keeps the layer-13 damage branch of
                                // OnTriggerEnter2D from counting it.
                                shot.GetComponent<Rigidbody2D>().velocity = dir * -3.5f;
                                Destroy(shot, 2f);
                                if (SoundManager.instance.audioSound) {
                                    AudioSource.PlayClipAtPoint(shootSound, GameManager.instance.mainCamPosition, 1f);
                                }
                            }
                        }
						// When the enemy is within 0.3 units of the player on either axis,
						// velocity is left as it was rather than set.
						if (follow && horizontalDiff > 0.3f && verticalDiff > 0.3f) {
	                        Rb.velocity =  dir * movSpeed;
	                    }
	                }else{
                        Rb.velocity = Vector2.zero;
                    }

					// A dodge overrides the chase velocity for 0.18 seconds, then sets follow to
					// true whatever it was before.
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
                // Death: a multi-key door gets one more key counted, while a plain door is opened
                // and its box collider turned off.
                if (multiKey) {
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

                int randDrop = Random.Range(0, 2);
                // randDrop is 0 or 1, so a player under 40 health gets food half the time; index
                // 0–4 needs at least five entries in foods. Otherwise a coin drops.
                if (Player.GetComponent<OruController>().health < 40f && randDrop == 0) {
                    int food = Random.Range(0, 5);
                    Instantiate (foods[food], transform.position, transform.rotation);
                }else{
                    Instantiate (coin, transform.position, transform.rotation);
                }
                
                Player.GetComponent<OruController> ().killedEnemies ++;
                Player.GetComponent<OruController> ().killingPoints += killPoints;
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
        	// A laser takes 52 health; for a non-shooter health is first set to -1 and ends at
        	// -53. A shooter at 100 dies on the second laser hit (100, 48, -4).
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
	            	// Shooters lose 15, 25 or 40 for powerSeq 1, 2 or 3 and die on any other
	            	// value; three powerSeq 3 hits take 100 to -20.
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
            // Layer 18 takes 15 from a shooter, so seven such hits (100 to -5) kill it, and it
            // kills a non-shooter outright.
            if (shooter) {
                hit = true;
                health -= 15;
            }else{
                health = -1;
            }
	    }
	    
	    
	}
}
