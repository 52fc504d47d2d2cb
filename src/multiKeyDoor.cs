/*
 * Opens a door once keysCount exactly equals keys: on that fixed step it fires the open animation,
 * disables its box collider so the way is clear, and plays a sound if audio is on; the open flag
 * keeps this from repeating.
 */
using UnityEngine;

public class multiKeyDoor : MonoBehaviour {
    public int keys = 3;
    public int keysCount;
    public AudioClip doorOpenSound;
    private Animator anim;
    private bool open;

    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
    }
	
	void FixedUpdate () {
	    if(keysCount == keys && !open)
        {
            open = true;
            anim.SetTrigger("open");
            GetComponent<BoxCollider2D>().enabled = false;
            if (SoundManager.instance.audioSound)
                AudioSource.PlayClipAtPoint(doorOpenSound, GameManager.instance.mainCamPosition);
        }
	}
}
