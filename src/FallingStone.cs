/*
 * Stone that switches to a dynamic body when the player comes close below or level with it, and
 * bursts on its first contact with layer 8 or layer 12. Both bursts play a sound, shake the camera
 * and spawn crumble particles. The layer 12 case also damages the OruController it hits, and the
 * layer 8 case adds two dust puffs.
 */
using UnityEngine;

public class FallingStone : MonoBehaviour {
	public GameObject Player;
	public GameObject mainCam;
	public GameObject dust;
	public GameObject crumbleParticles;
	private AudioSource audioSource;
	public AudioClip stoneSound;
	Vector3 pos;
	bool burst;

	// Use this for initialization
	void Start () {
		pos = this.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (Mathf.Abs (Player.transform.position.x - pos.x) <= 1f) {
			// The player must be at most 4 units below and at most 1 unit above the spawn
			// position: a stone at y 10 falls for a player at y 7.
			if (pos.y - Player.transform.position.y <= 4) {
				if (pos.y - Player.transform.position.y >= -1) {
					this.GetComponent<Rigidbody2D> ().bodyType = RigidbodyType2D.Dynamic;					
				}
			}
		}
	}

	void OnTriggerEnter2D (Collider2D other){
		// burst keeps a second contact from repeating the effects.
		if (!burst) {
			if (other.gameObject.layer == 8) { 
				burst = true;
				if (SoundManager.instance.audioSound) {
					audioSource = this.gameObject.AddComponent<AudioSource>();
					audioSource.clip = stoneSound;
					audioSource.loop = false;
					audioSource.volume = 1.0f;
					audioSource.Play(); }
				mainCam.GetComponent<CameraFollow>().shake = true;
				Vector3 stonePos = this.transform.position;			
				GameObject newDust = Instantiate(dust, new Vector2(stonePos.x + 0.5f, stonePos.y - 0.5f), Quaternion.identity);
				GameObject newDust2 = Instantiate(dust, new Vector2(stonePos.x - 0.5f, stonePos.y - 0.5f), Quaternion.identity);
				GameObject particle = Instantiate(crumbleParticles, this.transform.position, Quaternion.identity);
				Destroy(particle, 2f);
				Vector3 rot = newDust2.transform.eulerAngles;
				rot.y = 180;	
				newDust2.transform.eulerAngles = rot;
				Destroy(newDust, 0.25f);
				Destroy(newDust2, 0.25f);
				// The stone is moved to the origin and destroyed 3 s later rather than at once, so
				// the AudioSource added to it can finish playing.
				this.transform.position = Vector3.zero;
				Destroy(this.gameObject, 3); }
			else if (other.gameObject.layer == 12){
				burst = true;
				if (SoundManager.instance.audioSound) {
					audioSource = this.gameObject.AddComponent<AudioSource>();
					audioSource.clip = stoneSound;
					audioSource.loop = false;
					audioSource.volume = 1.0f;
					audioSource.Play(); }
				mainCam.GetComponent<CameraFollow>().shake = true;
				other.gameObject.GetComponent<OruController>().flashActive = true;
				other.gameObject.GetComponent<OruController>().health -= 25;
				GameObject particle = Instantiate(crumbleParticles, this.transform.position, Quaternion.identity);
				Destroy(particle, 2f);
				this.transform.position = Vector3.zero;
				Destroy(this.gameObject, 3);
			}
		}
	}
}
