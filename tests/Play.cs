using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary> Plays the example's scenes through the engine stand-in, as the start does. </summary>
public class Play
{
    protected readonly List<string> log = new List<string>();

    public Play()
    {
        Scenes.Register();
        Engine.Output = log.Add;
    }

    protected static void Load(string scene)
    {
        Engine.Load(scene);
        Run(1);
    }

    protected static void Run(int frames, params string[] held)
    {
        for (int i = 0; i < frames; i++) Engine.Frame(held);
    }

    /// <summary> Presses each name for a frame, then lets it go for a frame. </summary>
    protected static void Press(params string[] names)
    {
        foreach (var name in names)
        {
            Run(1, name);
            Run(1);
        }
    }

    protected static T Get<T>(string name) => Engine.Find(name).GetComponent<T>();

    protected static string TextOf(string name) => Get<Text>(name).text;
}
