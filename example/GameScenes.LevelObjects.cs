using UnityEngine;

/// <summary>
/// Level objects as a level lays them out: door buttons, secret areas, breakable walls, bubbles,
/// magic and moving platforms, appearing platforms, object producers and Nimi's thoughts.
/// </summary>
public static partial class GameScenes
{
    /// <summary>A pressure button at x on the ground opening a solid door at doorX.</summary>
    public static doorButton DoorButton(float x, float doorX)
    {
        var door = Sprite("ButtonDoor", null, doorX, 1, GroundLayer);
        Box(door, 1, 3);
        var button = Obj("DoorButton", null, x, -0.4f);
        Box(button, 0.6f, 0.2f, true);
        var db = button.AddComponent<doorButton>();
        db.door = door;
        return db;
    }

    public static GameObject SecretArea(float x, float y)
    {
        var area = Obj("SecretArea", null, x, y);
        Box(area, 1, 2, true);
        area.AddComponent<secretArea>();
        return area;
    }

    /// <summary>A breakable wall standing on the ground, solid on the ground layer.</summary>
    public static GameObject Breakable(float x)
    {
        var wall = Sprite("BreakableWall", null, x, 1, GroundLayer);
        Box(wall, 1, 3);
        wall.AddComponent<breakable>().stones = Effect("Stones");
        return wall;
    }

    /// <summary>A bubble spawner; its bubble is a weightless trigger that rises.</summary>
    public static BubbleCreator BubbleCreator(float x, float y)
    {
        var b = Host.Prefab("Bubble");
        b.AddComponent<SpriteRenderer>();
        b.AddComponent<Animator>();
        b.AddComponent<AudioSource>();
        Body(b, 0);
        Box(b, 1, 1, true);
        b.AddComponent<bubble>().popSound = Clip("pop");
        var creator = Obj("BubbleCreator", null, x, y).AddComponent<BubbleCreator>();
        creator.bubbleClone = b;
        return creator;
    }

    /// <summary>A magic platform spawner; its clone is a weightless trigger that a shot turns into a solid platform.</summary>
    public static magicPlatformCreator MagicPlatformCreator(float x, float y)
    {
        var solid = Host.Prefab("Platform");
        solid.layer = GroundLayer;
        Box(solid, 2, 0.4f);
        var clone = Host.Prefab("MagicPlatform");
        clone.AddComponent<SpriteRenderer>();
        Body(clone, 0);
        Box(clone, 2, 0.4f, true);
        clone.AddComponent<magicPlatform>().platform = solid;
        var creator = Obj("MagicPlatformCreator", null, x, y).AddComponent<magicPlatformCreator>();
        creator.platformClone = clone;
        return creator;
    }

    public static movingPlatform MovingPlatform(float x, float y)
    {
        var p = Sprite("MovingPlatform", null, x, y, GroundLayer);
        Box(p, 2, 0.4f);
        return p.AddComponent<movingPlatform>();
    }

    /// <summary>An appearing platform: solid on the ground layer, with a trigger around it that shows it.</summary>
    public static GameObject AppearPlatform(float x, float y)
    {
        var p = Obj("AppearPlatform", null, x, y, GroundLayer);
        p.AddComponent<SpriteRenderer>();
        Box(p, 2, 0.4f);
        var zone = Box(p, 3, 3, true);
        zone.offset = new Vector2(0, -1);
        p.AddComponent<AppearPlatform>();
        return p;
    }

    /// <summary>A trigger at x that shows the given objects.</summary>
    public static ObectProducer ObjectProducer(float x, params GameObject[] objects)
    {
        var g = Obj("ObjectProducer", null, x, 0.5f);
        Box(g, 0.5f, 2, true);
        var op = g.AddComponent<ObectProducer>();
        op.objects = objects;
        op.count = objects.Length;
        return op;
    }

    /// <summary>A thought trigger at x: a canvas with six thought bubbles and a stop barrier.</summary>
    public static NimiThought NimiThought(float x, int thoughtNumber)
    {
        var g = Obj("NimiThought", null, x, 0.5f);
        Box(g, 0.5f, 2, true);
        var nt = g.AddComponent<NimiThought>();
        nt.thoughtNumber = thoughtNumber;
        nt.ThoughtCanvas = Obj("ThoughtCanvas");
        for (int i = 0; i < 6; i++) Obj("Thought" + i, nt.ThoughtCanvas.transform);
        nt.stop = Solid("Stop", x - 2, 1, 0.5f, 3);
        return nt;
    }
}
