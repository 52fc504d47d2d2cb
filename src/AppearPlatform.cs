/*
 * Fades an invisible black sprite in while the player stands in this object's trigger, and hides
 * it again at once when the player leaves.
 */
using UnityEngine;

public class AppearPlatform : MonoBehaviour {
    private SpriteRenderer ObjectSprite;
    private bool appear;
    private float alpha;

    // Use this for initialization
    void Start () {
        ObjectSprite = GetComponent<SpriteRenderer>();
        ObjectSprite.color = new Color(0, 0, 0, 0);
    }

    void FixedUpdate () {
        if (alpha < 1f && appear) {
            // At 0.03 per fixed step, alpha passes 1 after 34 steps (1.02), and the fade stops
            // there.
            alpha += 0.03f;
            ObjectSprite.color = new Color(0, 0, 0, alpha);
        }
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.tag == "Player" && !appear) {
            appear = true;
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        if (other.tag == "Player") {
            ObjectSprite.color = new Color(0, 0, 0, 0);
            appear = false;
            alpha = 0;
        }
    }

}
