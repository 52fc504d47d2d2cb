using UnityEngine;

/// <summary>
/// Keeps this object on top of body and removes it once body has been destroyed.
/// </summary>
public class bossfollow : MonoBehaviour {
	public GameObject body;
	
	// Update is called once per frame
	void Update () {
		if(body == null) {
			Destroy(gameObject);

		}
		else {
			transform.position = body.transform.position;

		}

		
	}
}
