/*
 * Flashes this plant's sprite with the hit material for 0.1 seconds whenever a collider on layer
 * 13 or 18 enters its trigger; the plant takes no damage.
 */
using UnityEngine;

public class BitingPlant : MonoBehaviour {
    public bool hit;
    private SpriteRenderer EnemySprite;
    public Material hitMaterial, defaultMaterial;
    private float flashCounter = 0.1f;

    // Use this for initialization
    void Start () {
		EnemySprite = GetComponent<SpriteRenderer> ();
    }

    void Update () {
		if (hit) {
			if (flashCounter > 0) {
				flashCounter -= Time.deltaTime;
                EnemySprite.material = hitMaterial;
            }else{
                hit = false;
                flashCounter = 0.1f;
                EnemySprite.material = defaultMaterial;
            }
        }
    }

    void OnTriggerEnter2D (Collider2D other){
        // A second hit during a flash only sets the flag again, so the running timer is not
        // restarted.
        if (other.gameObject.layer == 13 || other.gameObject.layer == 18) {
            hit = true;
	    }
	}

}
