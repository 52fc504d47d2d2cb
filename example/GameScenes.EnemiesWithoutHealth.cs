using UnityEngine;

/// <summary>
/// Builders for the enemies that have no health: FireBug, EggMonster, magneto with its child,
/// iceThrower, crazyBall, snakeMonster, BugCreator, BitingPlant and Skull. Each is laid out on the
/// enemy layer with the references its script reads, aimed at the level's player.
/// </summary>
public static partial class GameScenes
{
    /// <summary>A sprite with an animator on the enemy layer, in the scene or kept as a prefab.</summary>
    static GameObject Foe(string name, float x, float y, bool prefab = false)
    {
        var g = prefab ? Host.Prefab(name) : new GameObject(name);
        g.layer = EnemyLayer;
        g.tag = "enemy";
        g.transform.position = new Vector3(x, y, 0);
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<Animator>();
        return g;
    }

    /// <summary>A hopping fire bug: a trigger box to touch with (the one its player branch disables) and a solid box to stand on.</summary>
    public static GameObject FireBug(float x, float y, bool prefab = false)
    {
        var g = Foe("FireBug", x, y, prefab);
        Body(g);
        Box(g, 0.9f, 0.8f, true);
        Box(g, 0.5f, 0.6f);
        var fb = g.AddComponent<FireBug>();
        fb.groundCheckLayerMask = 1 << GroundLayer;
        fb.wallCheckLayerMask = 1 << GroundLayer;
        fb.explodeSound = Clip("explode");
        return g;
    }

    /// <summary>A flying egg dropper; its eggs fall and some hatch into chicks.</summary>
    public static EggMonster EggMonster(float x, float y)
    {
        var g = Foe("EggMonster", x, y);
        Body(g, 0);
        Box(g, 1, 1, true);
        var em = g.AddComponent<EggMonster>();
        em.player = Player;
        em.egg = Foe("Egg", 0, 0, true);
        Body(em.egg);
        Box(em.egg, 0.3f, 0.3f);
        var c = Foe("Chick", 0, 0, true);
        Body(c);
        Box(c, 0.6f, 0.6f);
        var ch = c.AddComponent<chick>();
        ch.groundCheckLayerMask = 1 << GroundLayer;
        ch.wallCheckLayerMask = 1 << GroundLayer;
        em.chick = c;
        return em;
    }

    /// <summary>magneto bobbing at (x, y) with its child orbiting 1.5 units to its right.</summary>
    public static magneto Magneto(float x, float y)
    {
        var m = Foe("Magneto", x, y).AddComponent<magneto>();
        Box(m.gameObject, 1, 1, true);
        var child = Foe("MagnetoChild", x + 1.5f, y);
        Body(child, 0, true);
        Box(child, 0.8f, 0.8f, true);
        child.AddComponent<magnetoChild>().mother = m.gameObject;
        m.child1 = child;
        m.player = Player;
        return m;
    }

    /// <summary>An ice thrower standing at (x, y); its ice balls are enemy shots that fall as they fly. A ball lives 1 s
    /// and flies at ballSpeed * distance / 7, so ballSpeed is set above 7 for a ball to reach a player who stands still.</summary>
    public static iceThrower IceThrower(float x, float y)
    {
        var it = Foe("IceThrower", x, y).AddComponent<iceThrower>();
        it.player = Player;
        it.ballSpeed = 10;
        it.iceBall = Shot("IceBall", 1, BulletLayer);
        it.iceBall.GetComponent<Rigidbody2D>().gravityScale = 1;
        it.iceBall.GetComponent<PowerController>().shooterValue = 1;
        return it;
    }

    public static crazyBall CrazyBall(float x, float y)
    {
        var g = Foe("CrazyBall", x, y);
        Body(g, 0, true);
        Box(g, 0.6f, 0.6f, true);
        var cb = g.AddComponent<crazyBall>();
        cb.player = Player;
        return cb;
    }

    /// <summary>A snake lying on the ground at (x, y) that charges with direction dir once the player enters its 4-unit sight box.</summary>
    public static snakeMonster Snake(float x, float y, int dir = 1)
    {
        var g = Foe("Snake", x, y);
        Body(g);
        Box(g, 1, 0.4f);
        Box(g, 4, 2, true);
        var sm = g.AddComponent<snakeMonster>();
        sm.player = Player;
        sm.dir = dir;
        return sm;
    }

    /// <summary>A bug nest that makes fire bugs.</summary>
    public static BugCreator BugCreator(float x, float y)
    {
        var bc = Obj("BugCreator", null, x, y).AddComponent<BugCreator>();
        bc.bug = FireBug(0, 0, true);
        bc.Player = Player;
        return bc;
    }

    public static BitingPlant BitingPlant(float x, float y)
    {
        var g = Foe("BitingPlant", x, y);
        Box(g, 0.8f, 1.2f, true);
        var bp = g.AddComponent<BitingPlant>();
        bp.hitMaterial = new Material { name = "Hit" };
        bp.defaultMaterial = new Material { name = "Default" };
        return bp;
    }

    /// <summary>A skull trap: block hurts and shows an explosion, otherwise it kills and laughs.</summary>
    public static Skull Skull(float x, float y, bool block)
    {
        var g = Foe("Skull", x, y);
        g.layer = 0;
        Box(g, 0.6f, 0.6f, true);
        var s = g.AddComponent<Skull>();
        s.block = block;
        s.explosion = Effect("Explosion");
        s.reaction = Effect("EvilLaugh");
        s.explodeSound = Clip("explode");
        s.evilLaughSound = Clip("evilLaugh");
        return s;
    }
}
