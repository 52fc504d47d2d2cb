using UnityEngine;

/// <summary>
/// Walker that turns at walls and ledges and jumps when the hero is close on the side it moves
/// toward.
/// </summary>
public class chick : MonoBehaviour
{
    
    private GameObject Player;

    private Rigidbody2D Rb;
	public float health;
		private float myWidth;
		

	public LayerMask groundCheckLayerMask;
	public LayerMask wallCheckLayerMask;

	private float speed = -2.3f;
	private float slowSpeed = -2.6f;
	private bool toggleSpeed;
	private float slowSpeedTimeDelay;


	private float x0, y0;
	public float amplitude = 0.2f;
    // Use this for initialization
    private void Start()
    {
        Rb = GetComponent<Rigidbody2D>();
        Player = GameObject.FindGameObjectWithTag("Player");
		myWidth = GetComponent<SpriteRenderer>().bounds.extents.x;
		health = 100;
		slowSpeedTimeDelay = 2;
		x0 = transform.localScale.x;
		y0 = transform.localScale.y;
    }

    private void FixedUpdate()
    {
        if(health > 0){
			slowSpeedTimeDelay -= Time.deltaTime;
			if(slowSpeedTimeDelay < 0)
			{
				toggleSpeed = !toggleSpeed;
				// Switches between the two speeds at random intervals of 1 to 2 s.
				slowSpeedTimeDelay = Random.Range(1f, 2f);
			}
			if(toggleSpeed)
			{
				speed = -2.3f;
			}else{
				speed = slowSpeed;
			}
			float deltaY = Mathf.Abs(Player.transform.position.y - transform.position.y); //The difference between chick's y position and the player's y position

			float delta = Player.transform.position.x - transform.position.x; // The difference between chick's x position and the player's x position

			// Point half a sprite width behind along transform.right; the rays start from here.
			Vector2 startPos = transform.position - transform.right * (myWidth / 2); //EDGE
            bool groundCheck = Physics2D.Linecast(startPos, startPos+ Vector2.down * 0.7f, groundCheckLayerMask); //Is there ground ahead?
			Debug.DrawLine(startPos, startPos+ Vector2.down * 0.7f, Color.black, 1f);

			// A short 0.08 unit ray that finds a wall.
			bool wallCheck = Physics2D.Linecast(startPos, startPos - toVector2(transform.right) * 0.08f , wallCheckLayerMask);
			Debug.DrawLine(startPos, startPos- toVector2(transform.right) * 0.08f, Color.black,1f);
 
            if (!groundCheck || wallCheck) //No ground ahead or wall is ahead
            {
				if(wallCheck){
					Vector3 currRot = transform.eulerAngles;

					currRot.y += 180;
					transform.eulerAngles = currRot;
				}
						
					
					else if(Rb.velocity.x < 0  && delta < 0 && delta > -4 && deltaY < 1.2f) //Moving left and player is close on that side
					{
						Rb.AddForce(Vector2.up * 9f, ForceMode2D.Impulse); //chick jump
					}
					
					
					else if(Rb.velocity.x > 0  && delta > 0 && delta < 4 && deltaY < 1.2f) //Moving right and player is close on that side
					{
						Rb.AddForce(Vector2.up * 9f, ForceMode2D.Impulse); //chick jump
					}
					else{
						Vector3 currRot = transform.eulerAngles;
						currRot.y += 180;
						transform.eulerAngles = currRot; 
					}
					
            }
			else if(groundCheck && !wallCheck){ //if theres ground and no wall ahead
				Vector3 currRot = transform.eulerAngles;
				if(Rb.velocity.x > 0){
					// Turns the facing to match the direction of travel.
					currRot.y = 180;
				}
				else{
					currRot.y = 0;
				}
				transform.eulerAngles = currRot;
			}
			
            
            
            
            if(Mathf.Abs(delta) < 0.5f && deltaY < 0.5f &&  Player.GetComponent<OruController>().health >0) //Attacking state
            {
				if(groundCheck){
					// Speed follows the gap to the hero, so it slows down as it gets close; at
					// most 0.5 units/s here.
					Rb.velocity = new Vector2(Player.transform.position.x - transform.position.x, Rb.velocity.y);
				}
                

            }
            else//Walking state
            {
				Vector2 v = Rb.velocity;
                	// Speed is signed by facing: with speed -2.3 and right.x = 1 it moves left at
                	// 2.3.
                	v.x = transform.right.x * speed;
                	Rb.velocity = v;//Constant walking 
            }

            
        }

 
    }
	public static Vector2 toVector2 (Vector3 vec3) //Conversion from V3 to V2
	{
		return new Vector2(vec3.x, vec3.y);

	}

    
}
