using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

// The engine stand-in and the prefs are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets the example's scene on empty prefs and a disconnected plugin, and quits it after.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly Scene scene;

    protected SceneTest()
    {
        ObscuredPrefs.DeleteAll();
        Singleton<GooglePlayConnection>.instance.disconnect();
        scene = new Scene();
    }

    public void Dispose() => Engine.Quit();
}
