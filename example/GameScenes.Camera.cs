using UnityEngine;

/// <summary>Builders for the camera zones, the backgrounds, the tutorial hints and the old man's dialogue.</summary>
public static partial class GameScenes
{
    /// <summary>A boss arena at (x, y) that holds the main camera at view while the player is near.</summary>
    public static SetBossCamera BossCamera(float x, float y, Vector3 view)
    {
        var zone = Obj("BossCamera", null, x, y).AddComponent<SetBossCamera>();
        zone.player = Player;
        zone.camera = MainCamera;
        zone.pos = view;
        return zone;
    }

    /// <summary>A camera view at (x, y) that also freezes the background while the player is near.</summary>
    public static setCameraView CameraView(float x, float y, Vector3 view)
    {
        var zone = Obj("CameraView", null, x, y).AddComponent<setCameraView>();
        zone.player = Player;
        zone.camera = MainCamera;
        zone.pos = view;
        return zone;
    }

    /// <summary>The level's background, trailing the player.</summary>
    public static envParallax Background()
    {
        var env = Sprite("Background").AddComponent<envParallax>();
        env.Player = Player;
        return env;
    }

    /// <summary>A sky whose texture scrolls sideways, drawn on the given sorting layer.</summary>
    public static ParallaxBackground Sky(string sortingLayer)
    {
        var sky = Obj("Sky");
        var scroll = sky.AddComponent<ParallaxBackground>();
        scroll.MyRenderer = sky.AddComponent<MeshRenderer>();
        scroll.sortingLayerName = sortingLayer;
        return scroll;
    }

    /// <summary>A tutorial hint at x that blinks the main camera's control buttons of its type.</summary>
    public static NotifyUser Hint(float x, int type, string message)
    {
        var g = Obj("Hint" + type, null, x, 0.5f);
        Box(g, 0.5f, 2, true);
        var hint = g.AddComponent<NotifyUser>();
        hint.MainCam = MainCamera;
        hint.Message = message;
        hint.type = type;
        var controls = MainCamera.GetComponent<PauseScript>().controls.transform;
        hint.Left = controls.Find("LeftButton").gameObject;
        hint.Right = controls.Find("RightButton").gameObject;
        hint.Jump = controls.Find("JumpButton").gameObject;
        hint.Power = controls.Find("PowerButton").gameObject;
        return hint;
    }

    /// <summary>
    /// The old man at x with his speech bubble, and the dialogue panel: DialogueManager with the
    /// name and sentence texts, Nimi's portrait and a Continue button for the next sentence.
    /// </summary>
    public static oldMan OldMan(float x, params string[] sentences)
    {
        var panel = Obj("ChatPanel", Obj("DialogueCanvas").transform);
        var box = Obj("DialogueBox", panel.transform);
        box.AddComponent<AudioSource>();
        var dm = box.AddComponent<DialogueManager>();
        dm.nameText = Label("Name", box.transform);
        dm.dialogueText = Label("Sentence", box.transform);
        dm.animator = box.AddComponent<Animator>();
        dm.nimi = Sprite("Nimi", panel.transform);
        dm.pause = MainCamera.GetComponent<PauseScript>();
        dm.powerUpSound = Clip("powerUp");
        UIButton("Continue", box.transform, dm.DisplayNextSentence);

        var man = Sprite("OldMan", null, x, 0.5f);
        Box(man, 1, 2, true);
        var bubble = Obj("Bubble", man.transform, 0, 1.5f);
        Obj("Dots", bubble.transform);
        Obj("Exclamation", bubble.transform).SetActive(false);
        var om = man.AddComponent<oldMan>();
        om.playerController = Player;
        om.dialogue = new Dialogue { name1 = "Old Man", name2 = "Nimi", sentences = sentences };
        return om;
    }
}
