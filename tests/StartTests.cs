/*
 * Covers the splash, menu and loading screens, the managers that persist between scenes, the save
 * file, music and ads. Tests reach UI objects by their path under Canvas, count shown ads from
 * Host.log, and change the save through SaveEdit, which edits slot 0 and saves it. Scenes are
 * often reloaded after an edit, and components are looked up again afterwards because the reload
 * creates new objects.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Stats = SaveAndLoad.GameStats;

public class StartTests
{
    static AudioSource Music => SoundManager.instance.GetComponent<AudioSource>();
    static Transform Canvas => GameObject.Find("Canvas").transform;
    static GameObject Part(string path) => Canvas.Find(path).gameObject;
    static void Click(string path) => Part(path).GetComponent<Button>().onClick.Invoke();
    static int AdsShown => Host.log.Count(l => l.StartsWith("Ad shown"));
    static int Scene => SceneManager.GetActiveScene().buildIndex;

    static void SaveEdit(System.Action<Stats> edit)
    {
        // current is pointed at slot 0 itself, so the edit is visible through both Stats.current
        // and savedGame[0] before Save runs.
        Stats.current = SaveAndLoad.savedGame[0];
        edit(Stats.current);
        SaveAndLoad.Save();
    }

    [Fact]
    public void ManagersSurviveScenesAndTheSaveIsLoaded()
    {
        Play.Scene(0);
        var gm = GameManager.instance;
        var sm = SoundManager.instance;
        Assert.True(SaveAndLoad.savedGame[0].firstTime);
        // After loading, the live stats are a separate object from slot 0, which is why SaveEdit
        // repoints current before editing.
        Assert.NotSame(Stats.current, SaveAndLoad.savedGame[0]);
        SceneManager.LoadScene(1);
        Host.Step(2);
        SceneManager.LoadScene(0);
        Host.Step(2);
        Assert.Equal(0, Scene);
        // After going to scene 1 and back, both managers are the same instances and only one of
        // each exists.
        Assert.Same(gm, GameManager.instance);
        Assert.Same(sm, SoundManager.instance);
        Assert.Single(Object.FindObjectsOfType<GameManager>());
        Assert.Single(Object.FindObjectsOfType<SoundManager>());

        SaveEdit(s => s.CollectedCoins = 250);
        // Zeroing the copy in memory after saving means the 250 seen after StartGame(1) can only
        // come from reading the save file again.
        SaveAndLoad.savedGame[0].CollectedCoins = 0;
        GameScenes.StartGame(1);
        Host.Step(1);
        Assert.Equal(250, GameManager.instance.coinsCount);
    }

    [Fact]
    public void SplashFadesOutAndInThenLoadsTheMenu()
    {
        Play.Scene(0);
        var curtain = GameObject.Find("Curtain").GetComponent<Image>();
        Host.Step(48);
        // The curtain is about half faded at step 48 and fully clear by step 108; by step 248 it
        // is fading back in while scene 0 is still active, and by step 268 the menu has loaded
        // with its music.
        Assert.Equal(0.5f, curtain.color.a, 2);
        Host.Step(60);
        Assert.True(curtain.color.a <= 0);
        Host.Step(140);
        Assert.Equal(0, Scene);
        Assert.InRange(curtain.color.a, 0.5f, 1f);
        Host.Step(20);
        Assert.Equal(1, Scene);
        Assert.Equal("mainScreenMusic", Music.clip.name);
    }

    [Fact]
    public void LoadTheSceneSetsMusicAndShowsAnAdUnlessCleared()
    {
        Play.Scene(1);
        GameManager.instance.LoadTheScene(3);
        Host.Step(1);
        // Loading scene 3 shows an ad and plays levelMusic1 (3 / 2 = 1, as in the level-music test
        // below).
        Assert.Equal(3, Scene);
        Assert.Equal(1, AdsShown);
        Assert.Equal("levelMusic1", Music.clip.name);
        GameManager.instance.showAd = false;
        GameManager.instance.LoadTheScene(1);
        Host.Step(1);
        // Clearing showAd stops the ad for this load to scene 1; the next load, to scene 2, shows
        // one again.
        Assert.Equal(1, AdsShown);
        Assert.Equal("mainScreenMusic", Music.clip.name);
        GameManager.instance.LoadTheScene(2);
        Host.Step(1);
        Assert.Equal(2, AdsShown);
        SaveAndLoad.RemoveAdsFromGame();
        GameManager.instance.LoadTheScene(1);
        Host.Step(1);
        // With ads removed from the game, this load adds no ad.
        Assert.Equal(1, Scene);
        Assert.Equal(2, AdsShown);
    }

    [Fact]
    public void LoadingLabelCyclesItsDots()
    {
        Play.Scene(0);
        var label = GameObject.Find("Loading").GetComponent<Text>();
        var seen = new System.Collections.Generic.List<string>();
        // Only changes of the label text are recorded, so over 130 steps the list holds the cycle
        // of zero to three dots twice and the start of a third cycle.
        for (int i = 0; i < 130; i++, Host.Step(1))
            if (seen.LastOrDefault() != label.text) seen.Add(label.text);
        Assert.Equal(new[] { "Loading", "Loading.", "Loading..", "Loading...", "Loading", "Loading.", "Loading..", "Loading...", "Loading" }, seen);
    }

    [Fact]
    public void MainScreenPromptAdButtonIconsAndQuit()
    {
        Play.Scene(1);
        GameObject prompt = Part("MainScreen/QuitPrompt"), settings = Part("MainScreen/Settings");
        Assert.False(prompt.activeSelf);
        Play.Hold(KeyCode.Escape, 1);
        Assert.True(prompt.activeSelf);
        Assert.False(settings.activeSelf);
        // A second Escape hides the quit prompt, and the settings panel is active after it.
        Play.Hold(KeyCode.Escape, 1);
        Assert.False(prompt.activeSelf);
        Assert.True(settings.activeSelf);
        Assert.False(Part("MainScreen/Settings/MusicCancelIcon").activeSelf);
        SoundManager.instance.ToggleGameMusic();
        SoundManager.instance.ToggleGameSound();
        // The cancel icons show one step after music and sound are toggled.
        Host.Step(1);
        Assert.True(Part("MainScreen/Settings/MusicCancelIcon").activeSelf);
        Assert.True(Part("MainScreen/Settings/AudioCancelIcon").activeSelf);
        Assert.True(Part("MainScreen/Settings/RemoveAdButton").activeSelf);
        SaveAndLoad.RemoveAdsFromGame();
        SceneManager.LoadScene(1);
        Host.Step(2);
        // The remove-ads button stays visible until ads are removed and the menu is loaded again.
        Assert.False(Part("MainScreen/Settings/RemoveAdButton").activeSelf);
        Play.Hold(KeyCode.Escape, 1);
        Click("MainScreen/QuitPrompt/ExitButton");
        Assert.True(Host.quitRequested);
    }

    [Fact]
    public void MainScreenButtonsToggleIconsOpenLinksAndSound()
    {
        Play.Scene(1);
        var icons = Part("MoreButton/Icons");
        Click("MoreButton");
        Assert.True(icons.activeSelf);
        Click("MoreButton");
        Assert.False(icons.activeSelf);
        foreach (var (name, url) in new[] { ("Facebook", "https://www.facebook.com/samplegames/"),
            ("Twitter", "https://twitter.com/samplegames"), ("Instagram", "https://instagram.com/samplegames/") })
        {
            // Each link button opens its address, which shows up as the last log line, and closes
            // the icon panel.
            Click("MoreButton");
            Click("MoreButton/Icons/" + name);
            Assert.Equal("OpenURL " + url, Host.log.Last());
            Assert.False(icons.activeSelf);
        }
        Click("SoundButton");
        Click("MusicButton");
        Assert.False(SoundManager.instance.audioSound);
        Assert.True(SoundManager.instance.IsMusicMuted());
        Click("MusicButton");
        Assert.False(SoundManager.instance.IsMusicMuted());
    }

    [Fact]
    public void LevelMenuLocksUntilThePreviousLevelIsScored()
    {
        Play.Scene(1);
        LevelMenu l0 = Part("Level0").GetComponent<LevelMenu>(), l1 = Part("Level1").GetComponent<LevelMenu>();
        Assert.Equal("0", l0.Number.text);
        Assert.False(l0.star1.activeSelf);
        Assert.False(l1.Number.gameObject.activeSelf);
        Assert.True(l1.LockedStone.activeSelf);
        // Scoring level 0 unlocks level 1; its three stars are shown from the save even though it
        // has no score.
        SaveEdit(s => { s.ScorePoints[0] = 500; s.LevelStars[0] = 2; s.LevelStars[1] = 3; });
        SceneManager.LoadScene(1);
        Host.Step(2);
        // The reload replaces the menu objects, so the components must be found again.
        l0 = Part("Level0").GetComponent<LevelMenu>();
        l1 = Part("Level1").GetComponent<LevelMenu>();
        Assert.Equal("500", l0.Number.text);
        Assert.Equal(new[] { true, true, false }, new[] { l0.star1, l0.star2, l0.star3 }.Select(g => g.activeSelf));
        Assert.True(l1.Number.gameObject.activeSelf);
        Assert.False(l1.LockedStone.activeSelf);
        Assert.True(l1.star3.activeSelf);
    }

    [Fact]
    public void FreeCoinsRewardThenTheButtonWaits()
    {
        Play.Scene(1);
        var coins = Part("LevelMenuCoins").GetComponent<LevelMenuCoins>();
        var text = Part("LevelMenuCoins/CoinsPanel/CoinsText").GetComponent<Text>();
        var button = Part("FreeCoinsButton").GetComponent<Button>();
        Assert.Equal("0", text.text);
        Assert.True(button.IsInteractable());
        Click("FreeCoinsButton");
        Host.Step(1);
        // One click adds 100 coins, opens the reward panel, pauses music and disables the button
        // with its ad icon hidden.
        Assert.Equal("100", text.text);
        Assert.True(Part("RewardPrompt/RewardPanel").activeInHierarchy);
        Assert.True(SoundManager.instance.IsMusicPaused());
        Assert.False(button.IsInteractable());
        Assert.False(Part("FreeCoinsButton/AdIcon").activeSelf);
        // The sleep lets real time pass before the next step updates the timer text.
        System.Threading.Thread.Sleep(10);
        Host.Step(1);
        Assert.Equal("0h 00m 02s", Part("FreeCoinsButton/Timer").GetComponent<Text>().text);
        Click("RewardPrompt/RewardPanel/RewardOk");
        // The prompt is still up 14 steps after OK and gone by 16, when the music resumes.
        Host.Step(14);
        Assert.True(coins.RewardPrompt.activeSelf);
        Host.Step(2);
        Assert.False(coins.RewardPrompt.activeSelf);
        Assert.False(SoundManager.instance.IsMusicPaused());
        SaveAndLoad.Load();
        SceneManager.LoadScene(1);
        Host.Step(2);
        // After reloading, the 100 coins come back from the save and the button is still waiting.
        Assert.Equal("100", Part("LevelMenuCoins/CoinsPanel/CoinsText").GetComponent<Text>().text);
        button = Part("FreeCoinsButton").GetComponent<Button>();
        Assert.False(button.IsInteractable());
        // Shortening the wait to 1 and sleeping 20 ms lets it expire, so after one step the button
        // is enabled and the ad icon shows.
        Part("LevelMenuCoins").GetComponent<LevelMenuCoins>().msToWaitForFreeCoinsButtonActive = 1;
        System.Threading.Thread.Sleep(20);
        Host.Step(1);
        Assert.True(button.IsInteractable());
        Assert.True(Part("FreeCoinsButton/AdIcon").activeSelf);
    }

    [Fact]
    public void EverySetterPersistsAndForeignFilesAreRefused()
    {
        // The save folder is set directly with no scene started, so only SaveAndLoad runs here.
        var dir = Directory.CreateTempSubdirectory("save").FullName;
        Application.persistentDataPath = dir;
        SaveAndLoad.Load();
        SaveAndLoad.firstTimePlay();
        SaveAndLoad.SetDoNotShowRate();
        SaveAndLoad.SetDoneRating();
        SaveAndLoad.SetLastTimeFreeCoinsButtonClick(42);
        SaveAndLoad.SetintroducedPowerButtonTrue();
        SaveAndLoad.UnlockPower(3);
        SaveAndLoad.UnlockPower(6);
        SaveAndLoad.RemoveAdsFromGame();
        // Clearing savedGame before Load forces every value to come back from the file rather than
        // from memory.
        SaveAndLoad.savedGame = null;
        SaveAndLoad.Load();
        var s = SaveAndLoad.savedGame[0];
        Assert.False(s.firstTime);
        Assert.True(s.DoNotShowRateDialog && s.DoneRating && s.introducedPowerButtonBool && s.removeAds);
        Assert.Equal(42UL, s.LastFreeCoinsClick);
        // Unlocking powers 3 and 6 sets indexes 1 and 4, so index = power - 2.
        Assert.Equal(new[] { false, true, false, false, true }, s.UnlockedPowers);
        Assert.True(SaveAndLoad.IsPowerUnlocked(6));
        Assert.False(SaveAndLoad.IsPowerUnlocked(2));
        // The save folder holds exactly one file; replacing it with a serialized List<string>
        // makes Load throw SerializationException.
        using (var f = File.Create(Directory.GetFiles(dir).Single()))
            new BinaryFormatter().Serialize(f, new System.Collections.Generic.List<string> { "x" });
        Assert.Throws<SerializationException>(SaveAndLoad.Load);
    }

    [Fact]
    public void SoundManagerPicksMusicAndKeepsTheUsersMute()
    {
        Play.Scene(1);
        var sm = SoundManager.instance;
        for (int level = 2; level < 12; level++)
        {
            sm.SetLevelMusic(level);
            // Levels are paired by integer division: 2 and 3 play levelMusic1, up to 10 and 11
            // with levelMusic5, all looping.
            Assert.Equal("levelMusic" + level / 2, Music.clip.name);
            Assert.True(Music.loop && Music.isPlaying);
        }
        sm.SetLevelMusic(12);
        Assert.Equal("storyMusic", Music.clip.name);
        Assert.False(Music.loop);
        sm.playNimiWizardMusic();
        Assert.Equal("nimiWizardMusic", Music.clip.name);
        Assert.True(Music.loop);
        // The user's toggle returns true, and afterwards UnMute leaves the source muted; the
        // second toggle returns false, and from then on Mute and UnMute act directly.
        Assert.True(sm.ToggleGameMusic());
        sm.UnMute();
        Assert.True(Music.mute);
        Assert.False(sm.ToggleGameMusic());
        sm.Mute();
        Assert.True(Music.mute);
        sm.UnMute();
        Assert.False(Music.mute);
        sm.PauseBackgroundMusic();
        sm.unPauseBool = false;
        // With unPauseBool false, UnPauseBackgroundMusic leaves the music paused; it resumes only
        // once the flag is true.
        sm.UnPauseBackgroundMusic();
        Assert.True(sm.IsMusicPaused());
        Assert.False(Music.isPlaying);
        sm.unPauseBool = true;
        sm.UnPauseBackgroundMusic();
        Assert.True(Music.isPlaying);
    }

    [Fact]
    public void AdsReviveRewardCoinsAndAreLogged()
    {
        Play.Scene(2);
        var cam = GameScenes.MainCamera.GetComponent<CameraFollow>();
        var ads = GameScenes.MainCamera.GetComponent<UnityAds>();
        var oru = GameScenes.Player.GetComponent<OruController>();
        foreach (var result in new[] { ShowResult.Finished, ShowResult.Failed, ShowResult.Skipped })
        {
            oru.health = 10;
            cam.playerDead = true;
            Host.Step(1);
            Host.nextAdResult = result;
            cam.reviveButton.onClick.Invoke();
            // A skipped ad leaves the player dead with 10 health; a finished or failed ad revives
            // the player to 70.
            Assert.Equal(result == ShowResult.Skipped, cam.playerDead);
            Assert.Equal(result == ShowResult.Skipped ? 10 : 70, oru.health);
            // Finished is written out and other results use the enum name, so each expected line
            // reads like Analytics Ad Skipped {Type=0, scene=2}; the doubled braces are literal
            // braces.
            Assert.Equal($"Analytics Ad {(result == ShowResult.Finished ? "Finished" : result)} {{Type=0, scene=2}}", Host.log.Last());
        }
        Assert.Contains("Analytics Ad Requested {Type=rewardedVideo, scene=2}", Host.log);
        // A rewarded ad with argument 1 adds 100 coins both to the game count and to the saved
        // slot.
        ads.showRewardedAd(1);
        Assert.Equal(100, GameManager.instance.coinsCount);
        Assert.Equal(100, SaveAndLoad.savedGame[0].CollectedCoins);
        Assert.True(ads.showRewardedAdVideo());
        Assert.Equal("Analytics Ad Finished {Type=-1, scene=2}", Host.log.Last());
        SaveAndLoad.RemoveAdsFromGame();
        int shown = AdsShown;
        // With ads removed, the call shows no ad and the no-argument video call returns false,
        // while the call with 1 still returns true.
        ads.showRewardedAd();
        Assert.False(ads.showRewardedAdVideo());
        Assert.Equal(shown, AdsShown);
        Assert.True(ads.showRewardedAdVideo(1));
    }
}
