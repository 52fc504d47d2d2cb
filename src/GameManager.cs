using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Game-wide singleton kept over scene loads: loads the save, keeps the coins on screen, the
/// level's score text, the revives left and the main camera's position, and loads scenes with
/// their music and video ad.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager instance = null;
	public int coinsCount;
	public bool doingSetup;
	public float playerHealth;
	// One slot per level scene, from build index 2.
	public int[] TotalEnemies = new int[10];
	public Text ScoreText;
	public Vector3 mainCamPosition;
	public int currentScene;
	public bool showAd = true;
	public AudioClip applause;
	private int reviveTryCount = 3;

	void Awake () {
		if (instance == null)
			instance = this;
		else if (instance != this) {
			Destroy (gameObject);
			return;
		}
		DontDestroyOnLoad (gameObject);

		SaveAndLoad.Load ();
		coinsCount = SaveAndLoad.savedGame [0].CollectedCoins;
		currentScene = SceneManager.GetActiveScene ().buildIndex;
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	void OnSceneLoaded (Scene scene, LoadSceneMode mode) {
		currentScene = scene.buildIndex;
		SoundManager.instance.UnMute ();
		GameObject score = GameObject.Find ("ScoreText");
		if (score) {
			ScoreText = score.GetComponent<Text> ();
		}
	}

	void Update () {
		if (Camera.main) {
			mainCamPosition = Camera.main.transform.position;
		}
	}

	public int GetSceneCount () {
		return SceneManager.GetActiveScene ().buildIndex;
	}

	public void LoadTheScene (int n) {
		UnityAds ads = FindObjectOfType<UnityAds> ();
		if (showAd && ads) {
			ads.showRewardedAd ();
		}
		showAd = true;

		if (n < 2) {
			SoundManager.instance.SetMainScreenMusic ();
		} else {
			SoundManager.instance.SetLevelMusic (n);
		}
		SceneManager.LoadScene (n);
	}

	public int GetReviveTryCount () {
		return reviveTryCount;
	}

	public void DecrementReviveTry () {
		if (reviveTryCount > 0) {
			reviveTryCount--;
		}
	}

	public void PlayApplauseSound () {
		if (SoundManager.instance.audioSound) {
			AudioSource.PlayClipAtPoint (applause, mainCamPosition, 1f);
		}
	}
}
