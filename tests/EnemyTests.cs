/*
 * Checks enemies that keep health: how they attack, how much each of the player's powers takes off
 * them, and what their death leaves behind. Pelt hits an enemy with a given power a given number
 * of times, and Died then checks the shared death results: the object is removed, the points popup
 * and zero-padded score appear, the kill is counted and one death particle is spawned. The door
 * helper is used to check that a kill opens the door.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    static OruController Oru => GameScenes.Player.GetComponent<OruController>();
    /// <summary>
    /// Only instantiated copies that have a Renderer count, because the name searched for is name +
    /// "(Clone)".
    /// </summary>
    static int Count(string name) => Object.FindObjectsOfType<Renderer>().Count(r => r.gameObject.name == name + "(Clone)");
    /// <summary>
    /// The door counts as open only if its animator got the "open" trigger and its box collider is
    /// off.
    /// </summary>
    static bool DoorOpen => GameScenes.Door.GetComponent<Animator>().triggers.Contains("open") && !GameScenes.Door.GetComponent<BoxCollider2D>().enabled;

    static void Died(MonoBehaviour foe, int points, string particle)
    {
        Host.Step(1);
        Assert.False(foe);
        Assert.Equal("+" + points, Object.FindObjectOfType<killPoints>().GetComponentInChildren<TextMesh>().text);
        // The score is padded to five digits, so 80 points shows as "00080".
        Assert.Equal(points.ToString("00000"), GameManager.instance.ScoreText.text);
        Assert.Equal(1, Oru.killedEnemies);
        Assert.Equal(1, Count(particle));
    }

    [Fact]
    public void BatFollowsDodgesTheShotAndDiesForACoin()
    {
        Play.Scene();
        var bat = GameScenes.Bat(-4, 0.7f);
        Random.InitState(1);
        Play.Hold(KeyCode.X, 8);
        // The shot makes the bat dodge: it sets dodge and moves right of x -3.7.
        Assert.True(bat.transform.position.x > -3.7f && bat.dodge);
        Host.Step(20);
        Assert.True(bat.transform.position.y < -0.5f && bat.health == 100);
        GameScenes.Pelt(bat.gameObject, Oru.power1);
        // power1 takes 40 off the bat's 100, and power2 then finishes it for 80 points, a coin and
        // an open door.
        Assert.Equal(60, bat.health);
        GameScenes.Pelt(bat.gameObject, Oru.power2);
        Died(bat, 80, "BatDeath");
        Assert.Equal(1, Count("Coin"));
        Assert.True(DoorOpen);
    }

    [Fact]
    public void ALaserKillsABatOutrightAndAWeakPlayerGetsFood()
    {
        Play.Scene();
        Oru.health = 30;
        var bat = GameScenes.Bat(-4, 0.7f);
        Random.InitState(1);
        Host.fixedStepsPerFrame = 3;
        GameScenes.Pelt(bat.gameObject, Oru.power5);
        Died(bat, 80, "BatDeath");
        // With the player at 30 health, power5 kills the bat outright, and the drop is food
        // instead of a coin.
        Assert.Equal(1, Count("Food2"));
        Assert.Equal(0, Count("Coin"));
    }

    [Fact]
    public void AirMonsterShootsThePlayerAndTakesShooterDamage()
    {
        Play.Scene();
        var m = GameScenes.AirMonster(-3, 1.5f);
        Host.Run(1.9f);
        Assert.Equal(80, Oru.health);
        GameScenes.Pelt(m.gameObject, Oru.power1);
        GameScenes.Pelt(m.gameObject, Oru.power2);
        // power1 and power2 together take 40 off the air monster; two power3 hits then finish it.
        Assert.Equal(60, m.health);
        Host.fixedStepsPerFrame = 3;
        GameScenes.Pelt(m.gameObject, Oru.power3, 2);
        Died(m, 120, "AirDeath");
        Assert.True(DoorOpen);
    }

    [Fact]
    public void OwlFiresARingFillsItsBarAndDropsTheKey()
    {
        Play.Scene();
        var owl = GameScenes.Owl(-4, 1.5f);
        Random.InitState(1);
        Host.Run(2.1f);
        // Within 2.1 s the owl has fired a ring of 8 bullets.
        Assert.Equal(8, Count("OwlBullet"));
        GameScenes.Pelt(owl.gameObject, Oru.power3);
        Assert.Equal(94, owl.enemyHealthBar.value);
        Host.fixedStepsPerFrame = 3;
        // Each power3 hit takes 6 off the owl's bar, from 100 to 94; 16 more take it to 94 - 96 =
        // -2.
        GameScenes.Pelt(owl.gameObject, Oru.power3, 16);
        Died(owl, 200, "OwlDeath");
        Assert.Equal(1, Count("OwlKey"));
        // The owl's death leaves its key and leaves no setCameraView in the scene.
        Assert.Null(Object.FindObjectOfType<setCameraView>());
    }

    [Fact]
    public void DiamondShocksRaisesItsShieldAndDies()
    {
        Play.Scene();
        var d = GameScenes.Diamond(-2.77f, 0.4f);
        Host.Run(5.1f);
        Assert.Equal(80, Oru.health);
        Random.InitState(1);
        GameScenes.Pelt(d.gameObject, Oru.power2, 12);
        Host.Run(0.7f);
        // Twelve power2 hits leave the diamond alive with its shield up 0.7 s later; one power1
        // hit then finishes it.
        Assert.True(d && d.shield.activeSelf);
        Host.fixedStepsPerFrame = 3;
        GameScenes.Pelt(d.gameObject, Oru.power1);
        Died(d, 150, "DiamondDeath");
        Assert.True(DoorOpen);
    }

    [Fact]
    public void LaserEyeShootsThePlayerAndDies()
    {
        Play.Scene();
        var e = GameScenes.Eye(-5, 0.3f);
        Host.Run(1.8f);
        Assert.Equal(80, Oru.health);
        Assert.Equal(180, e.transform.eulerAngles.y);
        GameScenes.Pelt(e.gameObject, Oru.power3);
        GameScenes.Pelt(e.gameObject, Oru.power5);
        // power3 and power5 together take 32.5 off the eye; power4 then finishes it.
        Assert.Equal(67.5f, e.health);
        Host.fixedStepsPerFrame = 3;
        GameScenes.Pelt(e.gameObject, Oru.power4);
        Died(e, 150, "EyeDeath");
        Assert.True(DoorOpen);
    }

    [Fact]
    public void KingGodLasersThePlayerAndRetreatsAt70()
    {
        Play.Scene();
        var k = GameScenes.KingGodArena();
        Host.Run(3);
        Assert.True(k.transform.GetChild(0).gameObject.activeSelf && GameScenes.MainCamera.GetComponent<CameraFollow>().shake);
        Assert.True(Oru.health < 100);
        GameScenes.Pelt(k.transform.GetChild(0).gameObject, Oru.power1);
        // Each hit takes a set amount off the bar: 1.5 for power1 on the laser child, then 4 for
        // each power3 on the king, so 8 hits give 98.5 - 32 = 66.5.
        Assert.Equal(98.5f, k.enemyHealthBar.value);
        GameScenes.Pelt(k.gameObject, Oru.power3, 8);
        Assert.Equal(66.5f, k.enemyHealthBar.value);
        Assert.True(DoorOpen);
        Assert.Equal("It's not over!", GameScenes.MainCamera.GetComponent<PauseScript>().notifyText.text);
        Host.Run(3);
        // Falling below 70 opens the door and shows "It's not over!"; 3 s later the king leaves
        // without giving any killing points.
        Assert.False(k);
        Assert.Equal(0, Oru.killingPoints);
    }

    [Fact]
    public void FinalKingGodBlowsUpThenPaysOutAndCelebrates()
    {
        Play.Scene();
        var k = GameScenes.KingGodArena(false);
        GameScenes.Pelt(k.gameObject, Oru.power3, 26);
        Host.Run(1);
        // At 4 per power3 hit, 26 hits give 104 damage; one second on, the king is still there
        // while blasts go off.
        Assert.True(k && Count("Blast") > 0);
        Host.Run(1.96f);
        Host.fixedStepsPerFrame = 3;
        Host.Step(1);
        Died(k, 500, "KingDeath");
        // This death pays 500, opens the door and turns on the celebration particles.
        Assert.True(DoorOpen && k.CelebrationParticles.activeSelf);
        Assert.Equal("Congratulations! World is saved.", GameScenes.MainCamera.GetComponent<PauseScript>().notifyText.text);
    }

    [Fact]
    public void Boss1SpawnsABugNearThePlayerAndDropsTheKey()
    {
        Play.Scene();
        var b = GameScenes.Boss(0, 2);
        Host.Run(4.1f);
        Assert.Equal(1, Count("Bug"));
        // Within 4.1 s the boss spawns one bug, and the game manager's first enemy total reads 1.
        Assert.Equal(1, GameManager.instance.TotalEnemies[0]);
        GameScenes.Pelt(b.gameObject, Oru.power1, 2);
        // Two power1 hits take 6 off the boss, 3 each.
        Assert.Equal(94, b.enemyHealthBar.value);
        Host.fixedStepsPerFrame = 3;
        GameScenes.Pelt(b.gameObject, Oru.power3, 16);
        Died(b, 200, "BossDeath");
        Assert.Equal(1, Count("BossKey"));
    }

    [Fact]
    public void ChickTurnsAtTheLedgeAndHurtsThePlayer()
    {
        Play.Scene();
        var c = GameObject.Find("Chick");
        Host.Run(2);
        // After 2 s the chick has passed x 15 and turned to face the other way, y 180.
        Assert.True(c.transform.position.x > 15 && c.transform.eulerAngles.y == 180);
        GameScenes.Player.transform.position = new Vector3(17.5f, 0.1f, 0);
        for (int i = 0; i < 75 && Oru.health == 100; i++) Host.Step();
        Assert.True(Oru.health < 100);
        int hits = 0;
        for (int i = 0; i < 20; i++) { float h = Oru.health; Host.Step(); if (Oru.health < h) hits++; }
        // Once the first hit lands within 75 steps, at least 15 of the next 20 steps must each
        // cost health, so contact damage repeats nearly every step.
        Assert.True(hits >= 15, hits + " of 20");
    }

    [Fact]
    public void SlidingMonsterClimbsTheWallVomitsAndChargesThePlayer()
    {
        Play.Scene();
        var m = GameScenes.Sliding(-7, 0);
        Host.Run(1);
        Assert.True(m.transform.position.y > 4);
        Host.Run(0.3f);
        var vomit = Object.FindObjectsOfType<Rigidbody2D>().Where(r => r.gameObject.name == "Vomit(Clone)").ToArray();
        // One second in, the monster is above y 4, and 0.3 s later every vomit body moves right.
        Assert.True(vomit.Length > 0 && vomit.All(v => v.velocity.x > 0));
        Host.Run(5);
        Assert.True(Oru.health < 100);
    }
}
