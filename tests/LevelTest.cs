using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on the example's level, built anew in a cleared scene; no frame has run yet.
/// </summary>
public abstract class LevelTest
{
    protected LevelTest()
    {
        Engine.Clear();
        Level.Build();
    }

    protected static void Play(int frames, params KeyCode[] keys)
    {
        Input.held.Clear();
        Input.held.UnionWith(keys);
        for (int i = 0; i < frames; i++)
            Engine.Frame();
        Input.held.Clear();
    }

    /// <summary>
    /// What the action prints on standard output.
    /// </summary>
    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static Transform Find(string name)
    {
        return GameObject.Find(name).transform;
    }

    protected static Transform Block(string group)
    {
        return Find(group).FindChild("Block");
    }

    protected static SpinningAnchor Anchor(GameObject player)
    {
        return player.transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>();
    }
}
