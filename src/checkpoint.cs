/*
 * Stores this checkpoint's position as the player's respawn point on every entry by an object
 * tagged Player.
 */
using UnityEngine;

public class checkpoint : MonoBehaviour {
	bool reached;

	void OnTriggerEnter2D(Collider2D other){
		if(other.tag =="Player"){
			other.GetComponent<OruController>().checkpointPos = transform.position;

			// The notice and the activation of the first grandchild happen only on the first
			// entry.
			if(!reached) {
				other.gameObject.GetComponent<OruController>().mainCam.GetComponent<PauseScript>().showNotify("Checkpoint!");
				gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
				reached =  true ;		

			}
			
		} 
	}
}
