//Description: This class manages the source of the background game music by only allowing one instance of the game music to play; switch between multiple songs as you see fit. 
//Another advantage of using this class is that you can call these methods from any script in the game by using a singleton pattern. 
//A singleton pattern allows components of an application to easily share the same service without having to create them several times.

using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance = null;                     //Allows other scripts to call functions from SoundManager.  
    public float lowPitchRange = .95f;              //The lowest a sound effect will be randomly pitched.
    public float highPitchRange = 1.05f;            //The highest a sound effect will be randomly pitched.
    public bool audioSound = true;
    public bool unPauseBool = true;

    private bool muteBackMusic = false;
    private AudioSource musicSource;                 //The audio source which plays the music.

	public AudioClip mainScreenMusic;
    public AudioClip storyMusic;
    public AudioClip nimiWizardMusic;
    public AudioClip[] levelMusics;


	bool musicStarted = false;
	int level = 0;
	private bool isMusicPausedBool = false;


	void Awake ()
    {
        // A duplicate destroys its GameObject, but the rest of Awake still runs on it before the
        // end of the frame.
        if (instance == null) //Check if there is already an instance of SoundManager
            instance = this;    //if not, set it to this.
        else if (instance != this)         //If instance already exists:
            Destroy (gameObject);    //Destroy this, this enforces our singleton pattern so there can only be one instance of SoundManager.

		musicSource = GetComponent<AudioSource>();

        DontDestroyOnLoad(gameObject); //Set SoundManager as DontDestroyOnLoad so it won't be destroyed upon reloading the scene.
    }

	void InitSoundAndMusic () {
		// Reads the level from the singleton, so it works even when called on a duplicate.
		if (instance.level < 2) {
			instance.musicSource.clip = mainScreenMusic;

			instance.musicSource.Play();
			isMusicPausedBool = false;

		}
	}

	/* Play the main screen music */	
	public void SetMainScreenMusic() {
		instance.musicSource.loop = true;
		instance.musicSource.clip = mainScreenMusic;

		instance.musicSource.Play();
		isMusicPausedBool = false;
	}


	// lvl from 2 to 12
	public void SetLevelMusic(int lvl) {
		musicStarted = true;
		// Each music clip covers two levels; levelMusics needs at least five entries. Levels
		// outside 2 to 12 keep the current clip and restart it.
		if (lvl == 2 || lvl == 3) {
			musicSource.clip = levelMusics[0];
		} else if (lvl == 4 || lvl == 5) {
			musicSource.clip = levelMusics[1];
		} else if (lvl == 6 || lvl == 7) {
			musicSource.clip = levelMusics[2];
		} else if (lvl == 8 || lvl == 9) {
			musicSource.clip = levelMusics[3];
		} else if (lvl == 10 || lvl == 11) {
			musicSource.clip = levelMusics[4];
		}

		// Level 12 plays the story music once without looping.
		if (lvl == 12) {
			musicSource.clip = storyMusic;
			musicSource.loop = false;
			musicSource.Play ();
			isMusicPausedBool = false;
		} else {
			musicSource.loop = true;
			musicSource.Play ();
			isMusicPausedBool = false;
		}
	}

    public void AddLoopMusic() {
	}

    public bool ToggleGameMusic () {
        muteBackMusic = !muteBackMusic;
        // muteBackMusic is the user's preference; Mute and UnMute leave it alone when it is set.
        musicSource.mute = muteBackMusic;
        return muteBackMusic;
    }

    public bool ToggleGameSound()
    {
        audioSound = !audioSound;
        return audioSound;
    }

    public void Mute () {
        // Temporary mute, for example during an ad, applies only when the user has not muted
        // music.
        if (!muteBackMusic) {
            musicSource.mute = true;
        }   
    }

    public void UnMute() {
        if (!muteBackMusic) {
            musicSource.mute = false;
        }   
    }

    public bool IsMusicMuted () {
        if (muteBackMusic) {
            // Reapplies the user's mute in case another call cleared the source's mute.
            musicSource.mute = true;
            return true;
        }
        return false;
    }

    public void UnPauseBackgroundMusic() {
        // unPauseBool lets other code block resuming; the paused flag stays true while it is
        // false.
        if (unPauseBool) {
            musicSource.UnPause();
            isMusicPausedBool = false;
        }
    }

    public void PauseBackgroundMusic() {
        isMusicPausedBool = true;
        musicSource.Pause();
    }

    public bool IsMusicPaused() {
        return isMusicPausedBool;
    }

    public void playNimiWizardMusic() {
        musicSource.clip = nimiWizardMusic;
        musicSource.loop = true;
        musicSource.Play ();
        isMusicPausedBool = false;
    }
}
