using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's scene, time and settings are global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its scene with the host's commands and runs the scripts of src/ through the
/// stand-in's frames, as the start does.
/// </summary>
public abstract class SceneTest
{
    private readonly StringWriter printed = new StringWriter();

    protected SceneTest() => Console.SetOut(printed);

    protected string Printed => printed.ToString();

    /// <summary>Runs host commands; a line that the host can't run fails the test.</summary>
    protected void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Run(line);
            Assert.DoesNotContain("can't run", Printed);
        }
    }

    protected static GameObject Object(string name) => Engine.Objects.Single(o => o.name == name);

    /// <summary>Hides objects as the scene would have them before a script shows them.</summary>
    protected static void Hide(params string[] names)
    {
        foreach (string name in names) Object(name).SetActive(false);
    }

    protected static bool Drew(string text) => Engine.Drawn.Any(d => d.EndsWith($"\"{text}\""));
}
