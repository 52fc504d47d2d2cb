/*
 * Drives an enemy that chases the player horizontally and drops eggs: one when it is level with
 * the player, and a rapid stream during a 3-second window in each 13-second cycle. Some ordinary
 * eggs hatch into a chick through a coroutine that allows one hatch at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EggMonster : MonoBehaviour {

	public GameObject player;
	public GameObject egg;
	public GameObject chick;
	float attackDelay = 1f;
	float superAttackDelay = 13;
	bool superAttack;
	private Rigidbody2D Rb;
	private bool isCoroutineExecuting;

	// Use this for initialization
	void Start () {
		Rb = this.transform.GetComponent<Rigidbody2D>();
	}
	
	void FixedUpdate () {
		
		superAttackDelay -= Time.deltaTime;
		attackDelay -= Time.deltaTime;

		// The super attack runs while the countdown is between 0 and 3.01 s, roughly the last 3 s
		// of each cycle.
		if(superAttackDelay<3.01f && superAttackDelay>0)
		{
			superAttack = true;
			emitEgg();              
		}       
		else if(superAttackDelay<0)
		{
			superAttackDelay=13;
			superAttack = false;
		}       
		
		// Horizontal speed equals the distance to the player, so at 4 units away it moves at 4
		// units per second.
		Rb.velocity = new Vector2(-(this.transform.position.x - player.transform.position.x), Rb.velocity.y);
			if (Mathf.Abs (this.transform.position.x - player.transform.position.x) < 0.8f) {
				emitEgg();
			}
	}

	void emitEgg(){
		if (attackDelay < 0){
			GameObject currentEgg = Instantiate(egg, new Vector2(this.transform.position.x, this.transform.position.y), Quaternion.identity);
			if (superAttack){
				attackDelay = 0.4f;
				Destroy(currentEgg, 1.5f);
			}
			else{
				attackDelay = 0.8f;
				// One roll in three hatches the egg.
				if (Random.Range(0,3) == 1){
				StartCoroutine (produceBaby (currentEgg, 0.7f));
				} else {
					Destroy(currentEgg, 1.5f);
				}
			}}
			
	}
	 
	  IEnumerator produceBaby (GameObject MonsterEgg, float time) {

        if(isCoroutineExecuting)
            yield break;

        isCoroutineExecuting = true;

        yield return new WaitForSeconds(time); 

        GameObject baby = Instantiate(this.chick, MonsterEgg.transform.position, Quaternion.identity);
		
		Destroy(MonsterEgg);
		Destroy(baby, 5f);

        isCoroutineExecuting = false;
    }
}
