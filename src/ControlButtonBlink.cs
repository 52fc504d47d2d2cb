/*
 * Pulses a UI button's scale and normal-colour alpha while startBlink is set. StopBlinking
 * restores the saved scale and sets a fixed alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlButtonBlink : MonoBehaviour {


	public bool startBlink;
	public Color newColor;
	public ColorBlock CB;
	public bool powerButton;
	Vector3 size;
	public float amplitude = 0.02f;
	public float speed = 4f;
	// Use this for initialization
	void Start () {
		
		// ColorBlock is a struct, so CB is a copy; each change takes effect only when it is
		// assigned back to the Button's colors.
		CB = GetComponent<Button>().colors;
		
		size = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		if(startBlink) {
			transform.localScale = new Vector3(size.x + amplitude * Mathf.Sin(speed * Time.time), size.y + amplitude * Mathf.Sin(speed * Time.time), size.z);

			if(powerButton) {
				// The power button's alpha swings by 1 around 0.8 and the others' by 0.4, both at
				// 8 radians per second.
				CB.normalColor = new Color(255, 255, 255,0.8f + 1f * Mathf.Sin(8f * Time.time));
			}
			else{
				CB.normalColor = new Color(255, 255, 255,0.8f + 0.4f * Mathf.Sin(8f * Time.time));
			}
			GetComponent<Button>().colors= CB;
		}
	}

	public void StopBlinking() {
		// Does nothing unless the button is blinking, so a second call leaves colours and scale
		// untouched.
		if(startBlink) {
			startBlink = false;
			if(powerButton) {
				CB.normalColor = new Color(255, 255, 255, 0.92f);
			}
			else {
				CB.normalColor = new Color(255, 255, 255, 0.235f);
			}

			GetComponent<Button>().colors = CB;
			transform.localScale = size;
		}
	}
}
