/*
 * Decides what a projectile does when its trigger meets another collider, branching on the other
 * object's layer number. On layers 8 and 14, non-boss shots stop, play the hit sound and
 * animation, and are removed after a delay that depends on powerSeq. On layer 10 only shots with
 * shooterValue 0 react, and on layer 12 only shots with shooterValue 1 react. The layer 12 case
 * also takes 20 health from the touched OruController and starts its flash unless it is in
 * powerSeq 4. Layer 16 stops and removes any shot.
 */
using UnityEngine;

public class PowerController : MonoBehaviour {
	public AudioClip hit;
	public float hitForce=10;
	private Rigidbody2D Rb;
	/// <summary>
	/// OruController sets this to 0 on the shots it fires.
	/// </summary>
	public int shooterValue;

	private Animator anim;
 	private Vector3 currRot;
   public int powerSeq;
	public bool boss;

	// Use this for initialization
	void Start () {
		Rb =GetComponent<Rigidbody2D>();
		anim = GetComponent<Animator>();
		currRot= transform.eulerAngles;
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.layer ==8||other.gameObject.layer ==14)
		{ 
			if(!boss){
		   if(Rb){
			   Rb.velocity=Vector2.zero;
		   }

				if(SoundManager.instance.audioSound)
				{
			AudioSource.PlayClipAtPoint(hit,new Vector3(transform.position.x,transform.position.y,-10),1f);
				}
		if(anim){  
			anim.SetTrigger("hit");
		}
		if(powerSeq==3)
			Destroy(gameObject,0.5f);
		else if(powerSeq == 10)
			Destroy(gameObject,0.25f);
		else
			Destroy(gameObject,0.1f);
			}
		}else if(other.gameObject.layer ==10&&shooterValue ==0)
		{
			if(SoundManager.instance.audioSound)
			{
		AudioSource.PlayClipAtPoint(hit,new Vector3(transform.position.x,transform.position.y,-10),1f);
			}

			if(Rb){
			   Rb.velocity=Vector2.zero;
		   }
		anim.SetTrigger("hit");
			if(powerSeq==3)
			Destroy(gameObject,0.5f);
			else
			Destroy(gameObject,0.1f);
		}
		else if(other.gameObject.layer ==12&&shooterValue ==1)
		{
			if(other.gameObject.GetComponent<OruController>().powerSeq !=4){
				other.gameObject.GetComponent<OruController>().health-=20;
				other.gameObject.GetComponent<OruController>().flashActive = true;
			}

			if(Rb){
			   Rb.velocity=Vector2.zero;
		   }
		if(anim){  
			anim.SetTrigger("hit");
		}
		if(powerSeq==10)
			Destroy(gameObject,0.25f);
		else
			Destroy(gameObject,0.1f);
				if(SoundManager.instance.audioSound)
			{
		AudioSource.PlayClipAtPoint(hit,new Vector3(transform.position.x,transform.position.y,-10),1f);
			}
		}
		else if(other.gameObject.layer ==16)
		{
			Rb.velocity = Vector2.zero;
			anim.SetTrigger("hit");
			Destroy(gameObject,0.1f);
		}


	}
	}
