/*
 * Floating score text showing a plus sign and the points, which rises 0.1 units per physics step
 * for 0.35 seconds and is destroyed after 0.6 seconds.
 */
using UnityEngine;

public class killPoints : MonoBehaviour {
	Vector3 startPos;
	float delay;
	public int points;
	TextMesh text;

	// Use this for initialization
	void Start () {
		// The text child takes this object's sorting layer so the two draw together.
		this.transform.GetChild(0).GetComponent<Renderer>().sortingLayerID = this.gameObject.GetComponent<Renderer>().sortingLayerID;
		startPos = this.transform.position;
		text = this.transform.GetChild(0).GetComponent<TextMesh>();
		text.text = "+" + points;
	}
	
	void FixedUpdate () {
		delay += Time.deltaTime;
		startPos.y += 0.1f;
		if (delay > 0.6f){
		Destroy(this.gameObject);
		} else if (delay <0.35f) {
		this.transform.position = startPos;
		}
	}
}
