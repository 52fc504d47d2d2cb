/*
 * Checks the player's movement, powers, damage, death, revive and scoring in a started scene.
 * PlayerTests covers ground running, and PlayerJobTests covers the rest through three helpers:
 * PickUp spawns a power-up on the player and waits for it to be collected, Jump measures how high
 * a jump rises, and Fire launches a shot leftward and reports its body after five steps. Most
 * checks compare exact values for health, velocity, positions and texts, so they depend on the
 * scene layout and on how many steps each action is given.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void RunIsCappedOnGroundAndStopsOnRelease()
    {
        Play.Scene();
        var rb = GameScenes.Player.GetComponent<Rigidbody2D>();
        Host.Press(KeyCode.LeftArrow);
        Host.Step(10);
        // Speed builds up: -4 after 10 steps, then held at -5 at 30, which is the ground cap.
        // Releasing brings it to 0 within two steps.
        Assert.Equal(-4f, rb.velocity.x, 3);
        Host.Step(20);
        Assert.Equal(-5f, rb.velocity.x, 3);
        Assert.True(GameScenes.MainCamera.GetComponent<CameraFollow>().zoomOut);
        Host.Release(KeyCode.LeftArrow);
        Host.Step(2);
        Assert.Equal(0f, rb.velocity.x);
    }
}

public class PlayerJobTests
{
    static OruController Oru => GameScenes.Player.GetComponent<OruController>();
    static Rigidbody2D Rb => GameScenes.Player.GetComponent<Rigidbody2D>();
    static Vector3 Pos => GameScenes.Player.transform.position;
    static Text Notify => GameScenes.MainCamera.GetComponent<PauseScript>().notifyText;

    static void PickUp(int seq)
    {
        // The power-up is created on the player's own position, so the 30 steps are only needed
        // for it to be collected.
        GameScenes.PowerUp(seq, Pos.x, Pos.y);
        Host.Step(30);
    }

    static float Jump(int hold)
    {
        // Steps exactly 80 times and releases Space on step hold (a hold of 80 or more never
        // releases); the rise is the highest y minus the final y, so it is the jump height only if
        // the player has landed again by step 80.
        float top = Pos.y;
        Host.Press(KeyCode.Space);
        for (int i = 0; i < 80; i++)
        {
            if (i == hold) Host.Release(KeyCode.Space);
            Host.Step();
            top = Mathf.Max(top, Pos.y);
        }
        return top - Pos.y;
    }

    [Fact]
    public void HeldJumpRisesHigherWallSlideIsCappedWallJumpPushesAway()
    {
        Play.Scene();
        float tap = Jump(2), held = Jump(30);
        // A two-step tap must rise more than 2, and a 30-step hold must rise at least one unit
        // more than the tap.
        Assert.True(tap > 2 && held > tap + 1, $"{tap} {held}");
        Host.Press(KeyCode.LeftArrow);
        Host.Step(120);
        // 120 steps of holding left bring the player to the left wall; jumping there and tracking
        // the lowest vertical speed over 30 steps shows the wall slide is capped at roughly -5 to
        // -5.6.
        Play.Hold(KeyCode.Space, 15);
        float fall = 0;
        for (int i = 0; i < 30; i++) { Host.Step(); fall = Mathf.Min(fall, Rb.velocity.y); }
        Assert.InRange(fall, -5.6f, -5);
        Host.Release(KeyCode.LeftArrow);
        // With left released, a 3-step jump off the wall pushes right (x > 4) and up (y > 11).
        Play.Hold(KeyCode.Space, 3);
        Assert.True(Rb.velocity.x > 4 && Rb.velocity.y > 11, Rb.velocity.ToString());
    }

    [Fact]
    public void EachPowerShootsFromTheHandToTheFacedSideAndPaysItsCost()
    {
        Play.Scene();
        Play.Hold(KeyCode.RightArrow, 3);
        // Each tuple is the power sequence, the shot's x speed and its power cost; 4 is left out
        // because the run power fires no shot, and sequence 6 has speed 0 and the largest cost,
        // 20.
        foreach (var (seq, speed, cost) in new[] { (1, 10f, 0f), (2, 10f, 5f), (3, 10f, 9f), (5, 5f, 5f), (6, 0f, 20f) })
        {
            if (seq > 1) PickUp(seq);
            float power = Oru.SuperPower;
            Play.Hold(KeyCode.X, 1);
            var shot = GameObject.Find("Power" + seq + "(Clone)");
            // Every shot spawns at groundCheckTransform2, has a y rotation of 180 after the player
            // faces right, moves at +speed and has shooterValue 0; the 30 steps afterwards
            // separate one shot from the next.
            Assert.Equal(Oru.groundCheckTransform2.position, shot.transform.position);
            Assert.Equal(180f, shot.transform.eulerAngles.y);
            Assert.Equal(new Vector2(speed, 0), shot.GetComponent<Rigidbody2D>().velocity);
            Assert.Equal(0, shot.GetComponent<PowerController>().shooterValue);
            Assert.Equal(power - cost, Oru.SuperPower);
            Host.Step(30);
        }
    }

    [Fact]
    public void NoShotAtAWallOrWithRunPower()
    {
        Play.Scene();
        Play.Hold(KeyCode.LeftArrow, 120);
        // After 120 steps of holding left the player is against the wall, and pressing X creates
        // no PowerController.
        Play.Hold(KeyCode.X, 1);
        Assert.Null(Object.FindObjectOfType<PowerController>());
        Play.Hold(KeyCode.RightArrow, 20);
        // Stepping back from the wall and picking up power 4 gives the run power, which also fires
        // nothing.
        PickUp(4);
        Play.Hold(KeyCode.X, 1);
        Assert.Null(Object.FindObjectOfType<PowerController>());
    }

    [Fact]
    public void PowerUpSetsPowerFillsBarAndUnlocksItOnce()
    {
        Play.Scene();
        Play.Hold(KeyCode.RightArrow, 35);
        Assert.Equal(2, Oru.powerSeq);
        Assert.Equal(100f, Oru.playerPowerBar.value);
        Assert.True(Oru.playerPowerBar.gameObject.activeSelf);
        Assert.True(Notify.gameObject.activeSelf);
        Assert.Equal("New Power Unlocked", Notify.text);
        // Reading the save again from disk shows the unlock of power 2 was written out, not only
        // kept in memory.
        SaveAndLoad.Load();
        Assert.True(SaveAndLoad.IsPowerUnlocked(2));
        Host.Run(2);
        // Once the first notice has hidden, picking up power 2 again leaves the notice off, so it
        // shows only on the first unlock.
        PickUp(2);
        Assert.False(Notify.gameObject.activeSelf);
    }

    [Fact]
    public void RunPowerBlocksContactDamageAndPausesMusicUntilTheBarRunsOut()
    {
        Play.Scene();
        PickUp(4);
        // The enemy body overlaps the player, so contact damage would apply at once without the
        // run power.
        GameScenes.EnemyBody(-0.3f, -0.2f);
        Host.Run(5);
        Assert.Equal(100f, Oru.health);
        Assert.True(Oru.PowerRun.activeSelf);
        Assert.True(SoundManager.instance.IsMusicPaused());
        // At 11.5 s in total the bar has run out: the power returns to 1, the run effect and the
        // music pause both end, and contact damage hurts again.
        Host.Run(6.5f);
        Assert.Equal(1, Oru.powerSeq);
        Assert.False(Oru.PowerRun.activeSelf);
        Assert.False(SoundManager.instance.IsMusicPaused());
        Assert.True(Oru.health < 100);
    }

    [Fact]
    public void FallDeathShowsDeathScreenAndReviveReturnsToCheckpoint()
    {
        Play.Scene();
        var cam = GameScenes.MainCamera.GetComponent<CameraFollow>();
        Host.Press(KeyCode.RightArrow);
        // Runs right until x reaches 12.5, at most 300 steps, so the player is past the pit edge
        // when the key is released.
        for (int i = 0; i < 300 && Pos.x < 12.5f; i++) Host.Step();
        Host.Release(KeyCode.RightArrow);
        Host.Run(1);
        // Health is 0 one second into the fall but the death screen is still hidden; it shows with
        // the revive button at three seconds, with its counter at 10.
        Assert.Equal(0f, Oru.health);
        Assert.False(cam.deathScreen.activeSelf);
        Host.Run(2);
        Assert.True(cam.playerDead && cam.deathScreen.activeSelf && cam.reviveButton.gameObject.activeSelf);
        Assert.Equal("10", cam.deathScreen.GetComponentInChildren<Text>().text);
        cam.reviveButton.onClick.Invoke();
        // Revive puts the player at the checkpoint passed on the way, (6, 0.5), with 70 health and
        // the revive count text at 2; the death screen goes away one step later.
        Assert.Equal(new Vector3(6, 0.5f), Pos);
        Assert.Equal(70f, Oru.health);
        Assert.Equal("2", Oru.ReviveCountText.GetComponent<Text>().text);
        Host.Step();
        Assert.False(cam.deathScreen.activeSelf);
    }

    [Fact]
    public void ContactDamageFlashesDeathOnGroundCountsDownAndReloads()
    {
        Play.Scene();
        var cam = GameScenes.MainCamera.GetComponent<CameraFollow>();
        GameScenes.EnemyBody(-0.3f, -0.2f);
        Host.Step(5);
        // Five steps of contact cost 2.5 health, and the sprite's green channel is 0 while the
        // player flashes.
        Assert.Equal(97.5f, Oru.health, 3);
        Assert.Equal(0f, GameScenes.Player.GetComponent<SpriteRenderer>().color.g);
        Host.Run(6);
        Assert.True(GameScenes.Player.GetComponent<Animator>().GetBool("death"));
        // A death on the ground sets the animator's death flag and shrinks the collider to 0.148
        // wide.
        Assert.Equal(0.148f, GameScenes.Player.GetComponent<BoxCollider2D>().size.x);
        Assert.True(cam.deathScreen.activeSelf);
        Host.Run(1);
        Assert.Equal("9", cam.deathScreen.GetComponentInChildren<Text>().text);
        Assert.Equal(new Vector2(100, 100), cam.deathScreen.GetComponentInChildren<RectTransform>().sizeDelta);
        // Letting the countdown run out reloads scene 2: the log then holds two load lines, the
        // first from Play.Scene. Health is back to 100 and the music is not muted.
        Host.Run(15);
        Assert.Equal(2, Host.log.Count(l => l == "Scene 2 loaded"));
        Assert.Equal(100f, Oru.health);
        Assert.False(SoundManager.instance.GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void CheckpointSetsRevivePositionAndNotifiesOnlyFirstTime()
    {
        Play.Scene();
        // Removing PowerUp2 keeps the walk right from collecting it, so its New Power Unlocked
        // notice cannot replace the checkpoint text.
        Object.DestroyImmediate(GameObject.Find("PowerUp2"));
        Play.Hold(KeyCode.RightArrow, 70);
        Assert.Equal(new Vector3(6, 0.5f), Oru.checkpointPos);
        Assert.Equal("Checkpoint!", Notify.text);
        Assert.True(Notify.gameObject.activeSelf);
        Assert.True(GameObject.Find("Checkpoint").transform.Find("Flag/Marker").gameObject.activeSelf);
        Host.Run(2.5f);
        // After the notice has hidden, walking back left past x = 5 crosses the checkpoint again
        // and it does not notify a second time.
        Play.Hold(KeyCode.LeftArrow, 40);
        Assert.True(Pos.x < 5);
        Assert.False(Notify.gameObject.activeSelf);
    }

    [Fact]
    public void KillPointsShowInScoreAndPopUpRisesThenGoes()
    {
        Play.Scene();
        GameScenes.DiamondTarget(-1.2f, 0.1f);
        PickUp(5);
        // The score is padded to five digits; a kill with power 5 adds 150, shown as 00150 and as
        // a +150 pop-up.
        Assert.Equal("00000", GameManager.instance.ScoreText.text);
        Play.Hold(KeyCode.X, 1);
        Host.Step(8);
        Assert.Equal("00150", GameManager.instance.ScoreText.text);
        var pop = GameObject.Find("Points(Clone)");
        Assert.Equal("+150", pop.GetComponentInChildren<TextMesh>().text);
        float y = pop.transform.position.y;
        Host.Step(10);
        // The pop-up rises more than 0.5 in 10 steps and is destroyed within 25 more.
        Assert.True(pop.transform.position.y > y + 0.5f);
        Host.Step(25);
        Assert.False(pop);
    }

    [Fact]
    public void BlinkHealthBarFlashesForAFifthOfASecond()
    {
        Play.Scene();
        var fill = Oru.HealthFillArea.GetComponent<Image>();
        Oru.BlinkHealthBar();
        Host.Step(9);
        // The fill image has the Flash material at step 9 and none at step 11, so the blink ends
        // between those two steps.
        Assert.Same(Oru.Flash, fill.material);
        Host.Step(2);
        Assert.Null(fill.material);
    }

    [Fact]
    public void ShotStopsAtGroundAndIsRemoved()
    {
        Play.Scene();
        GameScenes.Solid("Block", -2, 0.2f, 0.2f, 1);
        Play.Hold(KeyCode.X, 1);
        var shot = GameObject.Find("Power1(Clone)");
        Host.Step(8);
        // Within 8 steps a shot fired into the block has stopped and received its hit trigger, and
        // it is destroyed within 6 more.
        Assert.Equal(Vector2.zero, shot.GetComponent<Rigidbody2D>().velocity);
        Assert.Contains("hit", shot.GetComponent<Animator>().triggers);
        Host.Step(6);
        Assert.False(shot);
    }

    static Rigidbody2D Fire(GameObject prefab, float x, float y)
    {
        // The shot always starts moving left at 10; reading velocity after five steps shows
        // whether something stopped it.
        var shot = Object.Instantiate(prefab, new Vector3(x, y), Quaternion.identity).GetComponent<Rigidbody2D>();
        shot.velocity = new Vector2(-10, 0);
        Host.Step(5);
        return shot;
    }

    [Fact]
    public void SemisolidStopsOnlyPlayerShotsThrownPowerStopsAllEnemyShotHurtsUnlessRunPower()
    {
        Play.Scene();
        var enemyShot = GameScenes.EnemyShot();
        GameScenes.Solid("Semi", -3, 3, 0.2f, 1, GameScenes.SemisolidLayer);
        GameScenes.Solid("Thrown", -3, 6, 0.2f, 1, GameScenes.ThrownLayer);
        // The semisolid block at y = 3 stops the player's shot but lets the enemy shot through at
        // -10; the block on ThrownLayer at y = 6 stops the enemy shot.
        Assert.Equal(Vector2.zero, Fire(Oru.power1, -2.5f, 3).velocity);
        Assert.Equal(-10f, Fire(enemyShot, -2.5f, 3).velocity.x);
        Assert.Equal(Vector2.zero, Fire(enemyShot, -2.5f, 6).velocity);
        Assert.Equal(Vector2.zero, Fire(enemyShot, 1, 0.1f).velocity);
        // The enemy shot at the player stops, costs 20 health and starts the flash; with power 4
        // picked up, the next shot does no damage.
        Assert.Equal(80f, Oru.health);
        Assert.True(Oru.flashActive);
        PickUp(4);
        Fire(enemyShot, 1, 0.1f);
        Assert.Equal(80f, Oru.health);
    }

    [Fact]
    public void BouncingBulletIsCappedAndHitsThePlayerOnce()
    {
        Play.Scene();
        var bullet = Object.Instantiate(GameScenes.BouncingShot(), new Vector3(1.5f, -1), Quaternion.identity).GetComponent<Rigidbody2D>();
        bullet.velocity = new Vector2(-9, 9);
        Host.Step();
        // One step after launch, the (-9, 9) velocity has been cut to (-4, 4).
        Assert.Equal(new Vector2(-4, 4), bullet.velocity);
        Host.Step(25);
        // After 25 steps health has fallen by exactly 17 once and the bullet is destroyed, so it
        // cannot hit again.
        Assert.Equal(83f, Oru.health);
        Assert.True(Oru.flashActive);
        Assert.False(bullet);
    }

    [Fact]
    public void LaserStopsScalingOnGroundCeilingThrownAndSemisolid()
    {
        Play.Scene();
        PickUp(6);
        var hand = Oru.groundCheckTransform2.position;
        // A small block is placed just in front of the hand on each layer; the beam stops scaling
        // on every nonzero layer in the list and not on layer 0.
        foreach (int layer in new[] { 0, 8, 14, 16, 10 })
        {
            var block = GameScenes.Solid("Block", hand.x - 0.1f, hand.y - 0.05f, 0.1f, 0.1f, layer);
            Play.Hold(KeyCode.X, 1);
            var beam = GameObject.Find("Power6(Clone)");
            Host.Step();
            Assert.Equal(layer > 0, beam.GetComponent<laser>().stopScaling);
            // Both are destroyed right away so that the next round's Find returns only the new
            // beam.
            Object.DestroyImmediate(beam);
            Object.DestroyImmediate(block);
        }
    }
}
