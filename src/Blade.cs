/*
 * A hazard that, when the living player enters its trigger, takes 10 health, knocks the player up
 * and to the left, spawns one-second blood particles and flashes the blade's material for 0.1
 * seconds.
 */
using UnityEngine;

public class Blade : MonoBehaviour {
    public GameObject bloodParticles;
    public AudioClip chopSpund;
    public Material hitMaterial, defaultMaterial;

    private SpriteRenderer bladeSprite;
    private bool hit;
    private float delay = 0.1f;

    // Use this for initialization
    void Start () {
		bladeSprite = GetComponent<SpriteRenderer> ();
    }

    void FixedUpdate () {
		if (hit) {
			delay -= Time.deltaTime;
			bladeSprite.material = hitMaterial;
			// The hit material stays for 0.1 seconds of fixed steps, and the default material
			// returns on the step after.
			if (delay < 0) {
				hit = false;
				delay = 0.1f;
			}
		}else{
            bladeSprite.material = defaultMaterial;
        }
    }
    void OnTriggerEnter2D (Collider2D other){
        if (other.gameObject.tag == "Player" && other.gameObject.GetComponent<OruController>().health > 0) {
            hit = true;
            GameObject blood = Instantiate(bloodParticles, other.gameObject.transform.position, other.gameObject.transform.rotation);
            Destroy(blood, 1f);
            // The knockback is always up and to the left at 12 units per second on each axis,
            // whichever side the player touches.
            other.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-12f, 12f);
            other.gameObject.GetComponent<OruController>().flashActive = true;
            other.gameObject.GetComponent<OruController>().health -= 10f;
            if (SoundManager.instance.audioSound) {
            	AudioSource.PlayClipAtPoint(chopSpund, GameManager.instance.mainCamPosition, 1f);
            }
	    }
	}
}
