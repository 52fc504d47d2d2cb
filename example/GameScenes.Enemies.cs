using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builders for the level's enemies: flyers (BatEnemy, airMonster), bosses with a health bar
/// (OwlEnemy, Boss1, KingGod), DiamondEnemy, LaserEye and the walkers (chick, slidingMonster),
/// each with the prefabs its code instantiates. Call them once a level is built (GameScenes.Player
/// set); the enemy's door is the level's door.
/// </summary>
public static partial class GameScenes
{
    /// <summary>An enemy body on the enemy layer: sprite, animator, body and a box.</summary>
    public static GameObject Foe(string name, float x, float y, float w, float h, float gravity = 0, bool trigger = true)
    {
        var g = Sprite(name, null, x, y, EnemyLayer);
        g.tag = "enemy";
        Body(g, gravity);
        Box(g, w, h, trigger);
        return g;
    }

    /// <summary>The score pop-up: a killPoints with its text child.</summary>
    public static GameObject FoePoints()
    {
        var p = Host.Prefab("KillPoints");
        p.AddComponent<MeshRenderer>();
        var text = Obj("PointsText", p.transform);
        text.AddComponent<MeshRenderer>();
        text.AddComponent<TextMesh>();
        p.AddComponent<killPoints>();
        return p;
    }

    /// <summary>An enemy's projectile; hurts the player when it is marked as an enemy's (shooterValue 1).</summary>
    public static GameObject FoeShot(string name, int powerSeq = 1, float w = 0.3f)
    {
        var p = Shot(name, powerSeq);
        p.GetComponent<BoxCollider2D>().size = new Vector2(w, 0.3f);
        p.GetComponent<PowerController>().shooterValue = 1;
        return p;
    }

    public static GameObject Door => GameObject.FindGameObjectWithTag("door");
    static Material FoeHit => new Material { name = "Hit" };
    static Material FoeDefault => new Material { name = "Default" };

    /// <summary>The boss zone: a setCameraView at the boss, which the boss clears on its death.</summary>
    public static setCameraView BossView(float x, float y) => CameraView(x, y, new Vector3(x, y, -10));

    public static Slider BossBar() => Bar("EnemyHealthBar", Obj("BossHUD").transform);

    /// <summary>A bat that follows the player, with its bulletDetector child (a wider trigger).</summary>
    public static BatEnemy Bat(float x, float y)
    {
        var g = Foe("Bat", x, y, 0.6f, 0.6f);
        var bat = g.AddComponent<BatEnemy>();
        bat.Player = Player;
        bat.follow = bat.canDodge = true;
        bat.deathParticle = Effect("BatDeath");
        bat.hitEffect = Effect("BatHit");
        bat.points = FoePoints();
        bat.coin = Effect("Coin");
        bat.foods = new[] { Effect("Food0"), Effect("Food1"), Effect("Food2"), Effect("Food3"), Effect("Food4") };
        bat.death = Clip("batDeath");
        bat.deathVoice = Clip("batVoice");
        bat.power = Shot("BatShot", 1);
        bat.shootSound = Clip("batShoot");
        bat.hitMaterial = FoeHit;
        bat.defaultMaterial = FoeDefault;
        bat.door = Door;
        var detector = Obj("BulletDetector", g.transform);
        Box(detector, 4, 3, true);
        Body(detector, 0, true);
        detector.AddComponent<bulletDetector>();
        return bat;
    }

    /// <summary>A shooting air monster that keeps its place (follow off) and opens the level's door.</summary>
    public static airMonster AirMonster(float x, float y)
    {
        var g = Foe("AirMonster", x, y, 0.8f, 0.8f);
        var m = g.AddComponent<airMonster>();
        m.Player = Player;
        m.shooter = true;
        m.groundCheckLayerMask = m.wallCheckLayerMask = 1 << GroundLayer;
        m.deathParticle = Effect("AirDeath");
        m.hitEffect = Effect("AirHit");
        m.points = FoePoints();
        m.coin = Effect("Coin");
        m.foods = new[] { Effect("Food0"), Effect("Food1"), Effect("Food2"), Effect("Food3"), Effect("Food4") };
        m.death = Clip("airDeath");
        m.deathVoice = Clip("airVoice");
        m.power = Shot("AirShot", 1);
        m.shootSound = Clip("airShoot");
        m.hitMaterial = FoeHit;
        m.defaultMaterial = FoeDefault;
        m.door = Door;
        return m;
    }

    public static OwlEnemy Owl(float x, float y)
    {
        var g = Foe("Owl", x, y, 1.2f, 1.2f);
        var owl = g.AddComponent<OwlEnemy>();
        owl.Player = Player;
        owl.enemyHealthBar = BossBar();
        owl.bullet = Shot("OwlBullet", 1);
        owl.deathParticle = Effect("OwlDeath");
        owl.hitEffect = Effect("OwlHit");
        owl.points = FoePoints();
        owl.key = Effect("OwlKey");
        owl.shootSound = Clip("owlShoot");
        owl.deathBurst = Clip("owlBurst");
        owl.deathVoice = Clip("owlVoice");
        owl.hitMaterial = FoeHit;
        owl.defaultMaterial = FoeDefault;
        BossView(x, y);
        return owl;
    }

    /// <summary>A diamond with its shield child and its short shock beam (an enemy's power 10).</summary>
    public static DiamondEnemy Diamond(float x, float y)
    {
        var g = Foe("Diamond", x, y, 1, 1);
        var d = g.AddComponent<DiamondEnemy>();
        d.Player = Player;
        d.shield = Obj("Shield", g.transform);
        d.power = FoeShot("Shock", 10, 1.5f);
        d.points = FoePoints();
        d.deathParticle = Effect("DiamondDeath");
        d.hitEffect = Effect("DiamondHit");
        d.shockSound = Clip("shock");
        d.death = Clip("diamondDeath");
        d.deathVoice = Clip("diamondVoice");
        d.hitMaterial = FoeHit;
        d.defaultMaterial = FoeDefault;
        d.door = Door;
        return d;
    }

    /// <summary>A laser eye whose bullet is a long beam marked as an enemy's.</summary>
    public static LaserEye Eye(float x, float y)
    {
        var g = Foe("LaserEye", x, y, 0.8f, 0.8f);
        var e = g.AddComponent<LaserEye>();
        e.Player = Player;
        e.bullet = FoeShot("EyeBeam", 1, 3);
        e.points = FoePoints();
        e.deathParticles = Effect("EyeDeath");
        e.hitEffect = Effect("EyeHit");
        e.shootSound = Clip("eyeShoot");
        e.death = Clip("eyeDeath");
        e.deathVoice = Clip("eyeVoice");
        e.hitMaterial = FoeHit;
        e.defaultMaterial = FoeDefault;
        e.door = Door;
        return e;
    }

    /// <summary>
    /// A KingGod encounter: ground under x = 160..190 (the first encounter's arena is 163..185), the
    /// player moved to (170, 0.1), the boss hovering at (176, 2) with its laser child, health bar and
    /// zone; its laser child burns on the enemy layer. The final one (first false) has its celebration
    /// particles.
    /// </summary>
    public static KingGod KingGodArena(bool first = true)
    {
        Solid("ArenaGround", 175, -2.5f, 30, 4);
        Player.transform.position = new Vector3(170, 0.1f, 0);
        var g = Foe("KingGod", 176, 2, 1.5f, 1.5f);
        g.AddComponent<AudioSource>().clip = Clip("kingAttack");
        var k = g.AddComponent<KingGod>();
        var beam = Obj("KingLaser", g.transform, 0, -2, EnemyLayer);
        Box(beam, 1.5f, 3, true);
        beam.SetActive(false);
        k.player = Player;
        k.camera = MainCamera;
        k.first = first;
        if (!first)
        {
            k.CelebrationParticles = Obj("Celebration");
            k.CelebrationParticles.SetActive(false);
        }
        k.door = Door;
        k.enemyHealthBar = BossBar();
        k.setCameraView = BossView(176, 2).gameObject;
        k.bullet = Shot("KingBullet", 1);
        k.blast = Effect("Blast");
        k.points = FoePoints();
        k.deathParticles = Effect("KingDeath");
        k.hitEffect = Effect("KingHit");
        k.enemyLaughSound = Clip("laugh");
        k.BlastSound = Clip("blast");
        k.CelebrationSound = Clip("celebration");
        k.hitMaterial = FoeHit;
        k.defaultMaterial = FoeDefault;
        return k;
    }

    public static Boss1 Boss(float x, float y)
    {
        var g = Foe("Boss1", x, y, 1.5f, 1.5f, 0);
        g.GetComponent<Rigidbody2D>().isKinematic = true;
        var b = g.AddComponent<Boss1>();
        b.enemyHealthBar = BossBar();
        b.bug = Effect("Bug");
        b.bug.layer = EnemyLayer;
        Body(b.bug, 0);
        b.deathParticle = Effect("BossDeath");
        b.hitEffect = Effect("BossHit");
        b.key = Effect("BossKey");
        b.points = FoePoints();
        b.deathBurst = Clip("bossBurst");
        b.deathVoice = Clip("bossVoice");
        b.hitMaterial = FoeHit;
        b.defaultMaterial = FoeDefault;
        BossView(x, y);
        return b;
    }

    /// <summary>A sliding monster on the ground, its vomit an enemy's shot.</summary>
    public static slidingMonster Sliding(float x, float y)
    {
        var g = Foe("SlidingMonster", x, y, 0.8f, 0.8f, 1, false);
        var s = g.AddComponent<slidingMonster>();
        s.groundCheckLayerMask = s.wallCheckLayerMask = 1 << GroundLayer;
        s.bullet = FoeShot("Vomit");
        return s;
    }

    /// <summary>Places copies of a shot prefab on the target, one every other frame, as shots flying into it would land.</summary>
    public static void Pelt(GameObject target, GameObject shot, int times = 1)
    {
        for (int i = 0; i < times && target; i++)
        {
            var s = Object.Instantiate(shot, target.transform.position, Quaternion.identity);
            Host.Step(1);
            Object.Destroy(s);
            Host.Step(1);
        }
    }
}
