/*
 * Runs a ranged enemy that turns toward the player when close, fires a short-lived shot every 5
 * seconds, and may raise a shield for 0.7 seconds after being hit. Trigger contacts lower health
 * and start a brief hit flash. FixedUpdate reads that health each step, and once it reaches zero
 * or below it pays out points and kill counts to the player's OruController, opens the door if one
 * is assigned, plays effects and removes the enemy. ShieldOn is reached only through a delayed
 * Invoke from the trigger handler.
 */
using UnityEngine;

public class DiamondEnemy : MonoBehaviour {

	public int killPoints = 150;
	/// <summary>
	/// Seconds until the next shot; reset to 5 after each shot.
	/// </summary>
	private float coolDown = 5;
	/// <summary>
	/// With 100 health, four laser hits at 25 each bring it to zero, and the enemy dies on the next
	/// physics step.
	/// </summary>
	private float health = 100;
	public bool hit;
	public Material hitMaterial;
	public Material defaultMaterial;
	private SpriteRenderer EnemySprite;
	public GameObject Player;
	public GameObject shield;
	public GameObject points;
	private Animator anim;
	public GameObject deathParticle;
	public GameObject hitEffect;
	public AudioClip shockSound;
	public AudioClip death;
	public AudioClip deathVoice;
	/// <summary>
	/// Length in seconds of the hit flash and squash; restored to 0.1 when the flash ends.
	/// </summary>
	private float flashCounter = 0.1f;
	/// <summary>
	/// Seconds the shield stays visible once raised; reset to 0.7 when it drops.
	/// </summary>
	private float shieldTimer = 0.7f;
	public GameObject power;
	private Vector3 shootRot;
	private Vector2 shootPos;
	private bool shieldOn;
	public GameObject door;
	public bool multiKey;
	public float amplitude = 0.2f;
	public float blinkSpeed = 40;
	float x0;
	float y0;

	// Use this for initialization
	void Start () {
		EnemySprite = GetComponent<SpriteRenderer>();
		anim = GetComponent<Animator>();
		shield.gameObject.SetActive(false);
		// The base scale is kept so the squash effect can be undone exactly.
		x0 = this.transform.localScale.x;
		y0 = this.transform.localScale.y;
	}
	
	void FixedUpdate () {
		if (this.health > 0){
			// The cooldown keeps running while the player is out of range, so a shot can fire on
			// the first step the player comes close.
			coolDown -= Time.deltaTime;
			if (hit){
				if (flashCounter > 0) {
					flashCounter -= Time.deltaTime;
					EnemySprite.material = hitMaterial;
					// Sine offsets of opposite sign squash one axis while stretching the other;
					// with blinkSpeed 40 a full cycle takes about 0.157 s, longer than the 0.1 s
					// flash.
					this.transform.localScale = new Vector2(x0 - amplitude * Mathf.Sin(blinkSpeed * Time.time), y0 + amplitude * Mathf.Sin(blinkSpeed * Time.time)); }
				else {
					hit = false;
					flashCounter = 0.1f;
					EnemySprite.material = defaultMaterial;
					this.transform.localScale = new Vector2 (x0, y0);
				}
			}
			// The player must be within 5 units horizontally and 1.2 units vertically, and alive,
			// before the enemy turns or shoots.
			if (Mathf.Abs (this.transform.position.x - Player.transform.position.x) < 5) {
				if (Mathf.Abs (this.transform.position.y - Player.transform.position.y) < 1.2f) {
					if (Player.GetComponent<OruController>().health > 0){
						Vector3 rot = this.transform.eulerAngles;			
						// A player to the right gives y rotation 0, and a player to the left gives
						// 180.
						if (this.transform.position.x - Player.transform.position.x < 0) {
							rot.y = 0;
						} 
						else {
							rot.y = 180;
						}
						this.transform.eulerAngles = rot;
						// While the shield is up no shot can fire, because the shot branch is the
						// else of this check.
						if (shieldOn) {
							shield.gameObject.SetActive (true);
							shieldTimer -= Time.deltaTime;
							if (shieldTimer < 0) {
								shieldTimer = 0.7f;
								shieldOn = false;			
								shield.gameObject.SetActive (false);
							}
						} else if (coolDown < 0) {
							coolDown = 5;
							shootPos = new Vector2 (this.transform.position.x, this.transform.position.y);
							// The muzzle offset depends on facing: an enemy at (10, 3) facing
							// right fires from (12.77, 2.6).
							if (rot.y == 0) {
								shootPos.x += 2.77f;
							} else {
								shootPos.x -= 2.6f;
							}
							shootPos.y -= 0.4f;
							GameObject shot = Instantiate (power, shootPos, Quaternion.identity);
							shootRot = rot;
							shot.transform.eulerAngles = shootRot;
							if (SoundManager.instance.audioSound) {
								AudioSource.PlayClipAtPoint (shockSound, GameManager.instance.mainCamPosition, 1.0f);
							}
							Destroy (shot, 0.4f);
						}
					}
				} else {
					anim.SetTrigger ("normal");
				}
			} else {
				anim.SetTrigger ("normal");
			}
		} else {
			// Death branch, taken on the first step with health at zero or below.
			GameObject killPointsOnGround = Instantiate (points, this.transform.position, Quaternion.identity);
			killPointsOnGround.GetComponent<killPoints> ().points = this.killPoints; 
			Player.GetComponent<OruController>().killedEnemies ++;
            Player.GetComponent<OruController>().killingPoints += this.killPoints;
			if (door) {
				Animator doorAnim = door.GetComponent<Animator>();
				doorAnim.SetTrigger("open");
				door.GetComponent<BoxCollider2D>().enabled = false;
			}

			if (SoundManager.instance.audioSound) {
				AudioSource.PlayClipAtPoint(death, GameManager.instance.mainCamPosition, 0.6f);
				AudioSource.PlayClipAtPoint(deathVoice, GameManager.instance.mainCamPosition, 1.0f); }
			Instantiate (deathParticle, this.transform.position, this.transform.rotation);
			// Random.Range with int bounds yields 0, 1 or 2, so applause plays two times in three.
			if (Random.Range(0,3) != 0){
				GameManager.instance.PlayApplauseSound();
			}
			// Disabling the script stops further FixedUpdate calls before the destroy takes effect
			// at the end of the frame, so points and counters are awarded once.
			enabled = false;
			Destroy (this.gameObject);
		}
	}

	void ShieldOn(){
		// Yields 0 or 1, so each invocation raises the shield half the time.
		int check = Random.Range (0, 2);
		if (check != 0) {
			shieldOn = true;
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.GetComponent<laser> ()) {
			// The shield chance is rolled 0.7 s after the hit, not at once.
			Invoke ("ShieldOn", 0.7f);
			hit = true;		
			health -= 25;
			GameObject effect = Instantiate (hitEffect, this.transform.position, Quaternion.identity);
			Destroy (effect, 1);
		} else if (other.gameObject.layer == 13) {
			hit = true;
			Invoke ("ShieldOn", 0.7f);
			if (other.gameObject.GetComponent<PowerController> () && other.gameObject.GetComponent<PowerController> ().shooterValue == 0) {
				GameObject effect = Instantiate (hitEffect, this.transform.position, Quaternion.identity);
				Destroy (effect, 1);
				if (other.gameObject.GetComponent<PowerController> ().powerSeq == 1) {
					health -= 6;
				} else if (other.gameObject.GetComponent<PowerController> ().powerSeq == 2) {
					health -= 8;
				} else if (other.gameObject.GetComponent<PowerController> ().powerSeq == 3) {
					health -= 10;
				} else if (other.gameObject.GetComponent<PowerController> ().powerSeq == 4) {
					health -= 15;
				} else {
					// Any powerSeq other than 1 to 4 sets health to -1, which kills on the next
					// step.
					health = -1;
				}
			}
		} else if (other.gameObject.layer == 17) {
			GameObject effect = Instantiate (hitEffect, this.transform.position, Quaternion.identity);
			Destroy (effect, 1);
			// Layer 17 kills outright, without the hit flash or the shield roll.
			health = -1;
		} else if (other.gameObject.layer == 18) {
            GameObject effect = Instantiate(hitEffect, this.transform.position, Quaternion.identity);
            Destroy(effect, 1);
            Invoke("ShieldOn", 0.7f);
			hit = true;
			// Four layer 18 hits leave 30 health, and six bring it below zero.
			health -= 17.5f;
		}
	}
}
