using UnityEngine;

/// <summary>
/// Hazards and keyed doors laid out the way a level holds them, added to the level that is
/// running: blades, falling stones and blocks, kill zones, lasers, the moving blades wall, the
/// player's head check and the keys with their multi-key door.
/// </summary>
public static partial class GameScenes
{
    /// <summary>A blade: a trigger sprite that knocks back and cuts the player.</summary>
    public static GameObject Blade(float x, float y, Transform parent = null)
    {
        var g = Sprite("Blade", parent, x, y);
        Box(g, 0.5f, 1, true);
        var blade = g.AddComponent<Blade>();
        blade.bloodParticles = Effect("BloodParticles");
        blade.chopSpund = Clip("chop");
        blade.hitMaterial = new Material { name = "BladeHit" };
        blade.defaultMaterial = new Material { name = "BladeDefault" };
        return g;
    }

    /// <summary>A stone hanging kinematic until the player comes under it.</summary>
    public static GameObject FallingStone(float x, float y)
    {
        var g = Sprite("FallingStone", null, x, y);
        Body(g, 1, true);
        Box(g, 0.5f, 0.5f, true);
        var stone = g.AddComponent<FallingStone>();
        stone.Player = Player;
        stone.mainCam = MainCamera;
        stone.dust = Effect("Dust");
        stone.crumbleParticles = Effect("CrumbleParticles");
        stone.stoneSound = Clip("stone");
        return g;
    }

    /// <summary>A ground block the player stands on, with a trigger on its top that starts its fall.</summary>
    public static GameObject FallingBlock(float x, float y, float width)
    {
        var g = Sprite("FallingBlock", null, x, y, GroundLayer);
        Body(g, 1, true);
        Box(g, width, 0.5f);
        Box(g, width, 0.3f, true).offset = new Vector2(0, 0.25f);
        g.AddComponent<FallingGroundBlock>();
        return g;
    }

    /// <summary>A kill zone below the level.</summary>
    public static GameObject SkyFall(float x, float y, float width)
    {
        var g = Obj("SkyFall", null, x, y);
        Box(g, width, 1, true);
        g.AddComponent<skyFall>().death = Clip("skyDeath");
        return g;
    }

    /// <summary>A laser beam the player runs through.</summary>
    public static GameObject SmilaLaser(float x, float y)
    {
        var g = Sprite("SmilaLaser", null, x, y);
        Box(g, 0.2f, 3, true);
        g.AddComponent<smilaLaser>();
        return g;
    }

    /// <summary>A wall of blades that chases the player once he touches it.</summary>
    public static GameObject BladesWall(float x)
    {
        var g = Obj("MovingBladesWall", null, x, 1);
        Box(g, 0.6f, 4, true);
        g.AddComponent<movingBladesWall>().player = Player;
        Blade(0.5f, -0.5f, g.transform);
        return g;
    }

    /// <summary>A trigger over the player's head that flashes him when a layer 10 block meets it.</summary>
    public static GameObject HeadCheck()
    {
        var g = Obj("HeadCheck", Player.transform, 0, 0.7f, PlayerLayer);
        Box(g, 0.4f, 0.3f, true);
        g.AddComponent<CheckCollision>();
        return g;
    }

    /// <summary>A key: a single key opens the door tagged "door", a multi key counts for the multi-key door.</summary>
    public static GameObject Key(float x, float y, bool multiKey)
    {
        var key = Sprite("Key", null, x, y);
        Box(key, 0.5f, 0.5f, true);
        var dk = key.AddComponent<DoorKey>();
        dk.keyCollectSound = Clip("keyCollect");
        dk.doorOpenSound = Clip("doorOpen");
        dk.multiKey = multiKey;
        Obj("KeyGlow", key.transform);
        return key;
    }

    /// <summary>A door that opens once all its keys, laid out to its right, are collected.</summary>
    public static multiKeyDoor MultiKeyDoor(float x, params float[] keysX)
    {
        var door = Sprite("MultiKeyDoor", null, x, 1, GroundLayer);
        door.tag = "MultiKeyDoor";
        Box(door, 1, 3);
        var mk = door.AddComponent<multiKeyDoor>();
        mk.keys = keysX.Length;
        mk.doorOpenSound = Clip("multiDoorOpen");
        foreach (var kx in keysX) Key(kx, 0.3f, true);
        return mk;
    }
}
