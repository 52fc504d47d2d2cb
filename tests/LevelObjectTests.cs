/*
 * Builds each level object with GameScenes at a fixed spot near the player's start, moves the
 * player with held keys or by placing P, and checks the state changes each object makes and when
 * it makes them. Shots come either from pressing X for one frame or from instantiating the
 * player's power1 prefab with a set velocity. Fixed Step and Run counts decide the timing, so the
 * coordinates and frame counts are tied to each other.
 */
using UnityEngine;
using Xunit;

public class LevelObjectTests
{
    static Transform P => GameScenes.Player.transform;

    [Fact]
    public void DoorButtonOpensTheDoorAndClosesItLater()
    {
        Play.Scene();
        var door = GameScenes.DoorButton(-3, -6).door;
        // Holding left for 100 steps walks over the button at x = -3 and on through the door at x
        // = -6; x < -6.5 shows the opened door let the player through.
        Play.Hold(KeyCode.LeftArrow, 100);
        Assert.Equal(new[] { "open" }, door.GetComponent<Animator>().triggers);
        Assert.False(door.GetComponent<BoxCollider2D>().enabled);
        Assert.True(P.position.x < -6.5f);
        // Two seconds later the door plays close and its collider is on again, so the button's
        // effect is only temporary.
        Host.Run(2);
        Assert.Equal(new[] { "open", "close" }, door.GetComponent<Animator>().triggers);
        Assert.True(door.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void SecretAreaNotifiesOnce()
    {
        Play.Scene();
        GameScenes.SecretArea(-3, 0.5f);
        var note = GameScenes.MainCamera.GetComponent<PauseScript>().notifyText;
        Play.Hold(KeyCode.LeftArrow, 50);
        Assert.True(note.gameObject.activeSelf);
        Assert.Equal("Secret Area!", note.text);
        // Run(2) lets the note hide; walking back right across the area, with x > -2.5 showing it
        // was crossed, does not show it again.
        Host.Run(2);
        Play.Hold(KeyCode.RightArrow, 50);
        Assert.True(P.position.x > -2.5f);
        Assert.False(note.gameObject.activeSelf);
    }

    [Fact]
    public void BreakableWallBreaksOnTheHitAfterItsHealthIsGone()
    {
        Play.Scene();
        var wall = GameScenes.Breakable(-3);
        // The wall is still up before each of the four shots and gone after the fourth, so three
        // hits use up its health and the fourth breaks it.
        for (int i = 0; i < 4; i++)
        {
            Assert.True(wall.activeSelf);
            Play.Hold(KeyCode.X, 1);
            Host.Step(30);
        }
        Assert.False(wall.activeSelf);
        var stones = GameObject.Find("Stones(Clone)");
        // The debris spawns at the wall's x with y = 1.3 and is removed within two seconds.
        Assert.Equal(new Vector3(-3, 1.3f, 0), stones.transform.position);
        Host.Run(2);
        Assert.False(stones);
        var arrowWall = GameScenes.Breakable(-6);
        // A second wall at x = -6 is broken by GameScenes.Pelt with an Arrow shot on ArrowLayer
        // and a count of 3.
        GameScenes.Pelt(arrowWall, GameScenes.Shot("Arrow", 1, GameScenes.ArrowLayer), 3);
        Assert.False(arrowWall.activeSelf);
    }

    [Fact]
    public void BubbleTrapsThePlayerAndAShotFreesHim()
    {
        Play.Scene();
        var player = GameScenes.Player;
        var cam = GameScenes.MainCamera.GetComponent<CameraFollow>();
        GameScenes.BubbleCreator(0, -1.5f);
        // The creator sits just under the player, so after 3.3 s the bubble has caught the player:
        // the player object is inactive, the camera follows the bubble and music is paused.
        Host.Run(3.3f);
        var bubble = GameObject.Find("Bubble(Clone)");
        Assert.False(player.activeSelf);
        Assert.Same(bubble.transform, cam.targetObject);
        Assert.True(SoundManager.instance.IsMusicPaused());
        Host.Step(25);
        // After 25 steps the player's y matches the bubble's to one decimal place, so the hidden
        // player moves along with the bubble.
        Assert.Equal(bubble.transform.position.y, P.position.y, 1);

        // The shot is spawned by hand because the trapped player is inactive; it starts two units
        // right of the bubble and moves left into it.
        var shot = Object.Instantiate(player.GetComponent<OruController>().power1, bubble.transform.position + Vector3.right * 2, Quaternion.identity);
        shot.GetComponent<Rigidbody2D>().velocity = new Vector2(-10, 0);
        Host.Step(15);
        Assert.True(player.activeSelf);
        Assert.False(bubble.activeSelf);
        Assert.Same(P, cam.targetObject);
        Assert.False(SoundManager.instance.IsMusicPaused());
        Assert.Equal("pop", AudioSource.lastClipAtPoint.name);
    }

    [Fact]
    public void ShotBurstsAFreeBubble()
    {
        Play.Scene();
        GameScenes.BubbleCreator(-3, -1.5f);
        // With the creator at x = -3 the bubble forms away from the player, so the shot bursts it
        // without trapping or freeing anyone.
        Host.Run(3.5f);
        var bubble = GameObject.Find("Bubble(Clone)");
        Play.Hold(KeyCode.X, 1);
        Host.Step(15);
        Assert.Contains("burst", bubble.GetComponent<Animator>().triggers);
        Assert.False(bubble.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal("pop", AudioSource.lastClipAtPoint.name);
        Assert.True(GameScenes.Player.activeSelf);
        // The bubble object is destroyed within the 15 steps after its burst trigger.
        Host.Step(15);
        Assert.False(bubble);
    }

    [Fact]
    public void ShotMagicPlatformTurnsSolid()
    {
        Play.Scene();
        var creator = GameScenes.MagicPlatformCreator(-3, -1.5f);
        Host.Run(3.24f);
        Play.Hold(KeyCode.X, 1);
        Host.Step(15);
        // Hitting the creator destroys it and leaves a Platform clone at the same x; the test
        // accepts its y anywhere from -0.2 to 0.6.
        Assert.False(creator);
        var platform = GameObject.Find("Platform(Clone)");
        Assert.Equal(-3, platform.transform.position.x);
        Assert.InRange(platform.transform.position.y, -0.2f, 0.6f);
    }

    [Fact]
    public void MovingPlatformCarriesItsRider()
    {
        Play.Scene();
        var mp = GameScenes.MovingPlatform(-5, 1.5f);
        mp.horizontal = true;
        mp.range = 2;
        // Placing the player 0.8 above the platform lets it land; after five steps the player's
        // transform is parented to the platform.
        P.position = new Vector3(-5, 2.3f, 0);
        Host.Step(5);
        Assert.Same(mp.transform, P.parent);
        float dx = P.position.x - mp.transform.position.x;
        Host.Step(20);
        // The player's offset from the platform stays the same over 20 steps and x passes -4, so
        // the platform has moved the rider with it; jumping clears the parent.
        Assert.Equal(dx, P.position.x - mp.transform.position.x, 3);
        Assert.True(P.position.x > -4f);
        Play.Hold(KeyCode.Space, 10);
        Assert.Null(P.parent);
    }

    [Fact]
    public void AppearPlatformFadesInWhileThePlayerIsUnder()
    {
        Play.Scene();
        var sprite = GameScenes.AppearPlatform(-4, 1.5f).GetComponent<SpriteRenderer>();
        Host.Step(1);
        Assert.Equal(0, sprite.color.a);
        Play.Hold(KeyCode.LeftArrow, 35);
        Host.Step(40);
        // The alpha is allowed up to 1.03, so a fade that slightly overshoots 1 still passes.
        Assert.InRange(sprite.color.a, 1f, 1.03f);
        Play.Hold(KeyCode.RightArrow, 40);
        Assert.Equal(0, sprite.color.a);
    }

    [Fact]
    public void ObjectProducerShowsItsObjectsOnEntry()
    {
        Play.Scene();
        GameObject a = GameScenes.Chick(-7, 0), b = GameScenes.Chick(-8, 0);
        GameScenes.ObjectProducer(-3, a, b);
        Host.Step(1);
        // One step after the producer is built, both chicks have been hidden, and walking into it
        // at x = -3 shows them again.
        Assert.False(a.activeSelf || b.activeSelf);
        Play.Hold(KeyCode.LeftArrow, 40);
        Assert.True(a.activeSelf && b.activeSelf);
    }

    [Fact]
    public void NimiThoughtShowsThoughtFourThenFive()
    {
        Play.Scene();
        var nt = GameScenes.NimiThought(-3, 4);
        var t = nt.ThoughtCanvas.transform;
        // Left stays pressed from here on: the player is still right of -4.8 after 50 steps while
        // thought 4 shows, then past -5.3 once 1.4 s later thought 5 has replaced it.
        Host.Press(KeyCode.LeftArrow);
        Host.Step(50);
        Assert.True(t.GetChild(4).gameObject.activeSelf);
        Assert.False(t.GetChild(0).gameObject.activeSelf);
        Assert.True(P.position.x > -4.8f);
        Host.Run(1.4f);
        Assert.False(t.GetChild(4).gameObject.activeSelf);
        Assert.True(t.GetChild(5).gameObject.activeSelf);
        Assert.True(P.position.x < -5.3f);
        Host.Run(1.5f);
        Assert.False(t.GetChild(5).gameObject.activeSelf);
    }
}
