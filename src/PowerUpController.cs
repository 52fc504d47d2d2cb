/*
 * Animates a pickup that bobs 0.3 units on a sine wave and pulses its scale for 0.3 s out of
 * roughly every 1.1 s. Touching the Player-tagged object sets SuperPower to 100 and powerSeq to
 * this pickup's mode. For modes other than 4 it also starts the powerup animation, snaps the
 * player onto the pickup and shows the active child; mode 4 pauses the background music instead. A
 * first-time unlock shows a notice before SaveAndLoad records it, and the pickup then destroys
 * itself.
 */
using UnityEngine;

public class PowerUpController : MonoBehaviour {
	 
	public AudioClip coinCollect;
	private float y0;
	public int PowerSeq;
	private float amplitude = 0.3f;
    private float speed =2f;
	private float startScaleX,startScaleY;
	private bool blink;
	private float delay=0.8f,blinkDelay=0.3f;
	public float amplitude1=0.2f;
	public float blinkSpeed=34f;
	public GameObject aura;
	// Use this for initialization
	void Start () {

		y0 = transform.position.y;
		startScaleX = transform.localScale.x;
		startScaleY = transform.localScale.y;
		
	}
	
	void FixedUpdate () {
	  transform.position = new Vector2(transform.position.x, y0+amplitude*Mathf.Sin(speed*Time.time));
	if(blinkDelay>0)
	{
		transform.localScale = new Vector2(startScaleX-amplitude1*Mathf.Sin(blinkSpeed*Time.time),startScaleY+amplitude1*Mathf.Sin(blinkSpeed*Time.time));
		blinkDelay-=Time.deltaTime;
	}else
	{   transform.localScale = new Vector2(startScaleX,startScaleY);
		if(delay>0){
			delay-=Time.deltaTime;
		}else
		{
			blinkDelay=0.3f;
			delay=0.8f;
		}
		
	}
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag=="Player")
		{
		
    
		other.gameObject.GetComponent<OruController>().SuperPower=100;

		if(PowerSeq !=4){
		other.gameObject.GetComponent<Animator>().SetTrigger("powerup");
		other.gameObject.transform.position= transform.position;
		other.gameObject.transform.Find("active").gameObject.SetActive(true);
		}
		else
		{
			SoundManager.instance.unPauseBool = false;
			SoundManager.instance.PauseBackgroundMusic();

		}
		if(SoundManager.instance.audioSound)
		{
		AudioSource.PlayClipAtPoint(coinCollect, new Vector3(transform.position.x, transform.position.y, -10),1f);

		}
		
		
		other.gameObject.GetComponent<OruController>().powerSeq = PowerSeq;
		 
	
		// Checked before UnlockPower, so the notice appears only the first time.
		if(!SaveAndLoad.IsPowerUnlocked(PowerSeq)){
		
		other.gameObject.GetComponent<OruController>().mainCam.GetComponent<PauseScript>().showNotify("New Power Unlocked");
		
		}
		
			SaveAndLoad.UnlockPower(PowerSeq);
		

		Destroy(gameObject);

		}

	}
}
