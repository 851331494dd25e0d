using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as the app does: the engine stand-in is reset and MainUI is built first, behind
/// Tongji's signature check, which refuses on the stand-in device (its quit is let pass).
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        Host.sceneBuilder = Scenes.Build;
        Random.InitState(7);
        GameManager.SetCreditMultiplier(1f);
        // A purse that covers every stake; tests of the gold checks set their own.
        PlayerPrefs.SetInt("_gold", 1000);
    }

    protected static void Load(string scene)
    {
        Host.Load("MainUI");
        if (scene != "MainUI")
        {
            Host.Load(scene);
        }
    }

    protected static void Run(float seconds) { Host.Run(seconds); }

    protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
}
