/*
 * Handles a menu button whose first child is a pop-out panel: each click flips that panel on or
 * off, the social buttons open a fixed web page and then close the panel, and the sound and music
 * buttons forward to SoundManager.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class MainScreenButton : MonoBehaviour {

    Button button
    {
        // Looked up on each access rather than cached; RequireComponent guarantees a Button is
        // present.
        get { return GetComponent<Button>(); }
    }

    // Use this for initialization
    void Start () {
        button.onClick.AddListener(() => toggleIcons());
    }

    void toggleIcons()
    {
        if(transform.GetChild(0).gameObject.active)
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    public void FacebookButton()
    {
        Application.OpenURL("https://www.facebook.com/samplegames/");
        transform.GetChild(0).gameObject.SetActive(false);
    }

    public void TwitterButton()
    {
        Application.OpenURL("https://twitter.com/samplegames");
        transform.GetChild(0).gameObject.SetActive(false);
    }

    public void InstagramButton()
    {
        Application.OpenURL("https://instagram.com/samplegames/");
        transform.GetChild(0).gameObject.SetActive(false);
    }

    public void ToggleSound()
    {
        SoundManager.instance.ToggleGameSound();
    }

    public void ToggleMusic()
    {
        SoundManager.instance.ToggleGameMusic();
    }
}
