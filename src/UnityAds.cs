/*
 * Initializes Unity Ads with GameId, passing true as the test-mode flag. Both show methods pick a
 * placement from the reward type, log an "Ad Requested" analytics event, store the type in
 * RewardCallType and show the ad if it is ready. HandleShowResult then reads RewardCallType to
 * revive the player (type 0) or grant coins (type 1). A saved removeAds flag blocks every ad
 * except type 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class UnityAds : MonoBehaviour
{

	[SerializeField]
	string GameId = "YOUR_UNITY_ADS_GAME_ID";
	public GameObject Player;

	/// <summary>
	/// Set before Show and read by the result callback. -1 means a plain video with no reward.
	/// </summary>
	int RewardCallType = -1;
	int RewardedCoinsCount = 100;
	public bool IsAdReady = false;

	void Awake ()
	{
		Advertisement.Initialize (GameId, true);
	}

	/// <summary>
	/// Freezes Time.timeScale until Advertisement.isShowing turns false, then restores the previous
	/// scale. The first yield gives the ad a frame to begin showing.
	/// </summary>
	IEnumerator waitForAd ()
	{
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;

		yield return null;

		while (Advertisement.isShowing)
			yield return null;

		Time.timeScale = currentTimeScale;
	}

	public void showRewardedAd (int rewardType = -1)
	{
		
		// Reads savedGame[0], so Load must have run first.
		if (!SaveAndLoad.savedGame [0].removeAds || rewardType == 1) {
		
			string zone = string.Empty;
			// Types 0 and 1 use the "rewardedVideo" placement; any other value uses "video".
			switch (rewardType) {

			case 0:
				zone = "rewardedVideo";
				break;
			case 1:
				zone = "rewardedVideo";
				break;
			default:
				zone = "video";
				break;
			}

			var paramsDict = new Dictionary<string, object>();
			const string eventName = "Ad Requested";
			paramsDict.Add("Type", zone);
			paramsDict.Add("scene", GameManager.instance.currentScene);
			Analytics.CustomEvent(eventName, paramsDict);

			if (string.Equals (zone, string.Empty))
				zone = null;

			RewardCallType = rewardType;

			// When the ad is not ready, nothing is shown and no callback fires, but RewardCallType
			// has already been overwritten.
			if (Advertisement.IsReady (zone))
				AdvertisementShowCallback (zone);
		}
	}

	/// <summary>
	/// Same flow as showRewardedAd, but returns true only when Show was actually called.
	/// </summary>
	public bool showRewardedAdVideo (int rewardType = -1)
	{
		if (!SaveAndLoad.savedGame [0].removeAds || rewardType == 1) {
			string zone = string.Empty;
			switch (rewardType) {

			case 0:
				zone = "rewardedVideo";
				break;
			case 1:
				zone = "rewardedVideo";
				break;
			default:
				zone = "video";
				break;
			}

			var paramsDict = new Dictionary<string, object> ();
			const string eventName = "Ad Requested";
			paramsDict.Add ("Type", zone);
			paramsDict.Add ("scene", GameManager.instance.currentScene);
			Analytics.CustomEvent (eventName, paramsDict);

			if (string.Equals (zone, string.Empty))
				zone = null;

			RewardCallType = rewardType;

			if (Advertisement.IsReady (zone)) {
				AdvertisementShowCallback (zone);
				return true;
			}
		}
		return false;
	}

	void AdvertisementShowCallback (string zone)
	{
		var options = new ShowOptions { resultCallback = HandleShowResult };
		Advertisement.Show (zone, options);
	}

	void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
		                // reward player
			if (RewardCallType == 0) { // revive
				
				if (Player) {
					Player.GetComponent<OruController>().RevivePlayer();
					// Looks up CameraFollow on this same object, so this component must sit beside
					// it.
					GetComponent<CameraFollow>().playerDead = false;
				}

			} else if (RewardCallType == 1) { // coins
				
				// Re-pointing current makes the edit land on savedGame[0]. Save then persists it
				// without a following Load, so current and savedGame[0] remain the same object.
				SaveAndLoad.GameStats.current = SaveAndLoad.savedGame[0];

				SaveAndLoad.GameStats.current.CollectedCoins += RewardedCoinsCount;


				SaveAndLoad.Save();

				// Also raises the in-session count, which is kept apart from the saved total.
				GameManager.instance.coinsCount += RewardedCoinsCount;
				
			}


			var paramsDict = new Dictionary<string, object>();
			string eventName = "Ad Finished";
			// Logs the integer reward type, not the placement name.
			paramsDict.Add("Type", RewardCallType);
			paramsDict.Add("scene", GameManager.instance.currentScene);
			Analytics.CustomEvent(eventName, paramsDict);
			break;
		case ShowResult.Skipped:
			// user skipped
			eventName = "Ad Skipped";
			paramsDict = new Dictionary<string, object>();
			paramsDict.Add("Type", RewardCallType);
			paramsDict.Add("scene", GameManager.instance.currentScene);
			Analytics.CustomEvent(eventName, paramsDict);
			break;
		case ShowResult.Failed:
			// A failed ad still revives a player who asked for type 0; a skipped ad does not.
			if (RewardCallType == 0) { // revive
				if (Player) {
					Player.GetComponent<OruController>().RevivePlayer();
					GetComponent<CameraFollow>().playerDead = false;
				}
			}

			eventName = "Ad Failed";
			paramsDict = new Dictionary<string, object>();
			paramsDict.Add("Type", RewardCallType);
			paramsDict.Add("scene", GameManager.instance.currentScene);
			Analytics.CustomEvent(eventName, paramsDict);
			break;
		}
	}

}
