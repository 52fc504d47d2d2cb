/*
 * Fades the Curtain child image from black to clear, holds it clear for 1.2 seconds, then fades
 * back to black and asks GameManager to load scene 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadingScreen : MonoBehaviour {

	private Image BlackMask;
	private GameObject curtain;
	private bool fade;
	float alpha = 1.0f;
	float delay = 1.2f;

	// Use this for initialization
	void Start () {
		fade = false;
		curtain = this.gameObject.transform.Find("Curtain").gameObject;
		BlackMask = curtain.GetComponent<Image>();
		BlackMask.color = new Color(0,0,0,1.0f);
	}
	
	// Update is called once per frame
	void Update () {
		if (fade == true){
			// Alpha moves by 0.01 per frame, so each fade takes about 100 frames.
			alpha += 0.01f;
			BlackMask.color = new Color (0.0f, 0.0f, 0.0f, alpha);
			if (alpha >= 1f) { GameManager.instance.LoadTheScene(1); }	
			} 
		else {
			alpha -= 0.01f;
			if (alpha < 0f) {
				delay -= Time.deltaTime;
				alpha = 0f;
				if (delay < 0){
					fade = true;}
				else {
				BlackMask.color = new Color (0.0f, 0.0f, 0.0f, 0.0f); }
			}
				else { BlackMask.color = new Color (0.0f, 0.0f, 0.0f, alpha); }
		}
	}
}
