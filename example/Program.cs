using UnityEngine;

/// <summary>
/// Starts the game as Unity would: loads the first scene, MainUI, and runs frames until the app quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Host.sceneBuilder = Scenes.Build;
        Host.Load("MainUI");
        while (!quit)
        {
            Host.Frame();
        }
    }
}
