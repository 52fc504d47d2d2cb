/*
 * Counts a Text label down from 10 and reloads the active scene after 0 has passed. At each tick
 * the label shows the new number at full size and alpha; while delay is below 0.94 the label grows
 * by 1.6 units and loses 0.012 alpha every frame. OnEnable restarts the count, and OnDisable
 * resets it and sets hide, which stops Update.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class countDownScript : MonoBehaviour {
	bool state;
	Text count;
	int number = 10;
	float time;
	public bool hide;
	float delay = 0.94f;
	float alpha = 1f;
	public AudioClip countdownVoice;
	Vector2 CounterSize;
	float x, y;
	// Use this for initialization
	void Awake () {
		count = GetComponent<Text>();
		count.text = number + string.Empty;
		state = false;
		CounterSize = GetComponent<RectTransform>().sizeDelta;
		x = CounterSize.x;
		y = CounterSize.y;
	}
	
	// Update is called once per frame
	void Update () {
		if(!hide){
			
			delay -=Time.deltaTime;
			if(delay < 0)
			{
				// The first tick comes after 0.94 seconds; after that each number stays for 1.4
				// seconds, the first 0.46 of them at full size before the else branch starts
				// growing it.
				delay = 1.4f;
				number--;

				// The number runs from 10 down to 0; the tick after 0 reloads the scene and sets
				// hide so no further ticks run.
				if(number < 0){
					hide = true;
					SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex, LoadSceneMode.Single);
					number = 10;
				}
				else {
					ResetCountdown();
				}
				
			}
			else if(delay < 0.94f){
				x += 1.6f;
				y += 1.6f;
				alpha -= 0.012f;
				GetComponent<RectTransform>().sizeDelta = new Vector2(x, y);
				count.color = new Color(255f, 255f, 255f, alpha);
			}
		} 
	}

	void ResetCountdown()
	{
		// Awake sets count and CounterSize before the first OnEnable calls this.
		if(count)
		{
			count.text = number + string.Empty;
			count.color = new Color(255f, 255f, 255f, alpha);
		}
		
		x = CounterSize.x;
		y = CounterSize.y;
		alpha = 1f;
		GetComponent<RectTransform>().sizeDelta = CounterSize;
	}

	private void OnEnable() {
		delay = 0.94f;
		number = 10;
		ResetCountdown();
		hide = false;
	}

	private void OnDisable() {
		ResetCountdown();
		number = 10;
		hide = true;
	}

}
