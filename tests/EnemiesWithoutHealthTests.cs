/*
 * Checks enemies by their effect on the player and the scene rather than by a health value of
 * their own: damage dealt, objects spawned or removed, clips played and log lines. Each test
 * builds a scene, places one or two enemies through GameScenes, moves the player or waits with
 * Host.Step and Host.Run, then asserts. Count matches object names exactly, so spawned copies are
 * counted under their "(Clone)" names.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemiesWithoutHealthTests
{
    static OruController Oru => GameScenes.Player.GetComponent<OruController>();
    static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == name);

    [Fact]
    public void FireBugExplodesOnShotAndOnPlayerAfterTurningAtWall()
    {
        Play.Scene();
        var shot = GameScenes.FireBug(-2, -0.2f);
        var bug = GameScenes.FireBug(-6, -0.2f);
        var anim = bug.GetComponent<Animator>();
        Play.Hold(KeyCode.X, 8);
        // The bug at -2 is in the shot's path: being shot disables all of its box colliders at
        // once and plays the explode clip, and within 0.7 s the bug is gone.
        Assert.All(shot.GetComponents<BoxCollider2D>(), c => Assert.False(c.enabled));
        Assert.Equal("explode", AudioSource.lastClipAtPoint.name);
        Host.Run(0.7f);
        Assert.False(shot);
        float minX = 0;
        // Tracks the bug's lowest x for up to 400 steps, stopping once it is destroyed.
        for (int i = 0; i < 400 && bug; i++, Host.Step()) minX = Mathf.Min(minX, bug.transform.position.x);
        Assert.True(minX < -8.5f && !bug);
        // Reaching below x -8.5 shows the far bug went left before turning back; exploding on the
        // player leaves 80 to 88 health, a hit of 12 to 20.
        Assert.InRange(Oru.health, 80, 88);
        Assert.Contains("touched", anim.triggers);
    }

    [Fact]
    public void RunPowerSparesThePlayerButTheBugStillExplodes()
    {
        Play.Scene();
        GameScenes.PowerUp(4, 0, 0.5f);
        var bug = GameScenes.FireBug(2, -0.2f);
        Host.Run(2);
        Assert.Equal(4, Oru.powerSeq);
        Assert.False(bug);
        // The power-up sets powerSeq to 4; the bug still explodes on contact but the health stays
        // at 100.
        Assert.Equal(100, Oru.health);
    }

    [Fact]
    public void EggMonsterChasesDropsEggsThatHatchAndSuperAttacks()
    {
        Play.Scene();
        // Seeding Random fixes the monster's choices so the counts below repeat from run to run.
        Random.InitState(3);
        var em = GameScenes.EggMonster(-6, 2.5f);
        Host.Run(2.2f);
        Assert.InRange(em.transform.position.x, -0.8f, 0);
        // After 2.2 s the monster has come from x -6 to between -0.8 and 0 and has dropped one
        // egg.
        Assert.Equal(1, Count("Egg(Clone)"));
        Host.Run(3.2f);
        Assert.Equal(1, Count("Chick(Clone)"));
        Host.Run(6);
        // By 3.2 s later one chick has hatched, and after 6 s more there are at least three eggs.
        Assert.True(Count("Egg(Clone)") >= 3);
    }

    [Fact]
    public void MagnetoSendsItsChildAtThePlayerEverySixSeconds()
    {
        Play.Scene();
        var m = GameScenes.Magneto(-4, 3);
        var child = m.child1.transform;
        float near = 99;
        // Keeps the closest the child gets to the player over 340 steps; it must come within 1.1
        // units.
        for (int i = 0; i < 340; i++, Host.Step()) near = Mathf.Min(near, (child.position - GameScenes.Player.transform.position).magnitude);
        Assert.True(near < 1.1f);
        Assert.Contains("Back to mother false", Host.log);
        Host.Run(6.3f);
        // Counting the log over those steps plus 6.3 s gives two "start Attack" lines.
        Assert.Equal(2, Host.log.Count(l => l == "start Attack"));
    }

    [Fact]
    public void IceThrowerThrowsAtThePlayerOnlyInRange()
    {
        Play.Scene();
        GameScenes.IceThrower(-7.5f, 0);
        Host.Run(3);
        // At x -7.5 the player is out of range, so 3 s pass with no damage.
        Assert.Equal(100, Oru.health);
        Play.Hold(KeyCode.LeftArrow, 10);
        Host.Run(3);
        // Ten steps of walking left bring the player into range, and 3 s then cost at least 20
        // health.
        Assert.True(Oru.health <= 80);
    }

    [Fact]
    public void CrazyBallDashesAtThePlayerStopsOnGroundAndDashesAgain()
    {
        Play.Scene();
        var ball = GameScenes.CrazyBall(-5, 3).transform;
        Host.Run(1);
        var stop = ball.position;
        // Within 1 s the ball has hit the player and come to rest below y 0.
        Assert.True(stop.y < 0 && Oru.health < 100);
        Host.Run(1.5f);
        Assert.Equal(stop, ball.position);
        Host.Run(1);
        // It stays exactly where it stopped for 1.5 s, then dashes again, ending left of x -2
        // within 1 s.
        Assert.True(ball.position.x < -2);
    }

    [Fact]
    public void SnakeChargesWhenThePlayerComesAndIsGoneFourSecondsLater()
    {
        Play.Scene();
        var snake = GameScenes.Snake(-6, -0.3f);
        Play.Hold(KeyCode.LeftArrow, 30);
        // After 30 steps the player is still too far, so the snake has not moved from -6.
        Assert.Equal(-6, snake.transform.position.x);
        Play.Hold(KeyCode.LeftArrow, 20);
        Host.Run(1);
        Assert.True(snake.transform.position.x > -5 && Oru.health < 100);
        Host.Run(3);
        // Twenty more steps trigger the charge; the snake passes -5 and hurts the player, and 3 s
        // later it is gone.
        Assert.False(snake);
    }

    [Fact]
    public void BugCreatorMakesFireBugsWhileThePlayerIsNear()
    {
        Play.Scene();
        GameScenes.BugCreator(-7.5f, 0);
        Host.Step(10);
        // With the player far away, no bug is made.
        Assert.Empty(Object.FindObjectsOfType<FireBug>());
        Play.Hold(KeyCode.LeftArrow, 10);
        Assert.Single(Object.FindObjectsOfType<FireBug>());
        Host.Run(3.1f);
        // Coming near makes one bug at once, and 3.1 s later there is a second.
        Assert.Equal(2, Object.FindObjectsOfType<FireBug>().Length);
    }

    [Fact]
    public void BitingPlantFlashesWhenShot()
    {
        Play.Scene();
        var plant = GameScenes.BitingPlant(-2, 0.1f);
        var sprite = plant.GetComponent<SpriteRenderer>();
        Play.Hold(KeyCode.X, 8);
        Assert.Equal(plant.hitMaterial, sprite.material);
        Host.Step(5);
        // A shot swaps the plant's material to hitMaterial, and 5 steps later the default material
        // is back.
        Assert.Equal(plant.defaultMaterial, sprite.material);
    }

    [Fact]
    public void SkullHurtsWhenBlockingElseKillsAndHidesForEightSeconds()
    {
        Play.Scene();
        GameScenes.Skull(2, 0, true);
        var skull = GameScenes.Skull(-3, 0, false).transform;
        Play.Hold(KeyCode.RightArrow, 20);
        Assert.Equal(90, Oru.health);
        // The blocking skull at 2 costs exactly 10 health and leaves an explosion at y 0.4.
        Assert.Equal(0.4f, GameObject.Find("Explosion(Clone)").transform.position.y, 3);
        Play.Hold(KeyCode.LeftArrow, 60);
        // The other skull kills: health is set to -1, the skull moves to the origin and one evil
        // laugh is spawned.
        Assert.Equal(-1, Oru.health);
        Assert.Equal(Vector3.zero, skull.position);
        Assert.Equal(1, Count("EvilLaugh(Clone)"));
        Host.Run(2.5f);
        GameScenes.MainCamera.GetComponent<CameraFollow>().reviveButton.onClick.Invoke();
        Host.Run(6);
        // After 2.5 s the revive is clicked, and 6 s later the skull is back at x -3, 8.5 s after
        // the kill.
        Assert.Equal(-3, skull.position.x);
    }
}
