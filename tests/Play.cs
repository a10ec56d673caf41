using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps static state: tests run one at a time, each starting the example afresh.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example as a user does: starts it in a scene, then types its commands.</summary>
public static class Play
{
    /// <summary>Starts the example afresh in a scene; returns what it printed.</summary>
    public static string Start(string set, int scene) => Printed(() => Example.Begin(set, scene));

    /// <summary>Runs commands; returns what they printed.</summary>
    public static string Do(params string[] commands) => Printed(() =>
    {
        foreach (string command in commands)
            Console.Write(Example.Command(command));
    });

    /// <summary>Grabs the bird on the sling, pulls it by (dx, dy) pixels and lets it go.</summary>
    public static string Throw(int dx, int dy)
    {
        Vector2 s = Example.ScreenPoint(HandedOut().transform.position);
        int x = (int)Math.Round(s.x), y = (int)Math.Round(s.y);
        return Do($"touch Began {x} {y}", $"touch Moved {x - dx / 2} {y - dy / 2}", $"touch Moved {x - dx} {y - dy}", $"touch Ended {x - dx} {y - dy}");
    }

    /// <summary>Pauses, sees that the enemy stays put, then presses the sound button; returns where the enemy stays.</summary>
    public static Vector3 PauseThenMute(string pauseClick, string soundClick)
    {
        GameObject enemy = Tagged("Bird")[0];
        Assert.Equal(1, Count(Do(pauseClick, "frames 1", "show"), "Paused!!!"));
        Vector3 p = enemy.transform.position;
        Do("frames 30", soundClick);
        Assert.Equal(p, enemy.transform.position);
        Assert.Equal(0f, AudioListener.volume);
        return p;
    }

    /// <summary>The bird last handed out: birds are handed out from the last one created down.</summary>
    public static GameObject HandedOut() => Tagged("Player").First(b => b.GetComponent<PsychoBirdJS>()?.enabled == true || b.GetComponent<PsychoBirdCS>()?.enabled == true);

    public static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    public static int Count(string text, string ending) => text.Split('\n').Count(l => l.EndsWith(ending));

    private static string Printed(Action run)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            run();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }
}
