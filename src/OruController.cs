/*
 * Drives the player character. StartMoving and PlayerJump only store input, and FixedUpdate uses
 * the stored hInput and jumpHeld each physics step to run ground and wall probes, jumps, movement,
 * enemy-contact damage, speed caps and death. Update keeps the health and power sliders, facing
 * (currRot and powerSeq's shot direction powerSpeed) and the powerSeq 4 run state in sync. While
 * the PlayerPowerup animation plays, Update freezes the body and sets
 * GameManager.instance.doingSetup, which FixedUpdate, PlayerJump and ShootPower all check.
 * PowerController and PowerUpController write health, flashActive, SuperPower and powerSeq
 * directly, and RevivePlayer brings the player back at checkpointPos after death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OruController : MonoBehaviour
 
 

 {
	public bool finalBoss;
	public bool resetEnvPosition;
	public bool revive;
	/// <summary>
	/// When true, Update spins the sprite 14 degrees per frame around z and raises the airborne cap
	/// maxSpeed from 4.3 to 8.
	/// </summary>
	public bool rotate;

	public GameObject ReviveCountText;
	/// <summary>
	/// Length in seconds of the red hit flash, which FixedUpdate splits into thirds.
	/// </summary>
	public float flashLength;
	private Rigidbody2D Rb;
	/// <summary>
	/// Collider offset captured in Start and restored by RevivePlayer after the death pose moves
	/// it.
	/// </summary>
	public Vector2 ColliderOffsetSize;
	
	/// <summary>
	/// Airborne horizontal cap; Update rewrites it every frame.
	/// </summary>
	private float maxSpeed=4.3f;
	/// <summary>
	/// Ground cap. FixedUpdate sets it to 4 while there is no input and to 5 once input is held
	/// past holdTime, so the inspector value lasts only until one of those happens.
	/// </summary>
	public float maxGSpeed=2f;
	public float slowSpeed=45f;
	public float speed=40;
	public float jumpForce=10;
	public Transform groundCheckTransform;
	public Transform groundCheckTransform2;
	public Transform groundCheckTransform3;

	public LayerMask groundCheckLayerMask;
	public LayerMask wallCheckLayerMask;
	public LayerMask enemyCheckLayerMask;
 
	public bool canMoveInAir=true;

	public GameObject power,power1,power2,power3,power4,power5;
	public GameObject powerSpark,powerSpark1,powerSpark2,powerSpark3,dust;
	private GameObject dustParticle;
	/// <summary>
	/// Current power mode, set by PowerUpController. Mode 1 is the free basic shot and hides the
	/// power bar. Mode 4 is a run mode that drains SuperPower, blocks shooting and ignores contact
	/// and projectile damage.
	/// </summary>
	public int powerSeq;
	public GameObject mainCam;

	public GameObject PowerRun;

	public int collectedCoins;
  public int killedEnemies;
  public int killingPoints;
  public AudioClip shootSound;
  public AudioClip LaserSound;
  public AudioClip FireBallSound;
  public AudioClip ShockAttackSound;
	public AudioClip jumpSound;
	public AudioClip deathSound;
	public AudioClip hit1Sound,hit2Sound;
  private AudioSource audioSource;
  public bool gotPower;

	private Animator anim;

	

  /// <summary>
  /// Limits the hit sound to one play per flash cycle.
  /// </summary>
  private bool hitSoundPlayed;
  /// <summary>
  /// At or below zero, FixedUpdate takes the death branch instead of normal play.
  /// </summary>
  public float health;
  public Slider playerHealthBar;
	public GameObject HealthFillArea;
	public Material Flash;
	public Vector2 offset = new Vector2(0.4f,0.1f);
	private bool grounded,onWall;
	public float cooldown=2;
	private bool canShoot = true; 
	/// <summary>
	/// Signed shot speed: +10 when facing right (currRot.y 180) and -10 when facing left.
	/// </summary>
	private float powerSpeed=10;
	private bool enemyCollide1,enemyCollide2;



	 public Vector3 checkpointPos=new Vector3(-1,-1,0);
	private float maxHealth=100;
	private float maxPower=100;
	/// <summary>
	/// Latched by a wall jump so a held button cannot repeat it. Cleared on release or on leaving
	/// the wall.
	/// </summary>
	private bool jumpKeyDown;
	/// <summary>
	/// A ground jump needs this true, so the button must be released between jumps.
	/// </summary>
	private bool stoppedJumping=true;
	private float holdTime=0.25f;
	private float JumpHoldTime=0.27f;

	/// <summary>
	/// Filled to 100 by a pickup. Start sets it to -10, so a mode other than 1 reverts to 1 on the
	/// first physics step.
	/// </summary>
	public float SuperPower;
	public Slider playerPowerBar;
	/// <summary>
	/// jumpHeld is written by PlayerJump, and Update copies it into jump for FixedUpdate.
	/// </summary>
	private bool jump,jumpHeld;
	

	/// <summary>
	/// Set by a wall jump and cleared on release, so landing with the button still held does not
	/// start a ground jump.
	/// </summary>
	private bool jumpFromWall;
	private bool PlayerShoot;
	private bool secondJump;
	/// <summary>
	/// While set, MovePlayer applies no air control. FixedUpdate clears it after wallJumpDelay
	/// counts down from 0.1 s.
	/// </summary>
	private bool wallJump;
	public bool flashActive;
	private float wallJumpDelay=0.1f;
	
	private bool death;
	public float amplitude=0.1f;
	public float blinkSpeed=40f;
  private float flashCounter;
	private SpriteRenderer PlayerSprite;
  private float hInput,myWidth;
  private Vector3 currRot;
	private float timer,jumpTimer;
  private Vector2 colliderSize;
  private Vector2 lineCastPos,lineCastPos2;


	private float startScaleX,startScaleY;


  void Start()
	{
		Rb = GetComponent<Rigidbody2D>();

		health= maxHealth;
		playerHealthBar.value = maxHealth;


		SuperPower = -10;
		playerPowerBar.value = maxPower;

		myWidth=GetComponent<SpriteRenderer>().bounds.extents.x;
		currRot=transform.eulerAngles;

		anim =GetComponent<Animator>();
		flashCounter = flashLength;
		PlayerSprite =GetComponent<SpriteRenderer>();

		audioSource=GetComponent<AudioSource>();
    // Starting and pausing the source right away lets MovePlayer simply toggle it with UnPause and
    // Pause.
    audioSource.Play();
    audioSource.Pause();

    colliderSize = GetComponent<BoxCollider2D>().size;
		ColliderOffsetSize=GetComponent<BoxCollider2D>().offset;
 

		if(currRot.y ==180){
			powerSpeed=10;
		}else
		{
			powerSpeed=-10;
		}

		startScaleX = transform.localScale.x;
		startScaleY = transform.localScale.y;

		ReviveCountText.GetComponent<Text>().text =GameManager.instance.GetReviveTryCount()+"";

	}



	/// <summary>
	/// Skipped while dead until RevivePlayer clears death.
	/// </summary>
	void Update()
	{ 
		if (!death) {
       playerHealthBar.value = health;
		   playerPowerBar.value= SuperPower;

			// Run mode drains 0.18 per frame, so a full 100 goes below zero on frame 556, and
			// FixedUpdate then ends the mode.
			if(powerSeq==4){
				gotPower=false;
				SuperPower -= 0.18f;
				PowerRun.SetActive(true);
				if(!SoundManager.instance.audioSound||Time.timeScale==0)PowerRun.GetComponent<AudioSource>().mute= true;
				else PowerRun.GetComponent<AudioSource>().mute= false;
			}
			else{
				gotPower=true;
				PowerRun.SetActive(false);

			}

			// The 0.2 dead zone keeps facing unchanged while nearly still.
			if(Rb.velocity.x>0.2f)
			{
				powerSpeed=10;
				currRot.y = 180;

			}
			else if(Rb.velocity.x<-0.2f)
			{
				powerSpeed=-10;
				currRot.y=0;
			}
			if(Rb.velocity.y== 0)
			{ 
				anim.SetTrigger("stopJump");
			}

			if(rotate)
			{
				currRot.z+=14;
				maxSpeed = 8f;
				
			}
			else
			{ 
				maxSpeed = 4.3f;
				currRot.z=0;
			}

			transform.eulerAngles= currRot;
			anim.SetFloat("speed",Mathf.Abs(Rb.velocity.x));  

			jump =	jumpHeld;
			
			// During the powerup animation the body is frozen and doingSetup blocks movement,
			// jumping and shooting.
			if (!anim.GetCurrentAnimatorStateInfo(0).IsName("PlayerPowerup")) {
				                    
				Rb.isKinematic = false; 
				GameManager.instance.doingSetup=false;
			} else {
				GameManager.instance.doingSetup = true;
				Rb.isKinematic = true;
				Rb.velocity = Vector3.zero;
			}
		}
	}


	void  FixedUpdate ()
  { 
    // Two wall probes, 0.25 above and 0.5 below the pivot, each run 0.35 units along
    // -transform.right. With y rotation 180 that vector points right, and with 0 it points left,
    // so the probes always face forward.
    lineCastPos = new Vector2(transform.position.x, transform.position.y+0.25f);
    lineCastPos2 = new Vector2(transform.position.x, transform.position.y-0.5f);
		

    grounded = Physics2D.OverlapCircle(groundCheckTransform3.position,0.2f,groundCheckLayerMask);
    onWall = Physics2D.Linecast(lineCastPos,lineCastPos-toVector2(transform.right)*0.35f,wallCheckLayerMask)||Physics2D.Linecast(lineCastPos2,lineCastPos2-toVector2(transform.right)*0.35f,wallCheckLayerMask);

 
		// Death runs every physics step while health stays at or below zero; the death flag stops
		// Update's gameplay and keeps the sound from repeating.
		if (health<=0)
		{ 
			Rb.isKinematic = false; 
    	playerHealthBar.value= -10f;
			anim.SetBool("wall",false);
			transform.Find("active").gameObject.SetActive(false);
			if (SoundManager.instance.audioSound&&!death) 
      {
        SoundManager.instance.Mute();
				AudioSource.PlayClipAtPoint(deathSound, mainCam.transform.position,1f);
      }
			death=true;
			 
				

				// Only a grounded body takes the death pose and narrow collider, so a player dying
				// in the air falls until a later step finds ground.
				if (grounded)
					{ 
						Rb.velocity = Vector2.zero;
						anim.SetBool("death",true);
							GetComponent<BoxCollider2D>().size = new Vector2(0.148f, colliderSize.y);
						GetComponent<BoxCollider2D>().offset = new Vector2(-0.263f, -0.1458f);

					}
				
			PlayerSprite.color = new Color(255,255,255,1);
			transform.localScale = new Vector2(startScaleX, startScaleY);
			// Invoke is queued again on every step while dead, so several PlayerDeath calls can be
			// pending at once.
			Invoke("PlayerDeath",2f);

		}
    
		else
		{  
			// Example with flashLength 0.6: the counter above 0.396 gives faint red, above 0.198
			// opaque red, above 0 faint again, and at or below 0 the flash ends and resets.
			if(flashActive)
			{
        if(SoundManager.instance.audioSound&&!hitSoundPlayed)
        { 
          // Random.Range with ints excludes the upper bound, so x is 0 or 1 and each hit sound
          // plays about half the time.
          int x = Random.Range(0, 2);
          if(x == 1)
					{
            AudioSource.PlayClipAtPoint(hit1Sound, 
						mainCam.transform.position,1f);
          }
					else  
					{
            AudioSource.PlayClipAtPoint(hit2Sound, 
						mainCam.transform.position,1f);
          }
            
						
          hitSoundPlayed =true;
        }
				transform.localScale = new Vector2(startScaleX-amplitude*Mathf.Sin(blinkSpeed*Time.time), startScaleY+0.05f*Mathf.Sin(blinkSpeed*Time.time));
				if(flashCounter > flashLength* 0.66f)
				{
					PlayerSprite.color = new Color(255,0,0,0.2f);
				}else if( flashCounter > flashLength * 0.33f)
				{  
					PlayerSprite.color = new Color(255,0,0,1);

				}else if( flashCounter >0)
				{
					PlayerSprite.color = new Color(255,0,0,0.2f);
				}else
				{
					// The final step leaves opaque red for one step; the next step's non-flash
					// branch restores white.
					PlayerSprite.color = new Color(255,0,0,1);
					flashActive = false;
					flashCounter= flashLength;
          hitSoundPlayed = false;
				}
				flashCounter-= Time.deltaTime;
			}
      else{ 
			PlayerSprite.color = new Color(255,255,255,1);
				transform.localScale = new Vector2(startScaleX, startScaleY);
      }
			if(wallJump)
			{ 
				if(wallJumpDelay>0){
				   wallJumpDelay-=Time.deltaTime;
				}else
				{
					wallJump=false;
					wallJumpDelay=0.1f;
				}
			
			} 
			// Three cases are tried in order. A ground jump needs a released button, a wall jump
			// needs wall contact in the air, and otherwise a held button keeps lift at jumpForce
			// until jumpTimer (0.27 s) runs out.
			if(jump)
      {
				 
        if (grounded && stoppedJumping)
        {
          if(!jumpFromWall){
            jumpTimer = JumpHoldTime;
            Rb.velocity = new Vector2(Rb.velocity.x, jumpForce);
            stoppedJumping = false;
            secondJump=true;
            if(SoundManager.instance.audioSound)
            {
              AudioSource.PlayClipAtPoint(jumpSound, mainCam.transform.position, 0.8f);
            }
          }
          
        }
        else if (onWall && !jumpKeyDown&&!grounded&&stoppedJumping)
        {
          jumpKeyDown = true;
          int wallJumpDir =-1;
          // The wall is ahead, so facing left (y 0) pushes off to the right at +10 and facing
          // right pushes off to the left, each with 12 upward.
          if(currRot.y == 0)
          {
            wallJumpDir=1;
          }
          Rb.velocity = new Vector2(10*wallJumpDir,12);
          jumpFromWall=true;
          wallJump = true;
          if(SoundManager.instance.audioSound)
          {
            AudioSource.PlayClipAtPoint(jumpSound, mainCam.transform.position, 0.8f);
          }

        }
        else if (!stoppedJumping && !grounded && jumpTimer > 0)
        {
          jumpTimer-=Time.deltaTime;
          anim.SetTrigger("jump");
          Rb.velocity = new Vector2(Rb.velocity.x, jumpForce);
          stoppedJumping = false;

        }
      }
      else
      { 
        jumpFromWall=false;
        jumpKeyDown = false;
        stoppedJumping = true;
      }

      // After an early release in the air, any jumpTimer above 0.14 loses 0.14 and lift continues
      // for what is left. Released with 0.2 left, 0.06 s of lift remains; released with 0.1 left,
      // all 0.1 s remains.
      if(secondJump && stoppedJumping&&!grounded)
      {
        if(jumpTimer>0.14f)
        {
          jumpTimer= jumpTimer-0.14f;
        }
        
       if(jumpTimer > 0)
        {
          jumpTimer -= Time.deltaTime;
          Rb.velocity = new Vector2(Rb.velocity.x, jumpForce);
          anim.SetTrigger("jump");

        }else
        {
          secondJump = false;
        }
        
      } 
      

			if(onWall)
			{
				anim.SetBool("wall",true);

			}else
			{  jumpKeyDown = false;
				anim.SetBool("wall",false);
			}

			
			// Any mode but 1 falls back to 1 once SuperPower goes below zero. Leaving run mode
			// resumes the background music that the pickup paused.
			if(powerSeq==1){ 
        playerPowerBar.gameObject.SetActive(false);
      }
      else if(SuperPower<0)
      { 
				if(powerSeq==4)
				{
					SoundManager.instance.unPauseBool = true;
					SoundManager.instance.UnPauseBackgroundMusic();
				}
        powerSeq=1; 
        transform.Find("active").gameObject.SetActive(false);

      }else{
        playerPowerBar.gameObject.SetActive(true);

      }
		 
    // Zero-padded to five digits, so 42 shows as 00042.
    GameManager.instance.ScoreText.text = killingPoints.ToString("00000");
			if(hInput!=0){
				timer+=Time.deltaTime;
				if(timer>holdTime){
					maxGSpeed=5;

				}
			}else{

				// Releasing input on the ground stops horizontal motion at once instead of letting
				// it slide.
				if(grounded)
				{
				Rb.velocity = new Vector2(0, Rb.velocity.y);

				}
				timer = 0;
				maxGSpeed=4f;

			}
		
		if(!GameManager.instance.doingSetup)
		{
			MovePlayer(hInput);
		}
		// The enemy probes at both ground-check points, radius 0.1, cost health on every step of
		// contact, depending on scene. Build index 3 loses 0.3, build index 4 loses 0.35 and any
		// other scene loses 0.5, which at 50 steps per second is 15, 17.5 or 25 per second.
		enemyCollide1 =Physics2D.OverlapCircle (groundCheckTransform.position,0.1f,enemyCheckLayerMask); 
		enemyCollide2= Physics2D.OverlapCircle (groundCheckTransform2.position,0.1f,enemyCheckLayerMask);
		if(enemyCollide1||enemyCollide2)
		{
			if(powerSeq !=4){
			flashActive = true;
			
			switch (SceneManager.GetActiveScene ().buildIndex-2) {

			case 1:
				health -=0.3f;
				break;
      case 2:
				health -=0.35f;
        break;
			default:
				health -=0.5f;
				break;

			}
			}
		}
		
		
		// Falling is capped at -5 while touching a wall and at -15.5 otherwise.
		if (Rb.velocity.y < -5f && onWall) {
			Rb.velocity = new Vector2 (Rb.velocity.x, -5f);
		} else if (Rb.velocity.y < -15.5f) {
			Rb.velocity = new Vector2 (Rb.velocity.x, -15.5f);
		} 
	 

		if(grounded)
		{ 	
			anim.SetBool("wall",false);
			if(Rb.velocity.x>maxGSpeed)
			{

				mainCam.GetComponent<CameraFollow>().zoomOut =true;

				Rb.velocity = new Vector2 (maxGSpeed, Rb.velocity.y);
				// The null check keeps one dust puff alive at a time, and each puff is destroyed
				// after 0.25 s.
				if(!dustParticle){
				dustParticle = Instantiate(dust, groundCheckTransform3.position, Quaternion.identity);

				dustParticle.transform.eulerAngles = currRot;
				Destroy (dustParticle, 0.25f);
				}

			}else
			
			if(Rb.velocity.x<-maxGSpeed)
			{

				Rb.velocity = new Vector2 (-maxGSpeed, Rb.velocity.y);
					mainCam.GetComponent<CameraFollow>().zoomOut =true;
				if(!dustParticle){
				dustParticle = Instantiate(dust, groundCheckTransform3.position, Quaternion.identity);

				dustParticle.transform.eulerAngles = currRot;
				Destroy (dustParticle, 0.25f);
			}
				
			}else{
					mainCam.GetComponent<CameraFollow>().zoomOut =false;
			}
				
		}else
			{
				
        if (Rb.velocity.x > maxSpeed)
        {
          Rb.velocity = new Vector2(maxSpeed, Rb.velocity.y);
        }else
				if(Rb.velocity.x<-maxSpeed)
				{
          Rb.velocity = new Vector2(-maxSpeed, Rb.velocity.y);
				}
      }	
	
		}
	}


	/// <summary>
	/// Hands the current health to GameManager whenever this object is disabled.
	/// </summary>
	void OnDisable(){
	  GameManager.instance.playerHealth=health;

	}

	/// <summary>
	/// Applies a horizontal force of speed times h. Input beyond ±0.1 pushes on the ground and
	/// resumes the step sound. In the air, or with input inside the dead zone, force is applied
	/// only when canMoveInAir is set, the player is off the wall and no wall jump is in progress.
	/// </summary>
	void MovePlayer(float h)
	{
		if(h>0.1f ||h<-0.1f)
		{  if(grounded){
				if(SoundManager.instance.audioSound)
					audioSource.UnPause();
        Rb.AddForce(Vector2.right * speed* h);
			}
			else if(!grounded)
			{
				audioSource.Pause();
				if(canMoveInAir&&!onWall&&!wallJump)
				{ 

					// Input against the current motion first zeroes x velocity, so a turn in the
					// air takes effect at once.
					if(Rb.velocity.x > 0 && h < 0)
					{
						Rb.velocity = new Vector2 (0, Rb.velocity.y);

					}
					else
						if(Rb.velocity.x < 0 && h > 0)
						{
							Rb.velocity = new Vector2 (0, Rb.velocity.y);

						}
					Rb.AddForce(Vector2.right * speed* h);
				}
				
			}
			
		}else
		{  audioSource.Pause();
			if(canMoveInAir&&!onWall&&!wallJump)
			{ 

				if(Rb.velocity.x > 0 && h < 0)
				{
  					Rb.velocity = new Vector2 (0, Rb.velocity.y);

				}else
					if(Rb.velocity.x < 0 && h > 0)
					{
 					Rb.velocity = new Vector2 (0, Rb.velocity.y);

					}
				Rb.AddForce(Vector2.right * speed* h);
			}
			
		}
	}

	/// <summary>
	/// Only stores the value; FixedUpdate applies it through MovePlayer.
	/// </summary>
	public void  StartMoving(float horizontalInput)
	{ 
		hInput = horizontalInput;
	}	

	/// <summary>
	/// A state of 1 means pressed and any other value means released. Calls during setup are
	/// dropped, so jumpHeld keeps its previous value.
	/// </summary>
	public void  PlayerJump(int state)
	{ 
   

   if(!GameManager.instance.doingSetup)
   {
    if(state ==1)
	{ 
      jumpHeld = true;
	
     }else{
		jumpHeld=false;
	
	}
   
   }
   

  
 }

	/// <summary>
	/// Cost by mode: 1 is free, 2 costs 5, 3 costs 9, 5 costs 5, and 6 costs 20 below build index
	/// 10 and 8 otherwise. Any other mode reuses whatever prefab power last held.
	/// </summary>
	public void ShootPower()
	{ 
    
		if(!GameManager.instance.doingSetup)
		{
		if(health>0 && powerSeq!=4 &&!onWall)
		{ 
        // spark defaults to powerSpark, which is never instantiated here, so the rotation for powers
        // 1, 3 and 6 relies on each case replacing it.
        GameObject spark = powerSpark;

     switch(powerSeq)
        {
        case 1:
         
					power = power1;
					spark = Instantiate(powerSpark1, groundCheckTransform2.position, Quaternion.identity);
					// Sparks are parented to the player so they follow it until destroyed.
					spark.transform.parent = transform;
          Destroy(spark,0.333f);
         if(SoundManager.instance.audioSound)
         { 
           AudioSource.PlayClipAtPoint(shootSound,mainCam.transform.position,0.8f);
         }
        break;
        
        case 2:
					SuperPower-=5;
					power = power2;

         if(SoundManager.instance.audioSound)
         {
           AudioSource.PlayClipAtPoint(shootSound,mainCam.transform.position,0.8f);
         }

        break;
        case 3:
					SuperPower-=9;
						power = power3;
					spark = Instantiate(powerSpark2, transform.position, Quaternion.identity);
					spark.transform.parent = transform;
          Destroy(spark,0.3f);
          if(SoundManager.instance.audioSound)
          {
            AudioSource.PlayClipAtPoint(FireBallSound,mainCam.transform.position,1f);
          }
				break;
				case 5:
			flashActive=false;
				SuperPower-=5;
				anim.SetTrigger("thrust");
          if(SoundManager.instance.audioSound)
          {
            AudioSource.PlayClipAtPoint(ShockAttackSound,mainCam.transform.position,1f);
          }
						power = power4;
				break;
				case 6:
					if(SceneManager.GetActiveScene ().buildIndex < 10)
							SuperPower-=20;
					else
						SuperPower-=8;
      
					power = power5;
					spark = Instantiate(powerSpark3, groundCheckTransform2.position, Quaternion.identity);
					spark.transform.parent = transform;
          Destroy(spark,0.3f);
          if(SoundManager.instance.audioSound)
          {
            AudioSource.PlayClipAtPoint(LaserSound,mainCam.transform.position,1f);
          }
          break;
         default:
					break;
        }

	
				GameObject projectile =Instantiate(power,groundCheckTransform2.position, Quaternion.identity);


				// Projectiles spawn unrotated and are turned 180 degrees in y when shooting right.
				if(powerSpeed>0){
					Vector3 shotRot= projectile.transform.eulerAngles;
					shotRot.y=180;
				projectile.transform.eulerAngles = shotRot;
				if(powerSeq==1||powerSeq==3||powerSeq==6)
				spark.transform.eulerAngles = shotRot;
				}
					
      
				// Modes other than 5 trigger the fire animation. Mode 6 gets no velocity or timed
				// destroy here. Other shots fly at powerSpeed for 0.46 s, about 4.6 units, and get
				// shooterValue 0, which PowerController uses to pick its branch.
				if(powerSeq!=5)
				{
				anim.SetTrigger("fire");
				if(powerSeq !=6){
				projectile.GetComponent<Rigidbody2D>().velocity= new Vector2(powerSpeed,0);

				Destroy(projectile,0.46f);
				projectile.GetComponent<PowerController>().shooterValue=0;
				}
        
			}else
			{
			// Mode 5 moves at half speed for 0.18 s, about 0.9 units.
			projectile.GetComponent<Rigidbody2D>().velocity= new Vector2(powerSpeed/2,0);
			Destroy(projectile,0.18f);
			}
      
		}
	  }
	}

 /// <summary>
 /// Restores 70 health at checkpointPos, spends one revive try and undoes the death collider and
 /// animation. With death false and health positive, Update and FixedUpdate's live branch resume.
 /// </summary>
 public	 void RevivePlayer()
		{
		health =70;
    finalBoss =false;
	  revive =true;
		transform.position = checkpointPos;
		SoundManager.instance.UnMute();
		GameManager.instance.DecrementReviveTry();
		ReviveCountText.GetComponent<Text>().text =GameManager.instance.GetReviveTryCount()+"";
		death = false;
		
 		GetComponent<BoxCollider2D>().size= colliderSize;
		GetComponent<BoxCollider2D>().offset = ColliderOffsetSize;
		anim.SetBool("death",false);
		


		}


 // For the reloading of weapons after a few seconds
 IEnumerator CanShoot() {
	 canShoot = false;
	 if (powerSeq == 3) {
	  yield return new WaitForSeconds(3); 
	 } else {
	 yield return new WaitForSeconds(2); 

	 }
			
	 canShoot = true;
	}

	
// Queued by Invoke while health is at or below zero; a revive before it fires keeps the death
// screen away.
void PlayerDeath()
{
	if (health <= 0)
		mainCam.GetComponent<CameraFollow>().playerDead = true;
}

/// <summary>
/// Drops the z component.
/// </summary>
public static Vector2 toVector2(Vector3 vec3)
{
	return new Vector2(vec3.x, vec3.y);
}

/// <summary>
/// Shows the Flash material on the health fill for 0.2 s, then ResetHealthBar removes it.
/// </summary>
public void BlinkHealthBar()
{
	HealthFillArea.GetComponent<Image> ().material = Flash;
	Invoke ("ResetHealthBar", 0.2f);
	
}
void ResetHealthBar()
{
	HealthFillArea.GetComponent<Image> ().material = null;

}


}
