/*
 * Builds every scene from code and starts the game. StartGame resets Host, installs Build as
 * Host.buildScene and then calls SceneManager.Start, so the builder is in place before the first
 * scene is asked for. Build sends index 0 to Splash, 1 to Menu and any other index to Level. The
 * small helpers (Obj, Box, Body, Sprite, Shot and the rest) are the parts every builder is made
 * from. Level fills the shared Player and MainCamera fields, which the other builders read, so a
 * level has to be built before any of them is called.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code, in the engine's place: Unity would load them from scene files.
/// Scene 0 is the splash, 1 the main menu, and every later index a short level. Placeholder clips,
/// materials and sprites stand for the art. Tests reuse these builders for their own scenes.
/// </summary>
public static partial class GameScenes
{
    /// <summary>
    /// Each constant is used both as GameObject.layer and as a shift amount for masks. For example,
    /// 1 &lt;&lt; GroundLayer is 256, and adding 1 &lt;&lt; SemisolidLayer gives 1280.
    /// </summary>
    public const int GroundLayer = 8, EnemyLayer = 9, SemisolidLayer = 10, PlayerLayer = 12, PowerLayer = 13,
        CeilingLayer = 14, ThrownLayer = 16, BulletLayer = 17, ArrowLayer = 18;

    /// <summary>The level's player and main camera, set when a level is built.</summary>
    public static GameObject Player, MainCamera;

    /// <summary>Clears the engine and starts the game at the splash, or at another scene with the managers the splash would have made.</summary>
    public static void StartGame(int firstScene = 0)
    {
        Host.Reset();
        Host.buildScene = Build;
        // Only Splash calls Managers, so a start past the splash has to create the managers here.
        // At index 0 they are left to Splash, so they are not made twice.
        if (firstScene > 0) Managers();
        SceneManager.Start(firstScene);
    }

    public static void Build(int index)
    {
        // Negative indices and every index from 2 up reach Level, so all levels share one layout.
        if (index == 0) Splash();
        else if (index == 1) Menu();
        else Level();
    }

    // ---- small parts ----

    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, int layer = 0, string tag = null)
    {
        var g = new GameObject(name) { layer = layer };
        if (tag != null) g.tag = tag;
        // SetParent with worldPositionStays false, followed by localPosition, puts (x, y) relative
        // to the parent. With no parent, that is the world position, and z is always 0.
        if (parent != null) g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    public static BoxCollider2D Box(GameObject g, float w, float h, bool trigger = false)
    {
        // The collider is returned so callers can change it further, for example its offset.
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return box;
    }

    public static Rigidbody2D Body(GameObject g, float gravityScale = 1f, bool kinematic = false)
    {
        var rb = g.AddComponent<Rigidbody2D>();
        rb.gravityScale = gravityScale;
        // Defaults give a dynamic body with normal gravity. Callers pass gravityScale 0 for flyers
        // and shots, and kinematic true for things the physics must not move.
        rb.isKinematic = kinematic;
        return rb;
    }

    public static GameObject Solid(string name, float x, float y, float w, float h, int layer = GroundLayer)
    {
        var g = Obj(name, null, x, y, layer);
        // The box is solid, not a trigger, and no renderer is added, so the object blocks movement
        // without being drawn.
        Box(g, w, h);
        return g;
    }

    public static GameObject Sprite(string name, Transform parent = null, float x = 0, float y = 0, int layer = 0)
    {
        var g = Obj(name, parent, x, y, layer);
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<Animator>();
        return g;
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        var g = Obj(name, parent);
        // The RectTransform is added before the Text, so the label is laid out as UI.
        g.AddComponent<RectTransform>();
        var t = g.AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Button UIButton(string name, Transform parent, UnityEngine.Events.UnityAction onClick = null)
    {
        var g = Obj(name, parent);
        g.AddComponent<RectTransform>();
        g.AddComponent<Image>();
        var b = g.AddComponent<Button>();
        // A listener is attached only when one is given, so a button built without one does
        // nothing when clicked.
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    public static Slider Bar(string name, Transform parent)
    {
        var g = Obj(name, parent);
        var s = g.AddComponent<Slider>();
        // The Slider's maximum is set to 100, so health and power bars are on a 0 to 100 scale.
        s.maxValue = 100;
        return s;
    }

    /// <summary>
    /// One second of silent mono audio: 44100 samples at 44100 Hz, not streamed.
    /// </summary>
    public static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

    /// <summary>A projectile prefab: a trigger on the power layer with a PowerController.</summary>
    public static GameObject Shot(string name, int powerSeq, int layer = PowerLayer)
    {
        var p = Host.Prefab(name);
        p.layer = layer;
        p.AddComponent<SpriteRenderer>();
        p.AddComponent<Animator>();
        // Gravity 0 keeps a shot flying straight; IceThrower turns it back to 1 for falling balls.
        // Other builders may also change the layer or set shooterValue on the returned prefab.
        Body(p, 0);
        Box(p, 0.3f, 0.3f, true);
        var pc = p.AddComponent<PowerController>();
        pc.powerSeq = powerSeq;
        pc.hit = Clip("hit");
        return p;
    }

    public static GameObject Effect(string name)
    {
        var p = Host.Prefab(name);
        p.AddComponent<SpriteRenderer>();
        p.AddComponent<Animator>();
        return p;
    }

    // ---- scene 0: splash ----

    /// <summary>The game-wide managers: GameManager and SoundManager with its music.</summary>
    public static void Managers()
    {
        var gm = Obj("GameManager").AddComponent<GameManager>();
        gm.applause = Clip("applause");
        var sound = Obj("SoundManager");
        sound.AddComponent<AudioSource>();
        var sm = sound.AddComponent<SoundManager>();
        sm.mainScreenMusic = Clip("mainScreenMusic");
        sm.storyMusic = Clip("storyMusic");
        sm.nimiWizardMusic = Clip("nimiWizardMusic");
        // Range(1, 5) yields 1 to 5, so there are five clips, named levelMusic1 to levelMusic5.
        sm.levelMusics = Enumerable.Range(1, 5).Select(i => Clip("levelMusic" + i)).ToArray();
    }

    public static void Splash()
    {
        // This is the only place that creates the managers on a normal start at scene 0.
        Managers();
        var canvas = Obj("Canvas");
        canvas.AddComponent<FadingScreen>();
        Obj("Curtain", canvas.transform).AddComponent<Image>();
        Label("Loading", canvas.transform).gameObject.AddComponent<loadingScreen>();
    }

    // ---- scene 1: main menu ----

    public static void Menu()
    {
        var canvas = Obj("Canvas");
        var ads = Obj("UnityAds").AddComponent<UnityAds>();

        var main = Obj("MainScreen", canvas.transform).AddComponent<MainScreen>();
        var settings = Obj("Settings", main.transform);
        main.MusicCancelIcon = Obj("MusicCancelIcon", settings.transform);
        main.AudioCancelIcon = Obj("AudioCancelIcon", settings.transform);
        main.RemoveAdButton = UIButton("RemoveAdButton", settings.transform).gameObject;
        UIButton("ExitButton", Obj("QuitPrompt", main.transform).transform, main.ExitApplication);

        var more = UIButton("MoreButton", canvas.transform);
        var msb = more.gameObject.AddComponent<MainScreenButton>();
        var icons = Obj("Icons", more.transform);
        UIButton("Facebook", icons.transform, msb.FacebookButton);
        UIButton("Twitter", icons.transform, msb.TwitterButton);
        UIButton("Instagram", icons.transform, msb.InstagramButton);
        // The social icons start hidden under the More button.
        icons.SetActive(false);
        UIButton("SoundButton", canvas.transform, msb.ToggleSound);
        UIButton("MusicButton", canvas.transform, msb.ToggleMusic);

        for (int level = 0; level < 2; level++)
        {
            // Scenes 0 and 1 are the splash and the menu, so level 0 loads scene 2 and level 1
            // loads scene 3. The copy to the local scene gives each lambda its own value. If the
            // loop variable were captured instead, every button would see its final value 2 and
            // load scene 4.
            int scene = level + 2;
            var button = UIButton("Level" + level, canvas.transform, () => GameManager.instance.LoadTheScene(scene));
            var lm = button.gameObject.AddComponent<LevelMenu>();
            lm.level = level;
            lm.star1 = Obj("Star1", button.transform);
            lm.star2 = Obj("Star2", button.transform);
            lm.star3 = Obj("Star3", button.transform);
            lm.Number = Label("Number", button.transform);
            // Only levels after the first get a LockedStone.
            if (level > 0) lm.LockedStone = Obj("LockedStone", canvas.transform);
        }

        var coins = Obj("LevelMenuCoins", canvas.transform).AddComponent<LevelMenuCoins>();
        var panel = Obj("CoinsPanel", coins.transform);
        Obj("CoinIcon", panel.transform);
        Label("CoinsText", panel.transform);
        coins.RewardedPromptSound = Clip("reward");
        coins.RewardPrompt = Obj("RewardPrompt", canvas.transform);
        var rewardPanel = Obj("RewardPanel", coins.RewardPrompt.transform);
        Label("RewardText", rewardPanel.transform, "+100 coins");
        UIButton("RewardOk", rewardPanel.transform, coins.HidePrompt);
        // The reward prompt is hidden until it is shown, and HidePrompt, wired to RewardOk, closes
        // it again.
        coins.RewardPrompt.SetActive(false);
        var free = UIButton("FreeCoinsButton", canvas.transform, () => ads.showRewardedAd(1));
        coins.FreeCoinsButton = free.gameObject;
        Label("Timer", free.transform);
        Obj("AdIcon", free.transform);
    }

    // ---- later scenes: a short level ----

    public static void Level()
    {
        // Ground tops sit at y = -0.5. Ground spans x = -10 to 12 and Ground2 spans 15 to 39,
        // which leaves a gap from 12 to 15. DeathFall, 10 wide at 13.5, reaches from 8.5 to 18.5
        // at y = -8 under that gap. The door at x = 30 and the chick at x = 20 both stand on
        // Ground2.
        Solid("Ground", 1, -2.5f, 22, 4);
        Solid("Ground2", 27, -2.5f, 24, 4);
        Solid("Wall", -9.5f, 2, 1, 6);
        // The order matters: LevelCamera reads the player's position, and only then can the
        // controller be given the camera.
        Player = MakePlayer(0, 0.1f);
        MainCamera = LevelCamera(Player);
        Player.GetComponent<OruController>().mainCam = MainCamera;

        PowerUp(2, 3, 0.5f);
        var cp = Obj("Checkpoint", null, 6, 0.5f);
        Box(cp, 0.5f, 2, true);
        cp.AddComponent<checkpoint>();
        // The checkpoint's marker starts hidden.
        Obj("Marker", Obj("Flag", cp.transform).transform).SetActive(false);

        // This key has multiKey left false, so it counts as a single key for the door tagged
        // "door".
        var key = Sprite("Key", null, 9, 0.3f);
        Box(key, 0.5f, 0.5f, true);
        var dk = key.AddComponent<DoorKey>();
        dk.keyCollectSound = Clip("keyCollect");
        dk.doorOpenSound = Clip("doorOpen");
        Obj("KeyGlow", key.transform);
        var door = Sprite("Door", null, 30, 1, GroundLayer);
        // The "door" tag is what GameScenes.Door finds with FindGameObjectWithTag, for the enemies
        // that hold a door.
        door.tag = "door";
        Box(door, 1, 3);

        var fall = Obj("DeathFall", null, 13.5f, -8);
        Box(fall, 10, 1, true);
        fall.AddComponent<DeathFall>();

        Chick(20, 0);
    }

    public static GameObject PowerUp(int powerSeq, float x, float y)
    {
        var p = Sprite("PowerUp" + powerSeq, null, x, y);
        Box(p, 0.5f, 0.5f, true);
        var pu = p.AddComponent<PowerUpController>();
        pu.PowerSeq = powerSeq;
        pu.coinCollect = Clip("coinCollect");
        pu.aura = Obj("Aura", p.transform);
        return p;
    }

    public static GameObject Chick(float x, float y)
    {
        var c = Sprite("Chick", null, x, y, EnemyLayer);
        c.tag = "enemy";
        Body(c);
        Box(c, 0.6f, 0.6f);
        var ch = c.AddComponent<chick>();
        ch.groundCheckLayerMask = 1 << GroundLayer;
        ch.wallCheckLayerMask = 1 << GroundLayer;
        return c;
    }

    /// <summary>The player: OruController with every reference its Start, Update, FixedUpdate and ShootPower use.</summary>
    public static GameObject MakePlayer(float x, float y)
    {
        var p = Sprite("Player", null, x, y, PlayerLayer);
        p.tag = "Player";
        p.AddComponent<AudioSource>();
        // Gravity 3 makes the player fall three times as fast as a default body.
        Body(p, 3);
        Box(p, 0.5f, 1.2f);
        var oru = p.AddComponent<OruController>();
        p.AddComponent<playerController>();
        oru.groundCheckTransform = Obj("EnemyCheck", p.transform, -0.3f, -0.2f).transform;
        oru.groundCheckTransform2 = Obj("Hand", p.transform, -0.3f, 0.1f).transform;
        // The 1.2-high box is centred on the player, so its bottom is at -0.6, which is where this
        // check point sits.
        oru.groundCheckTransform3 = Obj("GroundCheck", p.transform, 0, -0.6f).transform;
        // The mask is 256 | 1024 = 1280, so this check hits both ground and semisolid layers. The
        // wall check hits ground only.
        oru.groundCheckLayerMask = 1 << GroundLayer | 1 << SemisolidLayer;
        oru.wallCheckLayerMask = 1 << GroundLayer;
        oru.enemyCheckLayerMask = 1 << EnemyLayer;
        Obj("active", p.transform).SetActive(false);
        oru.PowerRun = Obj("PowerRun", p.transform);
        oru.PowerRun.AddComponent<AudioSource>();
        oru.PowerRun.SetActive(false);
        oru.power1 = Shot("Power1", 1);
        oru.power2 = Shot("Power2", 2);
        oru.power3 = Shot("Power3", 3);
        oru.power4 = Shot("Power5", 5);
        oru.power5 = Shot("Power6", 6);
        // Of the five shots, only power5 carries the laser component.
        oru.power5.AddComponent<laser>();
        oru.powerSpark = Effect("PowerSpark");
        oru.powerSpark1 = Effect("PowerSpark1");
        oru.powerSpark2 = Effect("PowerSpark2");
        oru.powerSpark3 = Effect("PowerSpark3");
        oru.dust = Effect("Dust");
        oru.flashLength = 0.5f;
        oru.Flash = new Material { name = "Flash" };
        oru.shootSound = Clip("shoot");
        oru.LaserSound = Clip("laser");
        oru.FireBallSound = Clip("fireBall");
        oru.ShockAttackSound = Clip("shock");
        oru.jumpSound = Clip("jump");
        oru.deathSound = Clip("death");
        oru.hit1Sound = Clip("hit1");
        oru.hit2Sound = Clip("hit2");

        var hud = Obj("HUD");
        oru.playerHealthBar = Bar("HealthBar", hud.transform);
        oru.HealthFillArea = Obj("HealthFill", oru.playerHealthBar.transform);
        oru.HealthFillArea.AddComponent<Image>();
        oru.playerPowerBar = Bar("PowerBar", hud.transform);
        oru.ReviveCountText = Label("ReviveCountText", hud.transform).gameObject;
        // The score label starts at "00000".
        Label("ScoreText", hud.transform, "00000");
        return p;
    }

    /// <summary>The main camera: CameraFollow with its death screen, PauseScript with its texts and controls, and UnityAds.</summary>
    public static GameObject LevelCamera(GameObject player)
    {
        var cam = Obj("Main Camera", null, player.transform.position.x, player.transform.position.y, 0, "MainCamera");
        // Obj always puts z at 0, so the camera is moved back to z = -10 to sit in front of the
        // sprites at z = 0.
        cam.transform.position = new Vector3(cam.transform.position.x, cam.transform.position.y, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<UnityAds>().Player = player;
        var follow = cam.AddComponent<CameraFollow>();
        follow.targetObject = player.transform;
        follow.deathScreen = Obj("DeathScreen", cam.transform);
        // The countdown label starts at "10" on the death screen, and ReviveButton is added beside
        // it.
        var countdown = Label("Countdown", follow.deathScreen.transform, "10");
        countdown.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
        countdown.gameObject.AddComponent<countDownScript>().countdownVoice = Clip("countdown");
        follow.reviveButton = UIButton("ReviveButton", follow.deathScreen.transform);

        var pause = cam.AddComponent<PauseScript>();
        pause.notifyText = Label("NotifyText", cam.transform);
        pause.commandText = Label("CommandText", cam.transform);
        pause.controls = Obj("Controls", cam.transform);
        // These four names are the ones Hint looks up under controls with Find, so renaming one
        // breaks Hint. Only the button named PowerButton gets powerButton set to true.
        foreach (var name in new[] { "LeftButton", "RightButton", "JumpButton", "PowerButton" })
            UIButton(name, pause.controls.transform).gameObject.AddComponent<ControlButtonBlink>().powerButton = name == "PowerButton";
        return cam;
    }
}
