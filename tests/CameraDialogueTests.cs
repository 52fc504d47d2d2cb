/*
 * Drives a played scene through the Host and Play helpers and checks the camera, background, sky,
 * hint and dialogue scripts by what they leave behind: transforms, UI fields, animator flags,
 * Host.log and the active scene index. Each test builds its scene with Play.Scene, adds the pieces
 * it needs through GameScenes, then alternates key presses and steps with assertions. The static
 * shortcuts re-read GameScenes on every access, and buttons are clicked by invoking their onClick
 * listeners directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CameraDialogueTests
{
    /// <summary>
    /// These getters hold no cache, so they always point at the player and camera of the scene the
    /// running test has just built.
    /// </summary>
    static Transform P => GameScenes.Player.transform;
    static Transform C => GameScenes.MainCamera.transform;
    static CameraFollow F => C.GetComponent<CameraFollow>();
    static float Size => C.GetComponent<Camera>().orthographicSize;
    static OruController Oru => P.GetComponent<OruController>();
    static PauseScript Hints => C.GetComponent<PauseScript>();

    [Fact]
    public void CameraFollowsZoomsHoldsOnDeathAndShakes()
    {
        Play.Scene();
        var bg = GameScenes.Background().transform;
        Host.Press(KeyCode.RightArrow);
        Host.Step(30);
        // The camera trails the player. After 30 steps of running right it has passed x = 1 but
        // still sits at least half a unit behind the player.
        Assert.InRange(C.position.x, 1f, P.position.x - 0.5f);
        // The rest size is 5, as checked after the revive, so a size above 5.5 shows the camera
        // zooms out while the player moves.
        Assert.True(Size > 5.5f);
        Host.Step(140);
        Host.Release(KeyCode.RightArrow);
        Host.Step(110);
        // Running on and then letting go ends in death: the follow script flags it and shows both
        // the death screen and the revive button.
        Assert.True(F.playerDead && F.deathScreen.activeSelf && F.reviveButton.gameObject.activeSelf);
        var held = C.position;
        Host.Step(5);
        // While the player is dead the camera holds still; vector equality in Assert.Equal goes
        // through Equals, so this allows the 1e-5 tolerance of ==.
        Assert.Equal(held, C.position);
        F.reviveButton.onClick.Invoke();
        Host.Step(100);
        Assert.False(F.deathScreen.activeSelf);
        // After the revive the camera is centred on the player again to three decimals and back to
        // size 5 to one decimal.
        Assert.Equal(P.position.x, C.position.x, 3);
        Assert.Equal(5f, Size, 1);
        // After a revive the background starts over from the player.
        Assert.Equal(P.position.x, bg.position.x, 1);
        var rest = C.position;
        // Setting shake directly starts one shake. The next step moves the camera by a non-zero
        // offset of at most 0.1 on x and y, and within 15 more steps shake clears and the camera
        // is back within 0.01 of where it was.
        F.shake = true;
        Host.Step(1);
        var d = C.position - rest;
        Assert.True(d != Vector3.zero && Mathf.Abs(d.x) <= 0.1f && Mathf.Abs(d.y) <= 0.1f);
        Host.Step(15);
        Assert.False(F.shake);
        Assert.True(Vector3.Distance(rest, C.position) < 0.01f);
    }

    [Fact]
    public void BossCameraHoldsItsViewUntilTheBossDies()
    {
        Play.Scene();
        var zone = GameScenes.BossCamera(-8, 0, new Vector3(-8, 1, -10));
        Host.Step(1);
        // One step in, the camera is still following because the player has not yet reached the
        // zone.
        Assert.True(F.follow);
        Play.Hold(KeyCode.LeftArrow, 20);
        Assert.False(F.follow);
        Assert.True(Oru.finalBoss);
        // Walking into the zone stops following, sets finalBoss on the player and sets the size to
        // exactly 4.2.
        Assert.Equal(4.2f, Size);
        Host.Step(200);
        Assert.Equal(-8f, C.position.x, 0);
        // Precision 0 only asks that x rounds to -8; z must match the zone's view position of -10
        // exactly.
        Assert.Equal(-10f, C.position.z);
        zone.enemyAlive = false;
        Host.Step(100);
        // Clearing enemyAlive removes the zone; a destroyed object tests false, and the camera
        // goes back to the player at size 5.
        Assert.False(zone);
        Assert.Equal(P.position.x, C.position.x, 1);
        Assert.Equal(5f, Size, 1);
    }

    [Fact]
    public void CameraViewFreezesTheBackgroundWhileThePlayerIsNear()
    {
        Play.Scene();
        var zone = GameScenes.CameraView(-8, 0, new Vector3(-8, 1, -10));
        var bg = GameScenes.Background().transform;
        Play.Hold(KeyCode.LeftArrow, 20);
        // Unlike the boss camera, this zone also leaves resetEnvPosition false, and the background
        // stops where it was.
        Assert.True(!F.follow && Oru.finalBoss && !Oru.resetEnvPosition);
        var frozen = bg.position;
        Play.Hold(KeyCode.LeftArrow, 10);
        Assert.Equal(frozen, bg.position);
        // The camera's y lies between 0.3 and 1 here, on its way toward the view position's y of
        // 1.
        Assert.InRange(C.position.y, 0.3f, 1f);
        Host.Press(KeyCode.RightArrow);
        while (!F.follow) Host.Step(1);
        float left = P.position.x;
        Play.Hold(KeyCode.RightArrow, 5);
        Assert.True(Oru.resetEnvPosition && Oru.finalBoss);
        Host.Step(100);
        // Once the player moves away from the zone, the background resumes from its frozen x at
        // two thirds of the player's travel: if the player has gone 3 units right of left, the
        // background sits 2 units right of frozen.
        Assert.Equal(frozen.x + (P.position.x - left) * 2 / 3, bg.position.x, 2);
        zone.enemyAlive = false;
        Host.Step(1);
        // With the enemy gone, one step is enough to clear finalBoss and remove the zone.
        Assert.False(Oru.finalBoss);
        Assert.False(zone);
    }

    [Fact]
    public void BossFollowerSticksToItsBodyAndGoesWithIt()
    {
        Play.Scene();
        var chick = GameObject.Find("Chick");
        var bar = GameScenes.Obj("BossBar").AddComponent<bossfollow>();
        bar.body = chick;
        Host.Step(30);
        // The chick has walked off its start at x = 20, so the matching positions below show the
        // bar follows a body that moves.
        Assert.NotEqual(20f, chick.transform.position.x);
        Assert.Equal(chick.transform.position, bar.transform.position);
        Object.Destroy(chick);
        Host.Step(2);
        // Once its body is destroyed, the follower removes its own object within two steps.
        Assert.False(bar.gameObject);
    }

    [Fact]
    public void BackgroundTrailsThePlayer()
    {
        Play.Scene();
        var bg = GameScenes.Background().transform;
        Play.Hold(KeyCode.RightArrow, 20);
        // Twenty steps in, the background is still catching up: above 0.1 but more than 0.1 short
        // of two thirds of the player's x.
        Assert.InRange(bg.position.x, 0.1f, P.position.x * 2 / 3 - 0.1f);
        Host.Step(150);
        float x = P.position.x;
        // Once settled it sits exactly at two thirds of the player's x, with y 0.1 and z 0; a
        // player at x = 6 puts it at (4, 0.1, 0).
        Assert.Equal(new Vector3(x * 2 / 3, 0.1f, 0), bg.position);
    }

    [Fact]
    public void SkyScrollsWithTimeOnItsSortingLayer()
    {
        Play.Scene();
        var sky = GameScenes.Sky("Far");
        var plain = GameScenes.Sky("");
        Host.Step(50);
        // The texture offset is 0.1 times Time.time less 0.02, so at Time.time 1.0 it reads 0.098.
        Assert.Equal((Time.time - 0.02f) * 0.1f, sky.GetComponent<Renderer>().material.mainTextureOffset.x, 4);
        Assert.Equal(("Far", -2), (sky.MyRenderer.sortingLayerName, sky.MyRenderer.sortingOrder));
        // A sky given the layer name "Far" renders on that layer at order -2, while an empty name
        // leaves the Default layer and order 0.
        Assert.Equal(("Default", 0), (plain.MyRenderer.sortingLayerName, plain.MyRenderer.sortingOrder));
    }

    [Fact]
    public void NoticesAndCommandsShowForAWhile()
    {
        Play.Scene();
        GameScenes.Hint(1, 0, "Go!");
        Host.Press(KeyCode.RightArrow);
        Host.Step(10);
        // The command text shows as soon as the player reaches the hint, within 10 steps.
        Assert.True(Hints.commandText.gameObject.activeSelf);
        Assert.Equal("Go!", Hints.commandText.text);
        Host.Step(50);
        Host.Release(KeyCode.RightArrow);
        // Sixty steps of running reach a checkpoint, which writes its notice.
        Assert.Equal("Checkpoint!", Hints.notifyText.text);
        Host.Step(80);
        Assert.True(Hints.notifyText.gameObject.activeSelf);
        Host.Step(18);
        // The notice is still up 80 steps later and gone by 98, while the command text outlasts it
        // by up to 2 more steps.
        Assert.False(Hints.notifyText.gameObject.activeSelf);
        Assert.True(Hints.commandText.gameObject.activeSelf);
        Host.Step(2);
        Assert.False(Hints.commandText.gameObject.activeSelf);
    }

    [Fact]
    public void HintBlinksLeftAndRightUntilRightIsClicked()
    {
        Play.Scene();
        var hint = GameScenes.Hint(-1, 1, "Run!");
        Play.Hold(KeyCode.LeftArrow, 15);
        Assert.Equal("Run!", Hints.commandText.text);
        var blinks = new[] { hint.Left, hint.Right, hint.Jump }.Select(b => b.GetComponent<ControlButtonBlink>()).ToArray();
        // Hint type 1 blinks the left and right buttons but not jump, and the blinking right
        // button is scaled away from one.
        Assert.Equal(new[] { true, true, false }, blinks.Select(b => b.startBlink));
        Assert.NotEqual(Vector3.one, hint.Right.transform.localScale);
        hint.Right.GetComponent<Button>().onClick.Invoke();
        Host.Step(1);
        Assert.False(blinks[0].startBlink || blinks[1].startBlink);
        Assert.Equal(Vector3.one, hint.Right.transform.localScale);
        // After the right button is clicked, both blinks stop, the scale returns to one and the
        // button's normal colour is left at alpha 0.235.
        Assert.Equal(0.235f, hint.Right.GetComponent<Button>().colors.normalColor.a);
    }

    [Fact]
    public void RightAndJumpHintStopsOnlyOnJump()
    {
        Play.Scene();
        var hint = GameScenes.Hint(-1, 4, "");
        Play.Hold(KeyCode.LeftArrow, 15);
        // An empty command string keeps the command text hidden even though the hint starts.
        Assert.False(Hints.commandText.gameObject.activeSelf);
        var right = hint.Right.GetComponent<ControlButtonBlink>();
        var jump = hint.Jump.GetComponent<ControlButtonBlink>();
        hint.Right.GetComponent<Button>().onClick.Invoke();
        // No step runs between click and check, so these effects happen inside the click
        // listeners. Clicking right stops nothing for hint type 4.
        Assert.True(right.startBlink && jump.startBlink);
        hint.Jump.GetComponent<Button>().onClick.Invoke();
        Assert.False(right.startBlink || jump.startBlink);
    }

    /// <summary>
    /// Places the old man at x -3 with the given sentences, walks left for 40 steps into him and
    /// returns the first dialogue manager found.
    /// </summary>
    static DialogueManager Talk(params string[] sentences)
    {
        GameScenes.OldMan(-3, sentences);
        Play.Hold(KeyCode.LeftArrow, 40);
        return Object.FindObjectOfType<DialogueManager>();
    }

    /// <summary>
    /// Clicks the child named "Continue" and then steps the given number of frames; with 0 the
    /// check sees the state right after the click.
    /// </summary>
    static void Next(DialogueManager dm, int frames)
    {
        dm.transform.Find("Continue").GetComponent<Button>().onClick.Invoke();
        Host.Step(frames);
    }

    [Fact]
    public void OldManTalksWithNimiThenScene12LoadsScene2WithNoAd()
    {
        Play.Scene(12);
        var dm = Talk("Hello", "0Hi", "Take it", "Go");
        var music = SoundManager.instance.GetComponent<AudioSource>();
        // The walk stops the player between x -2.6 and -2, just right of the old man at -3.
        Assert.InRange(P.position.x, -2.6f, -2f);
        Assert.Equal(("Old Man", "Hello"), (dm.nameText.text, dm.dialogueText.text));
        Assert.True(dm.animator.GetBool("isOpen") && !Hints.controls.activeSelf);
        Assert.True(music.isPlaying && music.clip.name == "nimiWizardMusic");
        Next(dm, 0);
        // A sentence starting with "0" is spoken by Nimi with the 0 removed, and it types one
        // letter at a time: "H" right after the click, "Hi" two steps later.
        Assert.Equal(("Nimi", "H"), (dm.nameText.text, dm.dialogueText.text));
        Assert.True(dm.nimi.activeSelf);
        Host.Step(2);
        Assert.Equal("Hi", dm.dialogueText.text);
        float y = P.position.y;
        Next(dm, 7);
        // The third sentence lifts the player by 1.2 within 7 steps, fires the powerup trigger and
        // plays the powerUp clip.
        Assert.Equal(y + 1.2f, P.position.y, 2);
        Assert.Equal("powerup", P.GetComponent<Animator>().triggers.Last());
        Assert.Equal("powerUp", AudioSource.lastClipAtPoint.name);
        Next(dm, 3);
        Next(dm, 1);
        Assert.False(dm.animator.GetBool("isOpen"));
        Assert.True(Hints.controls.activeSelf);
        Host.Run(2);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        // The ad stub logs a line starting "Ad shown" on every Show, so none here means that scene
        // 12's move to scene 2 never shows an ad.
        Assert.DoesNotContain(Host.log, l => l.StartsWith("Ad shown"));
        Assert.Equal("levelMusic1", music.clip.name);
    }

    [Fact]
    public void OldManTalksOnceAndOtherScenesGoOn()
    {
        Play.Scene();
        var dm = Talk("Hello");
        // Outside scene 12 the talk pauses the music rather than switching it.
        Assert.True(SoundManager.instance.IsMusicPaused());
        Next(dm, 1);
        Play.Hold(KeyCode.LeftArrow, 40);
        Play.Hold(KeyCode.RightArrow, 60);
        // Walking away and back after the only sentence does not reopen the dialogue.
        Assert.False(dm.animator.GetBool("isOpen"));
        Host.Run(2);
        Assert.False(dm.transform.parent.gameObject.activeSelf);
        Assert.False(SoundManager.instance.IsMusicPaused());
        // Two seconds on, the dialogue's parent is inactive, the music plays again and Host.log
        // holds a single line starting with "Scene".
        Assert.Single(Host.log, l => l.StartsWith("Scene"));
    }
}
