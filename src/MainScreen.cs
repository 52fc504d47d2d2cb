/*
 * Drives the main menu: the last child of this object is a prompt panel, and Escape swaps between
 * showing only that panel and showing everything except it. Start begins in the non-prompt state
 * and hides the remove-ads button when the first save slot has ads removed. Every frame the music
 * and sound cancel icons are refreshed from SoundManager's current state.
 */
using UnityEngine;

public class MainScreen : MonoBehaviour {
    public GameObject MusicCancelIcon;
    public GameObject AudioCancelIcon;
    public GameObject RemoveAdButton;

    // Use this for initialization
    private void Start () {
        HidePrompt();
        if (SaveAndLoad.savedGame[0].removeAds)
        {
            RemoveAdButton.SetActive(false);
        }
    }
	
	// Update is called once per frame
	private void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Only the last child's state is read, so the toggle relies on the prompt staying the
            // last child in the hierarchy.
            if (transform.GetChild(transform.childCount - 1).gameObject.active)
            {
                HidePrompt();
            }
            else
            {
                ShowPrompt();
            }
        }
        setCancelIconOnSettings();
    }

    private void setCancelIconOnSettings()
    {
        if (SoundManager.instance.IsMusicMuted())
        {
            MusicCancelIcon.SetActive(true);
        }
        else
        {
            MusicCancelIcon.SetActive(false);
        }

        if (!SoundManager.instance.audioSound)
        {
            AudioCancelIcon.SetActive(true);
        }
        else
        {
            AudioCancelIcon.SetActive(false);
        }
    }

    private void ShowPrompt()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
         transform.GetChild(transform.childCount - 1).gameObject.SetActive(true);
    }

    public void HidePrompt()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
         transform.GetChild(transform.childCount - 1).gameObject.SetActive(false);
    }

    public void ExitApplication()
    {
        Application.Quit();
    }
}
