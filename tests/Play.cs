using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the host's scenes with the host's own commands.</summary>
static class Play
{
    static Play() => Scenes.Register();

    public static void Load(string scene)
    {
        Time.timeScale = 1;
        Engine.Load(scene);
        Engine.lines.Clear();
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Host.Do(command);
    }

    public static GameObject Obj(string name) => Engine.Find(name);
    public static T Get<T>(string name) => Engine.Find(name).GetComponent<T>();
    public static Vector3 At(string name) => Engine.Find(name).transform.position;
    public static int Count(string text) => Engine.lines.Count(l => l.Contains(text));

    public static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.1f) =>
        Assert.True(Vector3.Distance(expected, actual) <= tolerance, $"expected {expected}, got {actual}");

    /// <summary>From the start of "main" through the headset, dialogue 1 and the hatch to the sample draw.</summary>
    public static void ToSampleDraw()
    {
        Load("main");
        Do("wait 2", "look headset", "click", "wait 25", "look hatch button", "click", "wait 20");
    }

    /// <summary>Continues with a sample drawn, carried over the case and dropped into it.</summary>
    public static void ToFirstCasing()
    {
        ToSampleDraw();
        Do("look button_forward", "hold 1.4", "look button_down", "hold 0.9", "look grab button", "click",
            "look button_up", "hold 1", "look button_backward", "hold 5", "look button_right", "hold 1.34",
            "look button_down", "hold 1", "look grab button", "click", "wait 5");
    }

    /// <summary>Continues with the second sample, the window scare, the broken crane and dialogue 4.</summary>
    public static void ToBrokenCrane()
    {
        ToFirstCasing();
        Do("look button_up", "hold 0.3", "look button_forward", "hold 5", "look button_left", "hold 1.34",
            "look button_down", "hold 0.9", "look grab button", "click", "look button_up", "hold 1", "wait 4",
            "look button_backward", "hold 5.1", "look button_right", "hold 3.5", "wait 30");
    }

    /// <summary>Continues through the first airlock pass to the dropped sample on the nest floor.</summary>
    public static void ToNestFloor()
    {
        ToBrokenCrane();
        Do("walk airlock button", "look airlock button", "click", "wait 4", "walk dropped sample");
    }
}
