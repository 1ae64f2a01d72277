using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on an empty scene and records what is logged.
/// </summary>
public abstract class SceneTest : System.IDisposable
{
    protected readonly List<(string message, LogType type)> logs = new List<(string, LogType)>();

    protected SceneTest()
    {
        Host.Reset();
        Application.logMessageReceived += Record;
    }

    void Record(string message, string stackTrace, LogType type) => logs.Add((message, type));

    public void Dispose()
    {
        Application.logMessageReceived -= Record;
        Host.Reset();
    }

    protected static void Steps(int frames, float deltaTime = 0.125f)
    {
        for (int i = 0; i < frames; i++) Host.Step(deltaTime);
    }
}
