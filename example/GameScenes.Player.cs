using UnityEngine;

/// <summary>
/// Parts for the player's jobs: an enemy body the player can touch, enemy shots, the score pop-up
/// and a diamond enemy that gives points when the player's shot kills it.
/// </summary>
public static partial class GameScenes
{
    /// <summary>A still enemy body on the enemy layer, a trigger so it does not push the player.</summary>
    public static GameObject EnemyBody(float x, float y)
    {
        var e = Sprite("EnemyBody", null, x, y, EnemyLayer);
        e.tag = "enemy";
        Box(e, 0.6f, 0.6f, true);
        return e;
    }

    /// <summary>An enemy's shot: a player-hurting PowerController shot (shooterValue 1).</summary>
    public static GameObject EnemyShot()
    {
        var p = Shot("EnemyShot", 2);
        p.GetComponent<PowerController>().shooterValue = 1;
        return p;
    }

    /// <summary>A bouncing bullet prefab: a circle trigger with a body and the BouncingBullet script.</summary>
    public static GameObject BouncingShot()
    {
        var p = Host.Prefab("BouncingBullet");
        p.layer = BulletLayer;
        p.AddComponent<SpriteRenderer>();
        p.AddComponent<Animator>();
        Body(p, 0);
        p.AddComponent<CircleCollider2D>().isTrigger = true;
        p.AddComponent<BouncingBullet>().hit = Clip("bulletHit");
        return p;
    }

    /// <summary>The score pop-up prefab: killPoints on a sprite, with a text child.</summary>
    public static GameObject PointsPopup()
    {
        var p = Host.Prefab("Points");
        p.AddComponent<SpriteRenderer>().sortingLayerID = 3;
        p.AddComponent<killPoints>();
        var text = Obj("PointsText", p.transform);
        text.AddComponent<TextMesh>();
        text.AddComponent<MeshRenderer>();
        return p;
    }

    /// <summary>A DiamondEnemy aimed at the level's player, with its shield, shot, effects and score pop-up.</summary>
    public static DiamondEnemy DiamondTarget(float x, float y)
    {
        var d = Sprite("Diamond", null, x, y, EnemyLayer);
        d.tag = "enemy";
        Box(d, 0.6f, 0.6f);
        var de = d.AddComponent<DiamondEnemy>();
        de.Player = Player;
        de.shield = Obj("Shield", d.transform);
        de.points = PointsPopup();
        de.deathParticle = Effect("DiamondDeath");
        de.hitEffect = Effect("DiamondHit");
        de.power = EnemyShot();
        de.hitMaterial = new Material { name = "Hit" };
        de.defaultMaterial = new Material { name = "Default" };
        de.shockSound = Clip("shock");
        de.death = Clip("diamondDeath");
        de.deathVoice = Clip("diamondVoice");
        return de;
    }
}
