/*
 * Drives the coin counter and a rewarded free-coins button on the level menu. Start shows the
 * saved coin total and puts the button into its cooldown or ready state. In Update, a rise in
 * GameManager's coin count shows the reward prompt, pauses background music and starts a new
 * cooldown by saving the click time. While the button is not interactable, Update counts down and
 * re-enables it once the wait has passed. HidePrompt closes the prompt after 0.3 s and resumes the
 * music.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelMenuCoins : MonoBehaviour
{
    public GameObject RewardPrompt;
    private int coinsCount;
    private string timer = string.Empty;

    private Text timerText;

    public AudioClip RewardedPromptSound;

    public GameObject FreeCoinsButton;
    /// <summary>
    /// Cooldown length in milliseconds; the default 3000 makes the button ready again 3 s after a
    /// reward.
    /// </summary>
    public float msToWaitForFreeCoinsButtonActive = 3000f;
    private ulong diff;
    private ulong LastFreeCoinsButtonClick;
    private float timeRemaining;
    /// <summary>
    /// Set when the prompt is shown so that one coin increase prompts only once; cleared when the
    /// button becomes ready again.
    /// </summary>
    private bool done;

    // Start is called before the first frame update
    void Start()
    {
        coinsCount = GameManager.instance.coinsCount;
        done = false;
        transform.GetChild(0).GetChild(1).GetComponent<Text>().text = SaveAndLoad.savedGame[0].CollectedCoins + string.Empty;

        if (FreeCoinsButton)
        {
            timerText = FreeCoinsButton.transform.Find("Timer").gameObject.GetComponent<Text>();
        }
        else
        {
            Debug.Log("Free Coins Button Not Set!");
        }

        if (!IsFreeCoinButtonReady())
        {
            FreeCoinsButton.GetComponent<Button>().interactable = false;
            FreeCoinsButton.transform.Find("Timer").gameObject.SetActive(true);
            FreeCoinsButton.transform.Find("AdIcon").gameObject.SetActive(false);

        }
        else
        {
            FreeCoinsButton.transform.Find("Timer").gameObject.SetActive(false);
            FreeCoinsButton.transform.Find("AdIcon").gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

        //get reward then prompt
        if ((GameManager.instance.coinsCount > coinsCount) && !done)
        {
            transform.GetChild(0).GetChild(1).GetComponent<Text>().text = SaveAndLoad.savedGame[0].CollectedCoins + string.Empty;
            // The baseline is reset from the saved total, so the next prompt needs GameManager's
            // count to exceed that value.
            coinsCount = SaveAndLoad.savedGame[0].CollectedCoins;

            //sound

            if (SoundManager.instance.audioSound)
            {
                AudioSource.PlayClipAtPoint(RewardedPromptSound, transform.position);
            }

            if (!SoundManager.instance.IsMusicMuted())
            {
                SoundManager.instance.PauseBackgroundMusic();
            }

            showRewardCoinsPrompt();

            setFreeCoinClick();
        }


        // Only a disabled button is checked, so the timer text updates every frame during the
        // cooldown and the button flips back exactly when it becomes ready.
        if (!FreeCoinsButton.GetComponent<Button>().IsInteractable())
        {
            if (IsFreeCoinButtonReady())
            {
                FreeCoinsButton.GetComponent<Button>().interactable = true;
                FreeCoinsButton.transform.Find("Timer").gameObject.SetActive(false);
                FreeCoinsButton.transform.Find("AdIcon").gameObject.SetActive(true);
                done = false;
            }
            else
            {
                timeRemaining = TimeRemainingForButtonActive();

                // Whole seconds are split into hours, minutes and seconds; for example, 3725.4 s
                // becomes 1h 02m 05s.
                timer = ((int)timeRemaining / 3600).ToString() + "h " +
                                    ((int)timeRemaining % 3600 / 60).ToString("00") + "m " +
                                    ((int)timeRemaining % 60).ToString("00") + "s";

                timerText.text = timer;
            }
        }
    }

    private void setFreeCoinClick()
    {
        FreeCoinsButton.GetComponent<Button>().interactable = false;
        FreeCoinsButton.transform.Find("Timer").gameObject.SetActive(true);
        FreeCoinsButton.transform.Find("AdIcon").gameObject.SetActive(false);

        // DateTime ticks are 100-nanosecond units; TimeRemainingForButtonActive later subtracts
        // this saved value from the current ticks.
        SaveAndLoad.SetLastTimeFreeCoinsButtonClick((ulong)System.DateTime.Now.Ticks);

    }

    private bool IsFreeCoinButtonReady()
    {
        // Ready only once the remaining time is negative, that is, once strictly more than the
        // wait has passed.
        if (TimeRemainingForButtonActive() < 0)
        {
            return true;
        }
        return false;
    }

    private float TimeRemainingForButtonActive()
    {
        diff = (ulong)System.DateTime.Now.Ticks - SaveAndLoad.savedGame[0].LastFreeCoinsClick;
        ulong msSinceClick = diff / System.TimeSpan.TicksPerMillisecond;
        // Remaining seconds: 1200 ms after the click gives (3000 - 1200) / 1000 = 1.8 s, and the
        // result goes negative once the wait is over.
        return (msToWaitForFreeCoinsButtonActive - msSinceClick) / 1000.0f;
    }

    public void showRewardCoinsPrompt()
    {
        RewardPrompt.SetActive(true);

        for (int i = 0; i < RewardPrompt.transform.childCount; i++)
        {
            RewardPrompt.transform.GetChild(i).gameObject.SetActive(false);
        }
        // Only the prompt's first child stays visible.
        RewardPrompt.transform.GetChild(0).gameObject.SetActive(true);

        done = true;
    }

    public void HidePrompt()
    {
        // Hide is invoked by name 0.3 s later, so renaming Hide breaks this call.
        Invoke("Hide", 0.3f);
    }

    private void Hide()
    {
        if (!SoundManager.instance.IsMusicMuted())
        {
            SoundManager.instance.UnPauseBackgroundMusic();
        }
        RewardPrompt.SetActive(false);
    }
}
