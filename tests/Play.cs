using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene from the example's builders with a save folder of its own, and plays input.</summary>
static class Play
{
    public static void Scene(int index = 2)
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory("save").FullName;
        GameScenes.StartGame(index);
        Host.Step(2);
    }

    public static void Hold(KeyCode key, int frames)
    {
        Host.Press(key);
        Host.Step(frames);
        Host.Release(key);
    }
}
