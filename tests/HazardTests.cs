/*
 * Drives a started scene with key presses and frame steps, and checks how each hazard and door
 * reacts to the player: damage amounts, knockback, particles, sounds, material swaps, collider
 * toggles and resets. Each test starts with Play.Scene, which gives it a fresh save folder, and
 * then builds hazards with GameScenes at fixed coordinates near the player. Until waits for a
 * condition within a frame budget, and fixed Step and Run counts are used where the assertion is
 * about timing. The static accessors fetch the player's components on every use, so each test
 * reads its own scene's objects.
 */
using Func = System.Func<bool>;
using UnityEngine;
using Xunit;

public class HazardTests
{
    static OruController Oru => GameScenes.Player.GetComponent<OruController>();
    static Rigidbody2D Rb => GameScenes.Player.GetComponent<Rigidbody2D>();
    static GameObject Find(string name) => GameObject.Find(name);

    /// <summary>
    /// Checks done before each step, so a condition that already holds costs no frames; with frames
    /// = 60 it allows 60 steps and fails the assertion at i = 60 if done() is still false.
    /// </summary>
    static void Until(Func done, int frames = 500)
    {
        for (int i = 0; !done(); i++) { Assert.True(i < frames); Host.Step(1); }
    }

    /// <summary>
    /// Sets the transform directly, so the player is moved without walking and the Rigidbody2D
    /// velocity is left as it was.
    /// </summary>
    static void Place(float x, float y) => GameScenes.Player.transform.position = new Vector3(x, y, 0);

    [Fact]
    public void BladeKnocksBackCutsAndFlashes()
    {
        Play.Scene();
        var blade = GameScenes.Blade(-2, 0).GetComponent<Blade>();
        Host.Press(KeyCode.LeftArrow);
        Until(() => Oru.health < 100);
        // These are read on the frame the drop below 100 is first seen: one blade hit costs 10,
        // sets the velocity to exactly (-12, 12), turns the flash on, plays chop and spawns blood.
        Assert.Equal(90, Oru.health);
        Assert.Equal(new Vector2(-12, 12), Rb.velocity);
        Assert.True(Oru.flashActive);
        Assert.Equal("chop", AudioSource.lastClipAtPoint.name);
        Assert.NotNull(Find("BloodParticles(Clone)"));
        // The blade's renderer is on hitMaterial one step after the hit and back on
        // defaultMaterial six steps later, so the blade flash ends somewhere between those two
        // checks.
        Host.Step(1);
        Assert.Same(blade.hitMaterial, blade.GetComponent<SpriteRenderer>().material);
        Host.Step(6);
        Assert.Same(blade.defaultMaterial, blade.GetComponent<SpriteRenderer>().material);
        Host.Run(1);
        Assert.Null(Find("BloodParticles(Clone)"));
    }

    [Fact]
    public void BladeSparesADeadPlayer()
    {
        Play.Scene();
        GameScenes.Blade(13.5f, -10);
        Place(13.5f, 0);
        // The player drops straight down the x = 13.5 shaft onto the blade placed at y = -10; x
        // staying exactly 13.5 and the absence of blood show the blade gave no knockback and no
        // cut.
        Until(() => GameScenes.Player.transform.position.y < -12, 60);
        Assert.Equal(13.5f, GameScenes.Player.transform.position.x);
        Assert.Null(Find("BloodParticles(Clone)"));
    }

    [Fact]
    public void FallingStoneBurstsOnGroundOrOnPlayer()
    {
        Play.Scene();
        var first = GameScenes.FallingStone(-3, 3);
        var second = GameScenes.FallingStone(-6, 3);
        var high = GameScenes.FallingStone(-1.5f, 4.2f).GetComponent<Rigidbody2D>();
        Host.Press(KeyCode.LeftArrow);
        // After 22 steps the first stone is still kinematic, so the player's approach alone has
        // not yet released it; the extra 40 steps of holding left are what make it fall.
        Host.Step(22);
        Assert.True(first.GetComponent<Rigidbody2D>().isKinematic);
        Play.Hold(KeyCode.LeftArrow, 40);
        Assert.False(first.GetComponent<Rigidbody2D>().isKinematic);
        Until(() => first.transform.position == Vector3.zero);
        // Health still at 100 after the first stone bursts shows it landed on the ground, not on
        // the player; the second stone, at x = -6, then lands on the player for 25 damage.
        Assert.Equal(100, Oru.health);
        Assert.NotNull(Find("Dust(Clone)"));
        Assert.True(GameScenes.MainCamera.GetComponent<CameraFollow>().shake);
        Assert.Equal("stone", first.GetComponent<AudioSource>().clip.name);
        Until(() => second.transform.position == Vector3.zero);
        Assert.Equal(75, Oru.health);
        Assert.True(Oru.flashActive);
        Assert.NotNull(Find("CrumbleParticles(Clone)"));
        Host.Run(3);
        // Destroyed Unity objects convert to false, so this checks that both stones are gone
        // within Run(3).
        Assert.False(first || second);
        // The stone at y = 4.2 is still kinematic, so it never dropped even though the player
        // walked past x = -1.5 below it.
        Assert.True(high.isKinematic);
    }

    [Fact]
    public void FallingGroundBlockFallsAndComesBack()
    {
        Play.Scene();
        var block = GameScenes.FallingBlock(-4, 1.5f, 2);
        var rb = block.GetComponent<Rigidbody2D>();
        Place(-4, 2.5f);
        // Standing on the block does not drop it at once: it is still kinematic at 0.4 s and
        // falling by 1.4 s, by which time it has sunk from y = 1.5 to -0.25 and carried the player
        // from 2.5 down to 0.6.
        Host.Run(0.4f);
        Assert.True(rb.isKinematic);
        Host.Run(1);
        Assert.False(rb.isKinematic);
        Assert.Equal(-0.25f, block.transform.position.y, 2);
        Assert.Equal(0.6f, GameScenes.Player.transform.position.y, 2);
        Until(() => rb.isKinematic, 60);
        // Once it is kinematic again, the block is back at its exact start position with zero
        // velocity.
        Assert.Equal(new Vector3(-4, 1.5f, 0), block.transform.position);
        Assert.Equal(Vector2.zero, rb.velocity);
    }

    [Fact]
    public void DeathFallKillsThePlayer()
    {
        Play.Scene();
        Place(11, 0.1f);
        Host.Press(KeyCode.RightArrow);
        Until(() => Oru.health <= 0, 150);
        // This fall leaves health at exactly 0, while the sky fall below leaves -1; the two values
        // tell the kill paths apart.
        Assert.Equal(0, Oru.health);
        Assert.True(GameScenes.Player.transform.position.y < -6);
        // The camera's dead flag and the DeathScreen only show up after a delay; Run(2.1) waits
        // past it.
        Host.Run(2.1f);
        Assert.True(GameScenes.MainCamera.GetComponent<CameraFollow>().playerDead);
        Assert.True(Find("DeathScreen").activeSelf);
    }

    [Fact]
    public void SkyFallKillsPlayerAndEnemiesButSparesFallingBlocks()
    {
        Play.Scene();
        var block = GameScenes.FallingBlock(13.5f, -0.75f, 2.9f);
        GameScenes.SkyFall(13.5f, -4, 10);
        var chick = GameScenes.Chick(13.5f, -2);
        Place(13.5f, 0.1f);
        // The chick counts as a killed enemy, while the falling block placed on the same column is
        // back at its start position once Run(2.5) has passed.
        Until(() => !chick, 100);
        Assert.Equal(1, Oru.killedEnemies);
        Until(() => Oru.health <= 0, 100);
        Assert.Equal(-1, Oru.health);
        Assert.Equal("skyDeath", AudioSource.lastClipAtPoint.name);
        Host.Run(2.5f);
        Assert.Equal(new Vector3(13.5f, -0.75f, 0), block.transform.position);
    }

    [Fact]
    public void SmilaLaserCutsOnEachEntry()
    {
        Play.Scene();
        GameScenes.SmilaLaser(-2, 1);
        Play.Hold(KeyCode.LeftArrow, 30);
        // Each entry into the laser costs 12.5: walking in takes health from 100 to 87.5, and
        // walking back out through it takes a second 12.5.
        Assert.Equal(87.5f, Oru.health);
        Assert.True(Oru.flashActive);
        Play.Hold(KeyCode.RightArrow, 40);
        Assert.Equal(75, Oru.health);
    }

    [Fact]
    public void BladesWallChasesFasterWhenFarAndResetsAfterDeath()
    {
        Play.Scene();
        var wall = GameScenes.BladesWall(-3).GetComponent<movingBladesWall>();
        Host.Step(5);
        Assert.Equal(-3, wall.transform.position.x);
        Host.Press(KeyCode.LeftArrow);
        Until(() => wall.start);
        Host.Release(KeyCode.LeftArrow);
        float x = wall.transform.position.x;
        Host.Step(10);
        // Near the player the wall moves 0.5 in 10 steps (0.05 per step); after the player is
        // moved to x = 14, the next 10 steps add 0.8 (0.08 per step), which gives the x + 1.3
        // total.
        Assert.Equal(x + 0.5f, wall.transform.position.x, 3);
        Place(14, 1);
        Host.Step(10);
        Assert.Equal(x + 1.3f, wall.transform.position.x, 3);
        Until(() => Oru.health <= 0);
        // After the player's death the wall is still running at 3.9 s and has stopped and returned
        // to x = -3 by 4.1 s.
        Host.Run(3.9f);
        Assert.True(wall.start);
        Host.Run(0.2f);
        Assert.False(wall.start);
        Assert.Equal(-3, wall.transform.position.x);
        // After reviving, walking left starts the wall again and it moves forward from -3.
        GameScenes.MainCamera.GetComponent<CameraFollow>().reviveButton.onClick.Invoke();
        Place(0, 1);
        Host.Press(KeyCode.LeftArrow);
        Until(() => wall.start);
        Host.Release(KeyCode.LeftArrow);
        Host.Step(10);
        Assert.True(wall.start && wall.transform.position.x > -3);
    }

    [Fact]
    public void CheckCollisionFlashesOnlyOnLayer10()
    {
        Play.Scene();
        GameScenes.HeadCheck();
        GameScenes.Solid("Ceiling", 0, 2.5f, 2, 0.5f);
        GameScenes.Solid("Ledge", -4, 2.5f, 2, 0.5f, GameScenes.SemisolidLayer);
        // A jump into the ceiling on the default layer leaves flashActive off; the later jump
        // under the ledge built on SemisolidLayer is what turns it on, and Run(1) first lets the
        // player land.
        Play.Hold(KeyCode.Space, 15);
        Assert.False(Oru.flashActive);
        Host.Run(1);
        Play.Hold(KeyCode.LeftArrow, 40);
        Host.Press(KeyCode.Space);
        Until(() => Oru.flashActive, 20);
    }

    [Fact]
    public void DoorKeyOpensTheDoorLater()
    {
        Play.Scene();
        var key = Find("Key");
        var door = Find("Door").GetComponent<BoxCollider2D>();
        Host.Press(KeyCode.RightArrow);
        Until(() => !key.GetComponent<BoxCollider2D>().enabled, 200);
        Host.Release(KeyCode.RightArrow);
        Assert.Equal("keyCollect", AudioSource.lastClipAtPoint.name);
        Assert.Equal(0, key.GetComponent<SpriteRenderer>().color.a);
        Assert.False(Find("KeyGlow"));
        // Picking up the key does not open the door at once: its collider is still on at 1.4 s and
        // off by 1.6 s, together with the open trigger, the doorOpen sound and the key being
        // destroyed.
        Host.Run(1.4f);
        Assert.True(door.enabled);
        Host.Run(0.2f);
        Assert.False(door.enabled);
        Assert.Contains("open", door.GetComponent<Animator>().triggers);
        Assert.Equal("doorOpen", AudioSource.lastClipAtPoint.name);
        Assert.False(key);
    }

    [Fact]
    public void MultiKeyDoorOpensWithTheLastKey()
    {
        Play.Scene();
        var door = GameScenes.MultiKeyDoor(-7, -2, -3.5f, -5);
        var box = door.GetComponent<BoxCollider2D>();
        Host.Press(KeyCode.LeftArrow);
        Until(() => door.keysCount == 2);
        // With two of the three keys collected, the door's collider stays on; only the third key
        // disables it, fires one open trigger and plays multiDoorOpen.
        Host.Step(2);
        Assert.True(box.enabled);
        Until(() => door.keysCount == 3);
        Host.Step(1);
        Assert.False(box.enabled);
        Assert.Equal(new[] { "open" }, door.GetComponent<Animator>().triggers);
        Assert.Equal("multiDoorOpen", AudioSource.lastClipAtPoint.name);
        Host.Run(1);
        Assert.True(GameScenes.Player.transform.position.x < -7.5f);
        // The scene's own single-key Door keeps its collider, so collecting multi-door keys does
        // not open it.
        Assert.True(Find("Door").GetComponent<BoxCollider2D>().enabled);
    }
}
