/*
 * Runs a boss that sways on a sine path around its spawn point, spawns bug objects at a player who
 * comes near, and takes damage from triggers chosen by component or layer. OnTriggerEnter2D lowers
 * health and sets hit. FixedUpdate reads both: it plays a flash-and-squash effect while hit is
 * set, and otherwise faces the player and counts coolDown down to the next spawn. Once health is
 * no longer above zero, a single FixedUpdate step adds score, spawns the points label, particles
 * and key, clears enemyAlive on setCameraView and destroys the boss.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Boss1 : MonoBehaviour {

	public GameObject bug, deathParticle, hitEffect, key;
	public bool hit;
	public Material hitMaterial, defaultMaterial;
	private SpriteRenderer EnemySprite;
	private Rigidbody2D Rb;
	public Slider enemyHealthBar;
	public GameObject points;
	public AudioClip deathBurst, deathVoice;
	/// <summary>
	/// Start saves the spawn point in x0 and y0 so FixedUpdate can rebuild the position from
	/// Time.time each step. x swings 5.4 either side of x0 with a period of about 4.2 seconds
	/// (2π/1.5), and y swings by 0.1.
	/// </summary>
	private float y0, x0,startScaleX, startScaleY, amplitude = 0.1f,range = 5.4f, speed = 5f, movSpeed = 1.5f;
	private OruController player;


	public float coolDown = 4f, force = 12f, health = 100f;
	/// <summary>
	/// The first flash lasts 0.2 seconds; when it ends the counter is reset to 0.1, so later
	/// flashes are shorter.
	/// </summary>
	private float flashCounter = 0.2f;
	private int killPoints = 200;
	public float amplitude1 = 0.2f;
	public float blinkSpeed = 40f;


	// Use this for initialization
	void Start () {
		y0 = transform.position.y;
		x0 = transform.position.x;

		player = FindObjectOfType<OruController>();

		EnemySprite = GetComponent<SpriteRenderer>();
		Rb = GetComponent<Rigidbody2D>();
		enemyHealthBar.value = 100;

		startScaleX = transform.localScale.x;
		startScaleY = transform.localScale.y;
	}
	
	void FixedUpdate () {
		enemyHealthBar.value = health;
		if(health > 0) {

			transform.position = new Vector2(x0 + range * Mathf.Sin(movSpeed * Time.time), y0 + amplitude * Mathf.Sin(speed * Time.time));

			coolDown -= Time.deltaTime;
			if(hit) {
				enemyHealthBar.enabled = false;
				if(flashCounter > 0) {

					flashCounter -= Time.deltaTime;
					EnemySprite.material = hitMaterial;

					// Width and height move in opposite directions by amplitude1, giving a
					// squash-and-stretch wobble around the start scale.
					transform.localScale = new Vector2(startScaleX - amplitude1 * Mathf.Sin(blinkSpeed * Time.time), startScaleY + amplitude1 * Mathf.Sin(blinkSpeed * Time.time));
				}
				else {
					hit = false;
					flashCounter = 0.1f;
					EnemySprite.material = defaultMaterial;

					transform.localScale = new Vector2(startScaleX, startScaleY);
				}

			}else {
				if(Mathf.Abs(transform.position.x - player.transform.position.x) < 7) {

					if(Mathf.Abs(transform.position.y - player.transform.position.y) < 7) {
						if(transform.position.x - player.transform.position.x < 0) {
							// Facing is set with a fixed scale of ±1, not the scale saved in
							// Start.
							transform.localScale = new Vector3(-1, 1, 1);
						}
						else if(transform.position.x - player.transform.position.x > 0) {
							transform.localScale = new Vector3(1, 1, 1);
						}

						// A spawn needs the cooldown to have run out and the player to be within 2
						// units horizontally as well as inside the 7-unit box. Until then coolDown
						// keeps falling below zero.
						if(coolDown < 0) {
							if(Mathf.Abs(transform.position.x - player.transform.position.x) < 2) {
								coolDown = 4;
								// Each spawned bug is added to this level's enemy total at slot
								// build index minus 2, so build index 5 counts into slot 3.
								GameManager.instance.TotalEnemies[SceneManager.GetActiveScene().buildIndex - 2]++;
								GameObject newBug = Instantiate(bug, (Vector2)transform.position, Quaternion.identity);
								// The impulse always points toward +x, whichever way the boss
								// faces.
								newBug.GetComponent<Rigidbody2D>().AddForce(Vector2.right * force, ForceMode2D.Impulse);
							}
						}

					}
				}
			}

		}
		else {
			// Destroy waits for the end of the frame, so the script is disabled here to keep score,
			// key and sounds to this one step.
			player.killedEnemies++;
			player.killingPoints += killPoints;
			GameObject killLog = Instantiate(points, transform.position, Quaternion.identity);
			killLog.GetComponent<killPoints>().points = killPoints;
			enemyHealthBar.enabled = false;
			Instantiate(deathParticle, transform.position,transform.rotation);
			Instantiate(key, transform.position, transform.rotation);
			FindObjectOfType<setCameraView>().enemyAlive = false;

			if(SoundManager.instance.audioSound) {
				AudioSource.PlayClipAtPoint(deathBurst, GameManager.instance.mainCamPosition, 0.8f);
				AudioSource.PlayClipAtPoint(deathVoice, GameManager.instance.mainCamPosition,1f);
				GameManager.instance.PlayApplauseSound();
			}
			enabled = false;
			Destroy(gameObject);
		}
	}

	private void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.GetComponent<laser>()) {
			hit = true;
			// A laser hit costs 6 of the 100 health, so laser hits alone kill on the 17th: 16 hits
			// leave 4 and the next leaves -2.
			health -= 6;
			GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
			Destroy(effect, 1f);
		}

		else if(other.gameObject.layer == 13 && other.GetComponent<PowerController>().shooterValue == 0) {
			GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
			Destroy(effect, 1f);
			// powerSeq 1, 2 and 3 cost 3, 4.5 and 6; any other value shows the effect and sets hit
			// with no damage.
			switch (other.gameObject.GetComponent<PowerController>().powerSeq) {
				case 1: health -= 3; break;
				case 2: health -= 4.5f; break;
				case 3: health -= 6; break;

				default: break;
			
			}
			hit = true;
		}
		else if(other.gameObject.layer == 17) {
			hit = true;
			// Health is assigned here, not reduced, so this layer kills on the next FixedUpdate
			// whatever health remains.
			health = -6;
			GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
			Destroy(effect, 1f);
		}
		else if(other.gameObject.layer == 18) {
			hit = true;
			GameObject effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
			Destroy(effect, 1f);
			health -= 7.5f;
		}
		
	}
		



}
